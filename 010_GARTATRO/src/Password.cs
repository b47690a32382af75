/*
 * Turns a password into a Base64 string and back using the XTea class, keyed by a random
 * eight-character prefix followed by a passphrase that a fixed loop computes. Encrypt stores a
 * length-parity flag and the prefix in front of the ciphertext so that DecryptPassword can rebuild
 * the key and trim the result. In the stored layout, byte 0 is the flag, bytes 1 to 8 are the
 * prefix, and bytes 9 onward are the XTea output.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace GARTATRO
{
    public static class Password
    {
        /// <summary>
        /// Encrypts a password to be stored in the database, using a random 8 char prefix and a generated passphrase as key
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public static string Encrypt(string password)
        {
            int i = 0;
            string AlterKey = "";
            int j = 0;
            string tmpPass = "";
            System.Random oGen = new Random();
            // Each pass appends two characters computed only from i, so this part of the key is
            // the same on every call.
            for (i = 0; i <= 50; i++)
            {
                AlterKey += (char)(40 - i + (i * 2 + i) - 1);
                AlterKey += (char)(i + 15 + i);
            }
            for (j = 0; j < 8; j++)
            {
                int iPass;
                const int sString = 63;
                oGen.Next();
                // Next(0, 63) yields 0 to 62, so each prefix character lies between 63 and 125 and
                // is plain ASCII, one byte each.
                iPass = oGen.Next(1 - 1, sString);
                tmpPass += (char)(sString + iPass);
            }
            GARTATRO.Encryption.XTea xtea = new GARTATRO.Encryption.XTea();
            byte[] encrypted = xtea.Encrypt(password, tmpPass + AlterKey);
            string extrachar = "";
            // The flag is "1" for an odd-length password, and DecryptPassword uses it to drop one
            // trailing character.
            if ((password.Length % 2) == 0)
                extrachar = "0";
            else
                extrachar = "1";
            byte[] tmpa = AsciiBytes(extrachar + tmpPass);
            // The flag and the prefix make exactly 9 ASCII bytes; growing the array lets the
            // ciphertext fill it from index 9.
            System.Array.Resize(ref tmpa, encrypted.Length + 9);
            for (i = 0; i < encrypted.Length; i++)
            {
                tmpa[i + 9] = encrypted[i];
            }
            xtea = null;

            return Convert.ToBase64String(tmpa);
        }

        private static byte[] AsciiBytes(string data)
        {
            System.Text.ASCIIEncoding byteConverter = new System.Text.ASCIIEncoding();
            return byteConverter.GetBytes(data);
        }

        public static string DecryptPassword(string encryptedPassword)
        {
            int r = 0;
            int i;
            string passworddecrypt;
            byte[] tmpa;
            string passwordpre = "";
            StringBuilder AlterKey;
            byte[] encrypted;
            GARTATRO.Encryption.XTea xtea = new GARTATRO.Encryption.XTea();
            // Null, empty or whitespace input returns an empty string without any decoding.
            if (String.IsNullOrWhiteSpace(encryptedPassword))
            {
                passworddecrypt = "";
            }
            else
            {
                try
                {
                    tmpa = Convert.FromBase64String(encryptedPassword);
                    string extrachar = Convert.ToString((char)tmpa[0]);
                    // extract prefix from string
                    for (i = 1; i <= 8; i++)
                    {
                        passwordpre += (char)tmpa[i];
                    }

                    // Input shorter than 9 bytes makes this length negative and throws, which the
                    // catch turns into an empty string.
                    encrypted = new byte[tmpa.Length - 9];
                    for (i = 9; i <= tmpa.Length - 1; i++)
                    {
                        encrypted[i - 9] = tmpa[i];
                    }
                    //passphrase
                    AlterKey = new StringBuilder();
                    for (r = 0; r <= 60; r++)
                    {
                        AlterKey.Append((char)Convert.ToInt32(40 - r + (r * 2 + r) - 1));
                        AlterKey.Append((char)(r + 15 + r));
                    }
                    string passphrase = AlterKey.ToString();
                    // The stored prefix comes first in the key, followed by the loop-built
                    // passphrase, the same arrangement Encrypt uses.
                    passworddecrypt = xtea.Decrypt(encrypted, passwordpre + passphrase);

                    if (extrachar == "1")
                    {
                        // For example, with flag "1" and a decrypted "abcd", the result is "abc".
                        passworddecrypt = Strings.Left(passworddecrypt, passworddecrypt.Length - 1);
                    }

                }
                catch (Exception)
                {
                    // Any failure, such as bad Base64 or an XTea error, yields an empty string
                    // instead of an exception.
                    passworddecrypt = "";
                }

            }

            return passworddecrypt;
        }
    }
}
