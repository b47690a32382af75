/*
 * Implements a 64-bit block cipher in the XTEA round pattern with a 16-character text key. Encrypt
 * turns each UTF-16 byte of the text into one 32-bit half of a block, so every two bytes yield
 * eight output bytes. Decrypt reads eight bytes per block, runs the rounds backward and keeps the
 * low byte of each half before decoding UTF-16. Both build their four key words with FormatKey.
 */
using System;
using System.Text;

namespace GARTATRO.Encryption
{
	public class XTea
	{
		public XTea()
		{
		}

	    private byte[] ToBytes(uint i)
	    {
	        var b = new byte[4];
	        b[0] = (byte) (i & 0xFF);
	        b[1] = (byte) ((i >> 8) & 0xFF);
	        b[2] = (byte) ((i >> 16) & 0xFF);
	        b[3] = (byte) ((i >> 24) & 0xFF);
	        return b;
	    }

	    private uint ToUInt(byte a, byte b, byte c, byte d)
        {
            uint i = a;
            i += (uint)(b << 8);
            i += (uint)(c << 16);
            i += (uint)(d << 24);
            return i;
        }

        private uint ToUInt(string s)
        {
            uint i = s[0];
            i += (uint)(s[1] << 8);
            i += (uint)(s[2] << 16);
            i += (uint)(s[3] << 24);
            return i;
        }

        private uint ToUInt(byte[] b)
        {
            uint i = b[0];
            i += (uint)(b[1] << 8);
            i += (uint)(b[2] << 16);
            i += (uint)(b[3] << 24);
            return i;
        }

        /// <summary>
        /// An empty key throws ArgumentException and a null one throws on Length. Shorter keys are
        /// padded with spaces and longer ones are cut to 16 characters. Each group of four
        /// characters becomes one little-endian key word.
        /// </summary>
        private uint[] FormatKey(string s)
        {
            if (s.Length == 0) throw (new System.ArgumentException("Key must be between 1 and 16 characters in length"));
            s = s.PadRight(16, ' ').Substring(0, 16);
            var key = new uint[4];
            var j = 0;
            for (var i = 0; i < s.Length; i += 4)
            {
                key[j++] = ToUInt(s.Substring(i, 4));
            }
            return key;
        }

        public byte[] Encrypt(string Data, string Key)
        {
            if (Data.Length == 0) throw (new System.ArgumentException("Data must be at least 1 character in length."));
            var key = FormatKey(Key);

            // An odd-length string gets a trailing space, e.g. 'abc' becomes 'abc ', which is 8
            // UTF-16 bytes and gives 32 output bytes.
            if ((Data.Length % 2) != 0)
            {
                Data = Data + ' ';
            }
            var b = Encoding.Unicode.GetBytes(Data);
            byte[] crypt = new byte[b.Length * 4];
            var v = new uint[2];

            for (var i = 0; i < b.Length; i += 2)
            {
                v[0] = b[i];
                v[1] = b[i + 1];
                Encipher(v, key);
                Buffer.BlockCopy(ToBytes(v[0]), 0, crypt, i * 4, 4);
                Buffer.BlockCopy(ToBytes(v[1]), 0, crypt, (i + 1) * 4, 4);
            }
            return crypt;
        }

        public string Decrypt(byte[] Data, string Key)
        {
            var key = FormatKey(Key);
            var ti = 0;
            var v = new uint[2];
            // The output gets two bytes per eight-byte block; a Data length that is not a multiple
            // of 8 makes the loop read past the end and throw.
            var b = new byte[Data.Length / 8 * 2];

            for (var i = 0; i < Data.Length; i += 8)
            {
                v[0] = ToUInt(Data[i], Data[i + 1], Data[i + 2], Data[i + 3]);
                v[1] = ToUInt(Data[i + 4], Data[i + 5], Data[i + 6], Data[i + 7]);

                Decipher(v, key);

                b[ti++] = (byte)v[0];
                b[ti++] = (byte)v[1];
            }
            var de = Encoding.Unicode.GetString(b,0,b.Length);

            return de;
        }

        private void Encipher(uint[] v, uint[] k)
        {
            var v0 = v[0];
            var v1 = v[1];
            uint sum = 0;
            const uint delta = 0x9e3779b9;
            const int n = 32;
            for (uint i = 0; i < n; i++)
            {
                // sum & 3 and sum >> 11 & 3 pick which of the four key words each half-round mixes
                // in.
                v0 += ((v1 << 4 ^ v1 >> 5) + v1) ^ (sum + k[sum & 3]);
                sum += delta;
                v1 += ((v0 << 4 ^ v0 >> 5) + v0) ^ (sum + k[sum >> 11 & 3]);
            }
            v[0] = v0;
            v[1] = v1;
        }

        private void Decipher(uint[] v, uint[] k)
        {
            const uint delta = 0x9e3779b9;
            const int n = 32;
            // sum starts at delta times 32 with overflow wrapped, the value Encipher reaches after
            // its last round, and each loop pass undoes one Encipher round in reverse order; delta
            // and n must match Encipher.
            const uint sum = unchecked(delta * n);
            var v0 = v[0];
            var v1 = v[1];
            var r = sum;
            for (uint i = 0; i < n; i++)
            {
                v1 -= ((v0 << 4 ^ v0 >> 5) + v0) ^ (r + k[r >> 11 & 3]);
                r -= delta;
                v0 -= ((v1 << 4 ^ v1 >> 5) + v1) ^ (r + k[r & 3]);
            }
            v[0] = v0;
            v[1] = v1;
        }
	}
}
