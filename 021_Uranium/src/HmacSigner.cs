/*
 * Keeps an HMAC key and signs text with it: the static methods encode the text as UTF-8, hash it
 * with HMAC-SHA256 or HMAC-SHA512 under the signer's key, and return Base64, which is 44
 * characters for the 32-byte SHA-256 digest and 88 for the 64-byte SHA-512 digest.
 */
using System;
using System.Security.Cryptography;
using System.Text;

internal sealed class HmacSigner
{
    private byte[] key;

    public HmacSigner(byte[] key)
    {
        SetKey(key);
    }

    private byte[] GetKey()
    {
        return key;
    }

    private void SetKey(byte[] value)
    {
        key = value;
    }

    internal static string ComputeHmacSha256(HmacSigner signer, string text)
    {
        byte[] data = Encoding.UTF8.GetBytes(text);

        using (HMACSHA256 hmac = new HMACSHA256(signer.GetKey()))
        {
            return Convert.ToBase64String(hmac.ComputeHash(data));
        }
    }

    internal static string ComputeHmacSha512(HmacSigner signer, string text)
    {
        byte[] data = Encoding.UTF8.GetBytes(text);

        using (HMACSHA512 hmac = new HMACSHA512(signer.GetKey()))
        {
            return Convert.ToBase64String(hmac.ComputeHash(data));
        }
    }

    internal string GetKeyBase64()
    {
        return Convert.ToBase64String(GetKey());
    }

    /// <summary>
    /// Gives callers a new array, so their changes to it don't touch the stored key.
    /// </summary>
    internal byte[] CloneKey()
    {
        return (byte[])GetKey().Clone();
    }
}
