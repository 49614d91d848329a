using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The HTTP protocol's encoding: AES (CBC, fixed key and IV) over UTF-8, written as Base64.
/// Decrypt reverses Encrypt exactly.
/// </summary>
public static class CyptoUtils
{
    private static readonly byte[] KEY = Encoding.ASCII.GetBytes("DLRunnerHttpKey1");
    private static readonly byte[] IV = Encoding.ASCII.GetBytes("DLRunnerHttpIv01");

    public static string Encrypt(string text)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = KEY;
            return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(text), IV));
        }
    }

    public static string Decrypt(string text)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = KEY;
            return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(text), IV));
        }
    }
}
