using System;
using System.Security.Cryptography;
using Rebex.Security.Cryptography;

namespace Rebex.Security.Cryptography
{
	#region MD4Core

	/// <summary>
	/// MD4 message digest.
	/// </summary>
	internal abstract class MD4Core : IHashTransform, IDisposable
	{
		#region Private Members

		/// <summary>
		/// md buffers/accumulators.
		/// </summary>
		protected uint A = 0x67452301;
		/// <summary>
		/// A, B, C and D start at the standard initial chaining values shared by MD4 and MD5; Reset
		/// must restore exactly these.
		/// </summary>
		protected uint B = 0xefcdab89;
		protected uint C = 0x98badcfe;
		protected uint D = 0x10325476;

		/// <summary>
		/// Thes words are used as global variables - for optimalization.
		/// </summary>
		protected uint[] x = new uint[16];

		/// <summary>
		/// Message block.
		/// </summary>
		protected byte[] block = new byte[64];

		/// <summary>
		/// Index of current block, in bytes (0-63)
		/// </summary>
		protected int index = 0;

		/// <summary>
		/// Sizeof read data.
		/// </summary>
		protected long totalLength = 0;

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="Rebex.Security.Cryptography.MD4Core"/> class.
		/// </summary>
		public MD4Core()
		{
			// Constructor and Reset must agree so a new instance and a reset one hash identically.
			Reset();
		}

		#region Public Methods

		/// <summary>
		/// Resets the private members to the initial states.
		/// </summary>
		public void Reset()
		{
			A = 0x67452301;
			B = 0xefcdab89;
			C = 0x98badcfe;
			D = 0x10325476;

			// Clearing index and totalLength is enough, because stale block and x contents are
			// always overwritten before they are read.
			index = 0;
			totalLength = 0;
		}

		/// <summary>
		/// Process all byte that input buffer contains, with help of 
		/// process 64-bytes fragment method.
		/// </summary>
		/// <param name="buffer">Input buffer.</param>
		/// <param name="offset">Read offset.</param>
		/// <param name="count">Bytes count to read from buffer.</param>
		public void Process(byte[] buffer, int offset, int count)
		{
			// Zero-length input is a no-op and leaves the bit count untouched.
			if (count == 0) return;

			// update the total length (in bits).
			totalLength += (long)count << 3;

			// if there is data between index and block end.
			if (index > 0)
			{
				// space that remains in the block
				int space = block.Length - index;

				// if processed data can not fill whole block.
				if (count < space)
				{
					// copy new data into the block.
					Array.Copy(buffer, offset, block, index, count);
					// The partial block is kept; index stays below 64 between calls, so GetHash
					// always has room for the 0x80 marker.
					index += count;
					return;
				}

				// copy a part of data into the block and update pointers.
				Array.Copy(buffer, offset, block, index, space);
				// Example: index 60 and count 10 give space 4; the block is completed and
				// compressed, then 6 bytes remain for the steps below.
				offset += space;
				count -= space;

				// process the buffer.
				ProcessFragment(block, 0);
				index = 0;
			}

			// process next 64-bytes fragments (if enought data)...
			while (count >= block.Length)
			{
				// Whole 64-byte fragments are compressed straight from the caller's buffer without
				// copying.
				ProcessFragment(buffer, offset);
				offset += block.Length;
				count -= block.Length;
			}

			// copy leftovers.
			if (count > 0)
			{
				Array.Copy(buffer, offset, block, 0, count);
				// index is always 0 here, so this leaves index equal to the leftover count.
				index += count;
			}
		}

		/// <summary>
		/// Gets information about processed data.
		/// </summary>
		/// <returns>Computed digest.</returns>
		public byte[] GetHash()
		{
			// pad with 100000...
			block[index++] = 0x80;

			// space remaining in the 64-byte block
			if (index > 56)
			{
				// there is space for "0x80" but not for the size
				Array.Clear(block, index, block.Length - index);
				// Example: 56 bytes of data leave index 57 after the marker, so an extra block
				// carries only the length; 55 bytes end at index 56 and need one block.
				ProcessFragment(block, 0);
				// Only bytes 0-55 need clearing; bytes 56-63 receive the length next.
				Array.Clear(block, 0, 56);
			}
			else if (index < 56)
			{
				// pad intermediate data
				Array.Clear(block, index, 56 - index);
			}

			// message size in bits mod 2^64 is appended to the end
			Write(block, 56, (uint)totalLength);
			// The bit length goes in little-endian, low word first; 3 bytes of input give 24,
			// stored as 0x18 at offset 56.
			Write(block, 60, (uint)(totalLength >> 32));

			// process the final data block
			ProcessFragment(block, 0);

			// store result 
			byte[] hash = new byte[16];
			// The digest is A, B, C, D in little-endian order. GetHash leaves block, index and the
			// chaining values modified, so Reset must run before the instance is reused.
			Write(hash, 0, A);
			Write(hash, 4, B);
			Write(hash, 8, C);
			Write(hash, 12, D);

			return hash;
		}

		#endregion

		#region Implementation

		/// <summary>
		/// Processes 64-byte data in order to obtain current message digest.
		/// </summary>
		/// <param name="buffer">64-byte data.</param>
		/// <param name="offset">Read offset.</param>
		protected abstract void ProcessFragment(byte[] buffer, int offset);

		/// <summary>
		/// Write four uint-buffer to byte array-bufferr.
		/// </summary>
		/// <param name="buffer">Array-buffer.</param>
		/// <param name="offset">Write offset.</param>
		/// <param name="value">Unsigned integer.</param>
		protected static void Write(byte[] buffer, int offset, uint value)
		{
			// Little-endian, with the least significant byte at offset.
			buffer[offset] = (byte)value;
			buffer[offset + 1] = (byte)(value >> 8);
			buffer[offset + 2] = (byte)(value >> 16);
			buffer[offset + 3] = (byte)(value >> 24);
		}

		/// <summary>
		/// Converts 4 bytes in array-buffer to unsigned integer by using
		/// bitwise converter.
		/// </summary>
		/// <param name="buffer">Array-buffer.</param>
		/// <param name="offset">Read offset.</param>
		/// <returns>Unsigned integer.</returns>
		protected static uint ReadUInt32(byte[] buffer, int offset)
		{
			// the faster variant...
			if (BitConverter.IsLittleEndian)
				return BitConverter.ToUInt32(buffer, offset);
			else
				return (uint)(buffer[offset] | buffer[offset + 1] << 8 | buffer[offset + 2] << 16 | buffer[offset + 3] << 24);
		}

		/// <summary>
		/// Does left bits shift.
		/// </summary>
		/// <param name="value">Processed value.</param>
		/// <param name="bits">Shift bits count.</param>
		/// <returns>Shifted value.</returns>
		public static uint LeftRotate(uint value, int bits)
		{
			// Valid for bits 1 to 31; every caller passes a shift between 3 and 23.
			return (value << bits | value >> 32 - bits);
		}

		#endregion

		#region IHashTransform Members

		/// <summary>
		/// Gets hash size.
		/// </summary>
		public int HashSize
		{
			// The size is in bits, not bytes.
			get { return 128; }
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Disposes core object.
		/// </summary>
		public void Dispose()
		{
			// Dispose only returns the chaining values and counters to their start; the instance
			// stays usable afterwards.
			Reset();
		}

		#endregion
	}

	#endregion

	#region MD4Processor

	/// <summary>
	/// Processes one 64-bytes fragment in order to obtain current
	/// value of MD4 checksum.
	/// </summary>
	internal class MD4Processor : MD4Core
	{
		#region constructor

		public MD4Processor()
			: base() {}

		#endregion

		/// <summary>
		/// Processes 64-byte data and stores result to checksum.
		/// </summary>
		/// <param name="buffer">Array-buffer.</param>
		/// <param name="offset">Read offset.</param>
		protected override void ProcessFragment(byte[] buffer, int offset)
		{
			// Works on copies and adds them back at the end, so A to D change only once per block.
			uint a = A;
			uint b = B;
			uint c = C;
			uint d = D;

			// converts 64-byte data into 16 uint numbers (from current as x_0 to x_15).
			int tmp = 0;
			// x is an instance field reused for every block, so one instance must not process data
			// on two threads at once.
			while (tmp < x.Length)
			{
				// Words are read little-endian regardless of host byte order.
				x[tmp] = ReadUInt32(buffer, offset);
				tmp++;
				offset += 4;
			}

			// Round 1.
			a = FF(a, b, c, d, x[0], 3);
			d = FF(d, a, b, c, x[1], 7);
			c = FF(c, d, a, b, x[2], 11);
			b = FF(b, c, d, a, x[3], 19);
			a = FF(a, b, c, d, x[4], 3);
			d = FF(d, a, b, c, x[5], 7);
			c = FF(c, d, a, b, x[6], 11);
			b = FF(b, c, d, a, x[7], 19);
			a = FF(a, b, c, d, x[8], 3);
			d = FF(d, a, b, c, x[9], 7);
			c = FF(c, d, a, b, x[10], 11);
			b = FF(b, c, d, a, x[11], 19);
			a = FF(a, b, c, d, x[12], 3);
			d = FF(d, a, b, c, x[13], 7);
			c = FF(c, d, a, b, x[14], 11);
			b = FF(b, c, d, a, x[15], 19);

			// Round 2.
			a = GG(a, b, c, d, x[0], 3);
			// Round 2 takes words by column: 0, 4, 8, 12, then 1, 5, 9, 13, and so on.
			d = GG(d, a, b, c, x[4], 5);
			c = GG(c, d, a, b, x[8], 9);
			b = GG(b, c, d, a, x[12], 13);

			a = GG(a, b, c, d, x[1], 3);
			d = GG(d, a, b, c, x[5], 5);
			c = GG(c, d, a, b, x[9], 9);
			b = GG(b, c, d, a, x[13], 13);

			a = GG(a, b, c, d, x[2], 3);
			d = GG(d, a, b, c, x[6], 5);
			c = GG(c, d, a, b, x[10], 9);
			b = GG(b, c, d, a, x[14], 13);

			a = GG(a, b, c, d, x[3], 3);
			d = GG(d, a, b, c, x[7], 5);
			c = GG(c, d, a, b, x[11], 9);
			b = GG(b, c, d, a, x[15], 13);

			// Round 3.
			a = HH(a, b, c, d, x[0], 3);
			// Round 3 word order is 0, 8, 4, 12, 2, 10, 6, 14, 1, 9, 5, 13, 3, 11, 7, 15.
			d = HH(d, a, b, c, x[8], 9);
			c = HH(c, d, a, b, x[4], 11);
			b = HH(b, c, d, a, x[12], 15);

			a = HH(a, b, c, d, x[2], 3);
			d = HH(d, a, b, c, x[10], 9);
			c = HH(c, d, a, b, x[6], 11);
			b = HH(b, c, d, a, x[14], 15);

			a = HH(a, b, c, d, x[1], 3);
			d = HH(d, a, b, c, x[9], 9);
			c = HH(c, d, a, b, x[5], 11);
			b = HH(b, c, d, a, x[13], 15);

			a = HH(a, b, c, d, x[3], 3);
			d = HH(d, a, b, c, x[11], 9);
			c = HH(c, d, a, b, x[7], 11);
			b = HH(b, c, d, a, x[15], 15);

			// These sums wrap modulo 2^32 as uint arithmetic.
			A += a;
			B += b;
			C += c;
			D += d;
		}

		private static uint FF(uint a, uint b, uint c, uint d, uint xi, int s)
		{
			// Unlike MD5, an MD4 step does not add b after rotating.
			uint tmp = a + (((b) & (c)) | ((~b) & (d))) + xi;
			return LeftRotate(tmp, s);
		}

		private static uint GG(uint a, uint b, uint c, uint d, uint xi, int s)
		{
			uint tmp = a + (((b) & (c)) | ((b) & (d)) | ((c) & (d))) + xi + 0x5a827999;
			return LeftRotate(tmp, s);
		}

		private static uint HH(uint a, uint b, uint c, uint d, uint xi, int s)
		{
			uint tmp = a + ((b) ^ (c) ^ (d)) + xi + 0x6ed9eba1;
			return LeftRotate(tmp, s);
		}
	}

	#endregion

	#region MD5Core

	/// <summary>
	/// Processes one 64-bytes fragment in order to obtain current
	/// value of MD5 checksum.
	/// </summary>
	internal class MD5Core : MD4Core
	{
		public MD5Core()
			: base() {}

		/// <summary>
		/// Processes 64-byte data and stores result to checksum.
		/// </summary>
		/// <param name="buffer">Array-buffer.</param>
		/// <param name="offset">Read offset.</param>
		protected override void ProcessFragment(byte[] buffer, int offset)
		{
			uint a = A;
			uint b = B;
			uint c = C;
			uint d = D;

			// converts 64-byte data into 16 uint numbers (from current as x_0 to x_15).
			int tmp = 0;
			while (tmp < x.Length)
			{
				x[tmp] = ReadUInt32(buffer, offset);
				tmp++;
				offset += 4;
			}

			// Round 1.
			a = FF(a, b, c, d, x[0], 7, 0xd76aa478);
			d = FF(d, a, b, c, x[1], 12, 0xe8c7b756);
			c = FF(c, d, a, b, x[2], 17, 0x242070db);
			b = FF(b, c, d, a, x[3], 22, 0xc1bdceee);
			a = FF(a, b, c, d, x[4], 7, 0xf57c0faf);
			d = FF(d, a, b, c, x[5], 12, 0x4787c62a);
			c = FF(c, d, a, b, x[6], 17, 0xa8304613);
			b = FF(b, c, d, a, x[7], 22, 0xfd469501);
			a = FF(a, b, c, d, x[8], 7, 0x698098d8);
			d = FF(d, a, b, c, x[9], 12, 0x8b44f7af);
			c = FF(c, d, a, b, x[10], 17, 0xffff5bb1);
			b = FF(b, c, d, a, x[11], 22, 0x895cd7be);
			a = FF(a, b, c, d, x[12], 7, 0x6b901122);
			d = FF(d, a, b, c, x[13], 12, 0xfd987193);
			c = FF(c, d, a, b, x[14], 17, 0xa679438e);
			b = FF(b, c, d, a, x[15], 22, 0x49b40821);

			// Round 2.
			a = GG(a, b, c, d, x[1], 5, 0xf61e2562);
			d = GG(d, a, b, c, x[6], 9, 0xc040b340);
			c = GG(c, d, a, b, x[11], 14, 0x265e5a51);
			b = GG(b, c, d, a, x[0], 20, 0xe9b6c7aa);
			a = GG(a, b, c, d, x[5], 5, 0xd62f105d);
			d = GG(d, a, b, c, x[10], 9, 0x02441453);
			c = GG(c, d, a, b, x[15], 14, 0xd8a1e681);
			b = GG(b, c, d, a, x[4], 20, 0xe7d3fbc8);
			a = GG(a, b, c, d, x[9], 5, 0x21e1cde6);
			d = GG(d, a, b, c, x[14], 9, 0xc33707d6);
			c = GG(c, d, a, b, x[3], 14, 0xf4d50d87);
			b = GG(b, c, d, a, x[8], 20, 0x455a14ed);
			a = GG(a, b, c, d, x[13], 5, 0xa9e3e905);
			d = GG(d, a, b, c, x[2], 9, 0xfcefa3f8);
			c = GG(c, d, a, b, x[7], 14, 0x676f02d9);
			b = GG(b, c, d, a, x[12], 20, 0x8d2a4c8a);

			// Round 3.
			a = HH(a, b, c, d, x[5], 4, 0xfffa3942);
			d = HH(d, a, b, c, x[8], 11, 0x8771f681);
			c = HH(c, d, a, b, x[11], 16, 0x6d9d6122);
			b = HH(b, c, d, a, x[14], 23, 0xfde5380c);
			a = HH(a, b, c, d, x[1], 4, 0xa4beea44);
			d = HH(d, a, b, c, x[4], 11, 0x4bdecfa9);
			c = HH(c, d, a, b, x[7], 16, 0xf6bb4b60);
			b = HH(b, c, d, a, x[10], 23, 0xbebfbc70);
			a = HH(a, b, c, d, x[13], 4, 0x289b7ec6);
			d = HH(d, a, b, c, x[0], 11, 0xeaa127fa);
			c = HH(c, d, a, b, x[3], 16, 0xd4ef3085);
			b = HH(b, c, d, a, x[6], 23, 0x04881d05);
			a = HH(a, b, c, d, x[9], 4, 0xd9d4d039);
			d = HH(d, a, b, c, x[12], 11, 0xe6db99e5);
			c = HH(c, d, a, b, x[15], 16, 0x1fa27cf8);
			b = HH(b, c, d, a, x[2], 23, 0xc4ac5665);

			// Round 4.
			a = II(a, b, c, d, x[0], 6, 0xf4292244);
			d = II(d, a, b, c, x[7], 10, 0x432aff97);
			c = II(c, d, a, b, x[14], 15, 0xab9423a7);
			b = II(b, c, d, a, x[5], 21, 0xfc93a039);
			a = II(a, b, c, d, x[12], 6, 0x655b59c3);
			d = II(d, a, b, c, x[3], 10, 0x8f0ccc92);
			c = II(c, d, a, b, x[10], 15, 0xffeff47d);
			b = II(b, c, d, a, x[1], 21, 0x85845dd1);
			a = II(a, b, c, d, x[8], 6, 0x6fa87e4f);
			d = II(d, a, b, c, x[15], 10, 0xfe2ce6e0);
			c = II(c, d, a, b, x[6], 15, 0xa3014314);
			b = II(b, c, d, a, x[13], 21, 0x4e0811a1);
			a = II(a, b, c, d, x[4], 6, 0xf7537e82);
			d = II(d, a, b, c, x[11], 10, 0xbd3af235);
			c = II(c, d, a, b, x[2], 15, 0x2ad7d2bb);
			b = II(b, c, d, a, x[9], 21, 0xeb86d391);

			// Feed-forward of this block's result into the chaining values, wrapping modulo 2^32.
			A += a;
			B += b;
			C += c;
			D += d;
		}

		private static uint FF(uint a, uint b, uint c, uint d, uint xi, int s, uint ac)
		{
			uint tmp = a + (((b) & (c)) | ((~b) & (d))) + xi + ac;
			// MD5 adds b after the rotation; the MD4 steps do not.
			return b + LeftRotate(tmp, s);
		}

		private static uint GG(uint a, uint b, uint c, uint d, uint xi, int s, uint ac)
		{
			uint tmp = a + (((b) & (d)) | ((c) & (~d))) + xi + ac;
			return b + LeftRotate(tmp, s);
		}

		private static uint HH(uint a, uint b, uint c, uint d, uint xi, int s, uint ac)
		{
			uint tmp = a + ((b) ^ (c) ^ (d)) + xi + ac;
			return b + LeftRotate(tmp, s);
		}

		private static uint II(uint a, uint b, uint c, uint d, uint xi, int s, uint ac)
		{
			uint tmp = a + ((c) ^ (((b) | (~d)))) + xi + ac;
			return b + LeftRotate(tmp, s);
		}
	}

	#endregion
}
