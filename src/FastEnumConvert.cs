/*
 * Turns an enum value into its int by calling Convert.ToInt32 on the boxed value.
 */
using System;

public static class FastEnumConvert
{
    public static int ToInt32<T>(T value) where T : struct, Enum
    {
        return Convert.ToInt32(value);
    }
}
