using System;
using Rebex.Security.Cryptography.Pkcs;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Represents an ASN.1 object identifier (OID). The class provides a more
	/// convenient alternative to strings of dot separated decimal numbers.
	/// </summary>
	public sealed class ObjectIdentifier
	{
		private string _oid;
		private string _friendlyName;

		internal ObjectIdentifier()
		{
		}

		/// <summary>
		/// Initializes ObjectIdentifier by copying an existing instance.
		/// </summary>
		/// <param name="oid">The <see cref="ObjectIdentifier"/> instance to copy.</param>
		public ObjectIdentifier(ObjectIdentifier oid)
		{
			if (oid == null)
				throw new ArgumentNullException("oid");
			// Strings are immutable, so sharing both fields with the source is enough for a copy.
			_oid = oid._oid;
			_friendlyName = oid._friendlyName;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Rebex.Security.Cryptography.ObjectIdentifier"/> class.
		/// </summary>
		/// <param name="oid">A string specifying the object identifier (OID).</param>
		public ObjectIdentifier(string oid) : this(oid, null)
		{
		}

		internal ObjectIdentifier(string oid, string name)
		{
			// Null or empty input yields an identifier whose Value and friendly name are both
			// empty, with no verification.
			if (oid == null || oid.Length == 0)
			{
				_oid = "";
				_friendlyName = "";
				return;
			}

			// Runs first, so no field is assigned when conversion of the string throws.
			Verify(oid);
			Initialize(oid, name);
		}

		/// <summary>
		/// Converts a string to <see cref="Rebex.Security.Cryptography.ObjectIdentifier"/> class.
		/// </summary>
		/// <param name="oid">The string to convert to a <strong>ObjectIdentifier.</strong></param>
		/// <returns>Object identifier.</returns>
		public static implicit operator ObjectIdentifier(string oid)
		{
			// Null is rejected here, whereas the constructor maps null to an empty identifier.
			if (oid == null)
				throw new ArgumentNullException("oid");
			return new ObjectIdentifier(oid);
		}

		/// <summary>
		/// Parses <see cref="Rebex.Security.Cryptography.ObjectIdentifier"/> from a byte-array.
		/// </summary>
		/// <param name="buffer">Input buffer.</param>
		/// <returns><see cref="Rebex.Security.Cryptography.ObjectIdentifier"/></returns>
		public static ObjectIdentifier Parse(byte[] buffer)
		{
			return Oid.Parse(buffer).ObjectId;
		}

		internal void Initialize(string oid, string name)
		{
			_oid = oid;

			// use predefined friendly name only if there is no other (explicit)
			if (name == null || name.Length == 0)
			{
				// GetFriendlyName returns the oid itself, so without an explicit name the friendly
				// name equals Value.
				_friendlyName = GetFriendlyName(oid);

				if (_friendlyName == null)
					_friendlyName = oid; // default is value
			}
			else
			{
				_friendlyName = name;
			}
		}

		/// <summary>
		/// Gets the value of this object identifier.
		/// </summary>
		/// <value>The value of this <see cref="Rebex.Security.Cryptography.ObjectIdentifier"/> instance.</value>
		public string Value
		{
			get { return _oid; }
		}

		/// <summary>
		/// Converts the <see cref="Rebex.Security.Cryptography.ObjectIdentifier"/> to an array of bytes.
		/// </summary>
		/// <returns>An array of bytes.</returns>
		public byte[] ToArray()
		{
			return ToArray(false);
		}

		/// <summary>
		/// Converts the <see cref="Rebex.Security.Cryptography.ObjectIdentifier"/> to an array of bytes.
		/// </summary>
		/// <param name="useDer">Use DER encoding.</param>
		/// <returns>An array of bytes.</returns>
		public byte[] ToArray(bool useDer)
		{
			// false returns the plain OIDToByteArray form; true encodes an Oid through ASN1
			// instead.
			if (!useDer)
				return Oid.OIDToByteArray(_oid);
			return ASN1.ToByteArray(new Oid(_oid));
		}

		private static void Verify(string oid)
		{
			byte[] buffer = Oid.OIDToByteArray(oid);
		}

		/// <summary>
		/// Returns a string representation of the object. This is equivalent to
		/// the <see cref="Value" /> property.
		/// </summary>
		public override string ToString()
		{
			return _oid;
		}

		private static string GetFriendlyName(string oid)
		{
			return oid;
		}
	}
}
