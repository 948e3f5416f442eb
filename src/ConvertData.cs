/*
 * Converts serializable objects to and from binary form with BinaryFormatter, either as a raw byte
 * array or as a Base64 string that can be stored as text. Each Load method reverses its matching
 * Save or Get method.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine;

using Object = System.Object;

public class ConvertData
{
    /// <summary>
    /// 데이터 변경
    /// </summary>
    public static string SaveData(Object data)
    {
        BinaryFormatter b = new BinaryFormatter();
        MemoryStream m = new MemoryStream();

        b.Serialize(m, data);

        // Base64 turns the serialized bytes into a plain string that can be kept in text storage.
        return System.Convert.ToBase64String(m.ToArray());
    }

    public static byte[] GetByteData(Object data)
    {
        BinaryFormatter b = new BinaryFormatter();
        MemoryStream m = new MemoryStream();

        b.Serialize(m, data);

        return m.ToArray();
    }

    /// <summary>
    /// 데이터 변경
    /// </summary>
    public static Object LoadData(string data)
    {
        BinaryFormatter b = new BinaryFormatter();
        // The input must be Base64 text such as SaveData returns, otherwise FromBase64String
        // throws a FormatException.
        MemoryStream m = new MemoryStream(System.Convert.FromBase64String(data));
        Object obj = b.Deserialize(m);

        return obj;
    }

    public static Object LoadByteData(byte[] data)
    {
        BinaryFormatter b = new BinaryFormatter();
        MemoryStream m = new MemoryStream(data);
        Object obj = b.Deserialize(m);

        return obj;
    }
}
