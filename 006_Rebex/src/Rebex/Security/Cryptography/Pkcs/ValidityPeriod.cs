/*
 * Pairs a start time and an end time as a two-element sequence. An instance is either built from
 * DateTime values or filled by decoding. During decoding, element 0 becomes the begin time and
 * element 1 the end time, and Modified demands both of them.
 */
using System;
using System.Security.Cryptography;
using Rebex;
using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	internal class ValidityPeriod : ISerializable
	{
		/// <summary>
		/// Used for decoding, and leaves both times null until CreateInstance fills them.
		/// </summary>
		internal ValidityPeriod()
		{
		}

		internal ValidityPeriod(DateTime begin, DateTime end)
		{
			m_beginDate = new Time(begin);
			m_endDate = new Time(end);
		}

		private Time m_beginDate;
		/// <summary>
		/// Converted back to DateTime through Time on every read, and fails if the field was never
		/// set.
		/// </summary>
		public DateTime BeginDate { get { return m_beginDate.GetValue(); } }

		private Time m_endDate;
		public DateTime EndDate { get { return m_endDate.GetValue(); } }

		#region ISerializable Members

		void ISerializable.WriteTo(Asn1Type type, bool constructed, int tag)
		{
			Asn1Helper.ValidateType(Asn1Type.Sequence, type, constructed);
		}

		ISerializable ISerializable.CreateInstance(Asn1Type type, bool constructed, int tag)
		{
			switch (tag)
			{
				case 0:
					m_beginDate = new Time();
					return m_beginDate;

				case 1:
					m_endDate = new Time();
					return m_endDate;

				default:
					return null;
			}
		}

		void ISerializable.Decode(byte[] data, int offset, int length)
		{
		}

		void ISerializable.Modified()
		{
			if (m_beginDate == null)
				throw new CryptographicException("Effective date not found in certificate.");

			if (m_endDate == null)
				throw new CryptographicException("Expiration date not found in certificate.");
		}

		void ISerializable.Accept(Asn1Writer writer)
		{
			// Writes begin before end, matching the decode positions, so a written period reads
			// back with the same two values.
			writer.WriteRaw(m_beginDate, m_endDate);
		}

		#endregion
	}
}
