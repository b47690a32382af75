using System;
using System.Diagnostics.CodeAnalysis;
using Rebex.Security.Certificates;


namespace Rebex.Security.Cryptography.Pkcs
{

	/// <summary>
	/// Represents a SubjectPublicKeyInfo structure from RFC 5280.
	/// </summary>
	/// <remarks>
	/// <p>
	/// The <b>SubjectPublicKeyInfo</b> structure represents data used for the
	/// subject's public key. The structure is defined as follows:
	/// </p>
	/// <pre>
	///    SubjectPublicKeyInfo  ::=  SEQUENCE  {
	///         algorithm            AlgorithmIdentifier,
	///         subjectPublicKey     BIT STRING  }
	///
	///    AlgorithmIdentifier  ::=  SEQUENCE  {
	///         algorithm               OBJECT IDENTIFIER,
	///         parameters              ANY DEFINED BY algorithm OPTIONAL  }
	/// </pre>
	/// </remarks>
	/// <seealso cref="PublicKeyInfo"/>
	[Serializable, SuppressMessage("Microsoft.Design", "CA1032")]
	public class SubjectPublicKeyInfo : PublicKeyInfo
	{
		/// <summary>
		/// Marked obsolete with error set to false, so callers still compile and only get a
		/// warning. PublicKeyInfo is the replacement.
		/// </summary>
		[Obsolete("This class is deprecated. Use PublicKeyInfo class instead.", false)]
		public SubjectPublicKeyInfo()
			: base()
		{
		}

		/// <summary>
		/// The unused flag only gives a signature distinct from the obsolete parameterless
		/// constructor, so internal code can create instances without the warning.
		/// </summary>
		internal SubjectPublicKeyInfo(bool _)
			: base()
		{
		}

		[Obsolete("This class is deprecated. Use PublicKeyInfo class instead.", false)]
		public SubjectPublicKeyInfo(System.Security.Cryptography.RSAParameters parameters)
			: base(parameters)
		{
		}
		
		[Obsolete("This class is deprecated. Use PublicKeyInfo class instead.", false)]
		public SubjectPublicKeyInfo(System.Security.Cryptography.DSAParameters parameters) 
			: base(parameters)
		{
			
		}
	}
}
