/*
 * Provides the managed Twofish algorithm, which refuses construction in FIPS-only mode and limits
 * the mode to CBC or ECB and the padding to None, PKCS7 or Zeros. CreateEncryptor and
 * CreateDecryptor pass the key and IV through CryptoHelper.ValidateSymmetricKeys, then wrap a new
 * TwofishEngine built from that key in a TwofishTransform set for the chosen direction.
 */
namespace Rebex.Security.Cryptography
{
    using System.Security.Cryptography;

    public class TwofishManaged : Twofish
    {
        // Methods
        public TwofishManaged()
            : this(false)
        {
        }

        internal TwofishManaged(bool fipsCompliant)
        {
            // The public constructor passes false, so it throws whenever
            // CryptoHelper.UseFipsAlgorithmsOnly is set.
            if (!fipsCompliant)
                if (CryptoHelper.UseFipsAlgorithmsOnly)
                    throw new CryptographicException("Algorithm not supported in FIPS-compliant mode.");
        }

        public override void GenerateIV()
        {
            // Shifting right by 3 converts bits to bytes: a 128-bit block gives a 16-byte IV.
            IVValue = CryptoHelper.GetRandomBytes(BlockSizeValue >> 3);
        }

        public override void GenerateKey()
        {
            // With the default 192-bit key, 192 >> 3 gives 24 random bytes.
            KeyValue = CryptoHelper.GetRandomBytes(KeySizeValue >> 3);
        }

        // Properties
        public override CipherMode Mode
        {
            get
            {
                return this.ModeValue;
            }
            set
            {
                // Any other mode throws and leaves ModeValue unchanged.
                switch (value)
                {
                    case CipherMode.CBC:
                    case CipherMode.ECB:
                        this.ModeValue = value;
                        return;
                }
                throw new CryptographicException(string.Format("Mode {0} not supported.", value));
            }
        }

        public override PaddingMode Padding
        {
            get
            {
                return this.PaddingValue;
            }
            set
            {
                switch (value)
                {
                    case PaddingMode.None:
                    case PaddingMode.PKCS7:
                    case PaddingMode.Zeros:
                        this.PaddingValue = value;
                        return;
                }
                throw new CryptographicException(string.Format("Padding mode {0} not supported.", value));

            }
        }

        public override ICryptoTransform CreateEncryptor(byte[] rgbKey, byte[] rgbIV)
        {
            // The key and IV go by ref, so the transform receives whatever values the validation
            // leaves in them.
            CryptoHelper.ValidateSymmetricKeys(ref rgbKey, ref rgbIV, KeySizeValue, BlockSizeValue, ModeValue, LegalKeySizesValue);
            // The final true selects encryption; CreateDecryptor passes false with otherwise
            // identical arguments.
            return new TwofishTransform(new TwofishEngine(rgbKey), rgbIV, ModeValue, PaddingValue, true);
        }

        public override ICryptoTransform CreateDecryptor(byte[] rgbKey, byte[] rgbIV)
        {
            CryptoHelper.ValidateSymmetricKeys(ref rgbKey, ref rgbIV, KeySizeValue, BlockSizeValue, ModeValue, LegalKeySizesValue);
            return new TwofishTransform(new TwofishEngine(rgbKey), rgbIV, ModeValue, PaddingValue, false);
        }
    }
}
