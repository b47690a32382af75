/*
 * Encrypts and decrypts strings with Rijndael under a key derived from a password, and passes
 * ciphertext around as Base64 text. Both public methods get their transform from CreateTransform,
 * so text round-trips only when the same password is given to both.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public sealed class StringEncryptor
{
    public StringEncryptor()
    {
    }

    private static ICryptoTransform CreateTransform(string password, bool decrypt)
    {
        var sha = new SHA256Managed();
        var hash = sha.ComputeHash(Encoding.Unicode.GetBytes(password));
        var key = new byte[16];
        var iv = new byte[16];

        // The key is the first 16 bytes of the SHA-256 hash of the UTF-16 password, which gives a
        // 128-bit key.
        Buffer.BlockCopy(hash, 0, key, 0, 16);

        if (decrypt)
        {
            return new RijndaelManaged().CreateDecryptor(key, iv);
        }

        return new RijndaelManaged().CreateEncryptor(key, iv);
    }

    public static string Encrypt(string plainText, string password)
    {
        byte[] bytes = Encoding.Unicode.GetBytes(plainText);
        string text;
        using (var cryptoTransform = CreateTransform(password, false))
        {
            var inArray = cryptoTransform.TransformFinalBlock(bytes, 0, bytes.Length);
            text = Convert.ToBase64String(inArray);
        }

        return text;
    }

    public static string Decrypt(string cipherText, string password)
    {
        // The input is expected to be Encrypt output; text that is not valid Base64 makes
        // FromBase64String throw FormatException.
        var array = Convert.FromBase64String(cipherText);

        string result;
        using (var cryptoTransform = CreateTransform(password, true))
        {
            var bytes = cryptoTransform.TransformFinalBlock(array, 0, array.Length);
            result = Encoding.Unicode.GetString(bytes);
        }

        return result;
    }
}
