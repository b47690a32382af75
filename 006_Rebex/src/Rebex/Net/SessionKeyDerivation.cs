/*
 * Derives key material of any requested length from a shared secret, an exchange hash and a
 * session id by chained hashing. The constructor builds the fixed prefix once. DeriveKey can then
 * be called repeatedly with different tags and lengths, reusing the one hash object, which it
 * resets before each block.
 */
using System;
using System.Diagnostics;

namespace Rebex.Net {
	internal class SessionKeyDerivation {
		private readonly Rebex.Security.Cryptography.IHashTransform hash;   // the hash provider used to derive the keys
		private readonly byte[] secretAndHash; // K||H
		private readonly byte[] sessionId;  // the session id (H or intial H)
		public SessionKeyDerivation(Rebex.Security.Cryptography.IHashTransform hash, byte[] sharedSecret, byte[] exchangeHash, byte[] sessionId) {  

			this.hash=hash;

			// concatenate (K[n]||H)
			this.secretAndHash=new byte[ ( 4 + sharedSecret.Length + exchangeHash.Length ) ];

			// The shared secret's byte count goes in front as four big-endian bytes, reversed on
			// little-endian machines.
			byte[] length = BitConverter.GetBytes(sharedSecret.Length);
			if (BitConverter.IsLittleEndian) Array.Reverse(length, 0, length.Length);
			length.CopyTo(this.secretAndHash, 0);
			sharedSecret.CopyTo(this.secretAndHash, 4);
			exchangeHash.CopyTo(this.secretAndHash, 4 + sharedSecret.Length);

			this.sessionId=sessionId;
		}
		public byte[] DeriveKey(char tag, int keyLength) {
			int hashSize=hash.HashSize/8;

			byte[] initialResult = new byte[ 1 + sessionId.Length ];
			initialResult[0]=(byte)tag;
			sessionId.CopyTo(initialResult, 1);

			// Rounds up to whole hash blocks: with a 20-byte hash, keyLength 32 gives 2 blocks (40
			// bytes), keyLength 40 gives 2, and keyLength 0 still gives 1 block.
			int blockCount = ((keyLength-1) / hashSize) + 1;
			int totalLength=blockCount*hashSize;

			byte[] result=new byte[totalLength];

			int resultPos=0;

			while (resultPos<totalLength) {
				hash.Reset();

				hash.Process(secretAndHash, 0, secretAndHash.Length);

				if (resultPos==0) hash.Process(initialResult, 0, initialResult.Length);
				else hash.Process(result, 0, resultPos);

				// Each later block hashes K||H followed by all prior blocks, not the tag
				// and session id.
				initialResult=(byte[])hash.GetHash().Clone();

				initialResult.CopyTo(result, resultPos);

				resultPos+=hashSize;
			}

			// Longer results are trimmed to keyLength, so the 40 bytes in the example above become
			// 32, and keyLength 0 yields an empty array.
			if (keyLength==result.Length) return result;

			byte[] key = new byte[keyLength];
			Array.Copy(result, 0, key, 0, keyLength);
			return key;
		}

	}
}
