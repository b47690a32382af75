/*
 * Defines an abstract Twofish algorithm with a 192-bit default key and 128-bit blocks, and makes
 * Create return the managed implementation.
 */
namespace Rebex.Security.Cryptography
{
    using System.Runtime;
    using System.Security.Cryptography;

    public abstract class Twofish : SymmetricAlgorithm
    {
        // Methods
        protected Twofish()
        {
            this.KeySizeValue = 0xc0;
            this.BlockSizeValue = 0x80;
            // KeySizes(128, 256, 64) admits keys of 128, 192 or 256 bits; the block size is fixed
            // at 128 bits.
            this.LegalKeySizesValue = new KeySizes[] { new KeySizes(0x80, 0x100, 0x40) };
            this.LegalBlockSizesValue = new KeySizes[] { new KeySizes(0x80, 0x80, 0) };
        }

        public static Twofish Create()
        {
            return new TwofishManaged();
        }
    }
}
