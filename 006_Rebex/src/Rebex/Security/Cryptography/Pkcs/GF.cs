/*
 * Encodes and decodes ASN.1 object identifiers as content bytes, on top of FC with the Oid tag.
 * The constructors turn a dotted string into bytes through JI: the first two arcs are merged into
 * one value and each arc is written in base 128. After parsing, NH does the reverse, rebuilding
 * the dotted string from this.I and storing it for VM. LI parses a whole byte array into a new GF.
 * The string constants name OIDs used elsewhere, such as DF in AF.QM.
 */
using System;
using System.IO;
using Rebex;
using System.Security.Cryptography;
using System.Collections;
using System.Text;

namespace Rebex.Security.Cryptography.Pkcs
{

	internal class GF : FC
	{
		internal const string LE = "2.5.4.3";

		internal const string ME = "1.2.840.113549.1.9.1";

		internal const string NE = "1.2.840.113549.1.9.3";

		internal const string OE = "1.2.840.113549.1.9.4";

		internal const string PE = "1.2.840.113549.1.9.5";

		internal const string QE = "1.2.840.113549.1.9.16.2.11";

		internal const string RE = "1.2.840.113549.1.9.15";

		internal const string SE = "1.3.6.1.4.1.311.16.4";

		internal const string TE = "1.2.840.113549.3.7";

		internal const string UE = "1.3.14.3.2.7";

		internal const string VE = "1.2.840.113549.3.2";

		internal const string WE = "1.2.840.113549.1.1.1";

		internal const string XE = "1.2.840.113549.1.1.4";

		internal const string YE = "1.2.840.113549.1.1.5";

		internal const string ZE = "1.2.840.113549.1.1.11";

		internal const string AF = "1.2.840.113549.1.1.12";

		internal const string BF = "1.2.840.113549.1.1.13";

		internal const string CF = "1.2.840.113549.1.9.2";

		internal const string DF = "1.2.840.10040.4.1";

		internal const string EF = "1.2.840.10040.4.3";

		internal const string FF = "1.2.840.113549.2.5";

		internal const string bo = "1.3.14.3.2.26";

		internal const string HF = "2.16.840.1.101.3.4.2.1";

		internal const string IF = "2.16.840.1.101.3.4.2.2";

		internal const string JF = "2.16.840.1.101.3.4.2.3";

		internal const string KF = "1.2.840.113549.1.5.3";

		internal const string LF = "1.2.840.113549.1.5.6";

		internal const string MF = "1.2.840.113549.1.5.10";

		internal const string NF = "1.2.840.113549.1.5.11";

		internal const string OF = "1.2.840.113549.1.7.1";

		internal const string PF = "1.2.840.113549.1.7.2";

		internal const string QF = "1.2.840.113549.1.7.3";

		private ObjectIdentifier oidValue;

		public GF()
		{

		}

		public GF(string oid)
			: this(new ObjectIdentifier(oid))
		{
		}

		public GF(ObjectIdentifier oid)
			: base(Asn1Type.Oid, JI(oid))
		{
			this.oidValue = new ObjectIdentifier(oid);
		}

		public ObjectIdentifier VM
		{
			get { return oidValue; }
		}

		private static byte[] JI(ObjectIdentifier oid)
		{
			// A null OID, a null value or an empty value is rejected here with ArgumentException;
			// malformed text fails later in JI(string) with CryptographicException.
			if (oid == null || oid.Value == null || oid.Value.Length == 0)
				throw new ArgumentException("Invalid OID.", "oid");

			return JI(oid.Value);
		}

		internal static byte[] JI(string value)
		{
			string[] ids = value.Split('.');
			string[] array = ids;
			MemoryStream output = new MemoryStream();
			// Any parse failure, such as fewer than two arcs, a non-numeric arc or an arc beyond
			// int range, becomes the same CryptographicException.
			try
			{
				int oid1 = int.Parse(array[0]);
				int oid2 = int.Parse(array[1]);
				// For example, for 1.2.840 the first byte is 1 * 40 + 2 = 42, and 840 then follows
				// as 0x86 0x48.
				WriteSubId(output, oid1 * 40 + oid2);
				for (int i = 2; i < array.Length; i++)
				{
					WriteSubId(output, int.Parse(array[i]));
				}
			}
			catch (Exception)
			{
				throw new CryptographicException("Invalid OID.");
			}

			return output.ToArray();
		}

		public override void KH(Asn1Type tag, bool constructed, int length)
		{
			BC.T(Asn1Type.Oid, tag, constructed);
			base.KH(tag, constructed, length);
		}

		public override void NH()
		{
			base.NH();

			long[] ids = DecodeSubIds(this.I);
			string objectId = FormatOid(ids);
			this.oidValue = new ObjectIdentifier(objectId);
		}

		private static void WriteSubId(Stream output, long x)
		{
			// Higher digits are written only when x reaches them, so there are no leading 0x80
			// bytes, and the byte cast keeps each digit's low seven bits plus the continuation
			// bit. For 840, 840 >= 128, so (840 >> 7) | 0x80 = 0x86 is written, then 840 & 0x7F =
			// 0x48.
			for (int num = 56; num >= 7; num -= 7)
			{
				if (x >= 1L << num) // setting the msb bit if the current digit is not the last
				{
					output.WriteByte((byte)((x >> num) | 0x80));
				}
			}

			output.WriteByte((byte)(x & 0x7F)); // write the last digit, msb bit is not set in this case
		}

		public static GF LI(byte[] A)
		{
			GF gF = new GF();
			BC.Q(gF, A, 0, A.Length);
			return gF;
		}

		private static long ReadSubId(Stream data)
		{
			long num = 0L;
			byte b = 0;
			byte b2;
			do
			{
				int num2 = data.ReadByte();
				if (num2 < 0)
					throw new CryptographicException("OID subID is incomplete.");
				// b counts the bits taken in. A tenth byte in one arc pushes it past 63 and
				// throws, so a decoded arc fits in a positive long; bytes 0x86 0x48 give (6 << 7)
				// | 72 = 840.
				b += 7;
				if (b > 63)
					throw new CryptographicException("OID subID is too long.");
				b2 = (byte)num2;
				num <<= 7;
				num |= (long)((ulong)b2 & 0x7fuL);
			}
			while ((b2 & 0x80) == 128);
			return num;
		}

		private static long[] DecodeSubIds(byte[] A)
		{
			MemoryStream memoryStream = new MemoryStream(A);
			int num = A.Length;
			ArrayList arrayList = new ArrayList();
			long value = ReadSubId(memoryStream);
			// The first value holds two arcs: below 40 it is 0.value, below 80 it is 1.(value -
			// 40), and otherwise 2.(value - 80), so 42 becomes 1.2. Empty content throws in
			// ReadSubId because ReadByte returns -1.
			if (value < 40)
			{
				arrayList.Add((long)0);
				arrayList.Add(value);
			}
			else if (value < 80)
			{
				arrayList.Add((long)1);
				arrayList.Add(value - 40);
			}
			else
			{
				arrayList.Add((long)2);
				arrayList.Add(value - 80);
			}
			while (memoryStream.Position < num)
			{
				value = ReadSubId(memoryStream);
				arrayList.Add(value);
			}
			return (long[])arrayList.ToArray(typeof(long));
		}

		private static string FormatOid(long[] A)
		{
			if (A == null)
				return null;

			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < A.Length; i++)
			{
				if (i > 0)
					stringBuilder.Append('.');

				stringBuilder.Append(A[i]);
			}
			return stringBuilder.ToString();
		}
	}
}
