/*
 * Holds an ASN.1 SET of AlgorithmIdentifier elements. For each parsed element, LH creates a fresh
 * identifier, appends it and returns it. The indexer gives typed access, XJ appends an identifier,
 * and SK passes an index to the base ZJ.
 */
namespace Rebex.Security.Cryptography.Pkcs
{
	internal class AE : CryptographicCollection, SB
	{
		public AE() : base(Asn1Type.Set)
		{
		}

		SB SB.LH(Asn1Type type, bool constructed, int index)
		{
			SB algorithm = new AlgorithmIdentifier();
			base.XJ(algorithm);
			return algorithm;
		}

		[System.Runtime.CompilerServices.IndexerName("UJ")]
		public AlgorithmIdentifier this[int index]
		{
			get
			{
				return (AlgorithmIdentifier)base[index];
			}
		}

		public void XJ(AlgorithmIdentifier algorithm)
		{
			base.XJ(algorithm);
		}

		public void SK(int index)
		{
			ZJ(index);
		}
	}
}
