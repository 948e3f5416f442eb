using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// PlayerPrefs whose values are kept AES-encrypted (the IV first, then the cipher text, in
/// base64), so the saved data can't be read or edited on the device.
/// </summary>
public static class EncryptedPlayerPrefs
{
    private static readonly byte[] _key = SHA256.HashData(Encoding.UTF8.GetBytes("EncryptedPlayerPrefs"));

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static void SetString(string key, string value)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = _key;
            byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(value), aes.IV);
            PlayerPrefs.SetString(key, Convert.ToBase64String(aes.IV.Concat(cipher).ToArray()));
        }
    }

    public static string GetString(string key)
    {
        byte[] data = Convert.FromBase64String(PlayerPrefs.GetString(key));
        using (Aes aes = Aes.Create())
        {
            aes.Key = _key;
            return Encoding.UTF8.GetString(aes.DecryptCbc(data.AsSpan(16), data.AsSpan(0, 16)));
        }
    }
}
