using System;
using System.Security;

namespace Rebex.Net {
    public enum TlsCompressionMethod : int {
        None = 0,
    }

    public enum TlsConnectionEnd : int {
        None = 0,
        Server = 1,
        Client = 2,
    }

    public enum TlsDebugEventGroup : int {
        /// <summary>
        /// An informational message.
        /// </summary>
        Info = 0,
        HandshakeMessage = 1,
        Alert = 2,
        StateChange = 3,
        CipherSpec = 4,
    }

	/// <summary>
	/// Represents the method that handles the DebugEvent event.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e">A <see cref="T:Rebex.Net.TlsDebugEventArgs"/> that contains the event data.</param>
	public delegate void TlsDebugEventHandler(object sender, TlsDebugEventArgs e);

    public enum TlsDebugEventSource : int {
        Unspecified = 0,
        Sent = 1,
        Received = 2,
    }

    public enum TlsDebugLevel : int {
        None = 0,
        /// <summary>
        /// Levels are 0, 2 and 4, so numeric order matches None &lt; Important &lt; Detailed. 1 and
        /// 3 have no name.
        /// </summary>
        Important = 2,
        Detailed = 4,
    }

    public enum TlsKeyExchangeAlgorithm : int {
        None = 0,
        RSA = 1,
        DHE_RSA = 2,
        DHE_DSS = 3,
        DH_anon = 4,
    }

    public enum TlsMacAlgorithm : int {
        None = 0,
        MD5 = 1,
        SHA1 = 2,
    }

    /// <summary>
    /// Specifies optional behavior of a <see cref="TlsSession"/> instance.
    /// </summary>
    [Flags]
    public enum TlsOptions : int {
        /// <summary>
        /// Flags combine with |. The bits between 2 and 256 have no named option. For example,
        /// StayConnected | SilentClose = 2 + 8192 = 8194.
        /// </summary>
        None = 0,
        DoNotCacheSessions = 1,
        StayConnected = 2,
        DoNotInsertEmptyFragment = 256,
        SkipRollbackDetection = 512,
        SilentUnprotect = 1024,
        Reserved = 2048,
        /// <summary>
        /// Allow closing the session while a negotiation is in progress.
        /// </summary>
        AllowCloseWhileNegotiating = 4096,
        /// <summary>
        /// Closes the session without exchanging closure alerts.
        /// </summary>
        SilentClose = 8192,
    }

    public enum TlsProtocol : int {
        None = 0,
        /// <summary>
        /// SSL/TLS version as carried on the wire: major byte times 256 plus minor byte. SSL 3.0 is
        /// 3*256+0 = 768 (0x0300) and TLS 1.1 is 0x0302 = 770. These are not the bit flags of
        /// TlsVersion (1, 2, 4), so a cast between the two enums gives the wrong protocol.
        /// </summary>
        SSL30 = 768,
        TLS10 = 769,
        TLS11 = 770,
    }

    /// <summary>
    /// Specifies the SSL/TLS protocols.
    /// </summary>
    [Flags]
    public enum TlsVersion : int {
        /// <summary>
        /// No protocol selected.
        /// </summary>
        None = 0,
        /// <summary>
        /// SSL 3.0.
        /// </summary>
        SSL30 = 1,
        /// <summary>
        /// TLS 1.0.
        /// </summary>
        TLS10 = 2,
        /// <summary>
        /// TLS 1.1.
        /// </summary>
        TLS11 = 4,
        /// <summary>
        /// Any of the available protocol. Choose this option and let the protocol choose the highest version supported by both sides.
        /// </summary>
        Any = 65535,
    }

    public enum TransferType : int {
        Ascii = 0,
        Binary = 1,
    }

    internal enum SessionState : int {
        Idle = 0,
        Active = 1,
        Closed = 2,
    }
}

namespace Rebex.Security.Authentication {
    /// <summary>
    /// There is no zero member, so default(CredentialUse) is not a named value. 1 and 2 are the
    /// SSPI inbound and outbound credential flags.
    /// </summary>
    public enum CredentialUse : int {
        Inbound = 1,
        Outbound = 2,
    }

    /// <summary>
    /// Specifies the data representation used by the security package.
    /// </summary>
    public enum SspiDataRepresentation : int {
        /// <summary>
        /// Native data representation.
        /// </summary>
        Native = 16,
        /// <summary>
        /// Network data representation: big endian.
        /// </summary>
        Network = 0,
    }

	/// <summary>
	/// Defines the SSPI connection attributes.
	/// </summary>
	[Flags]
	public enum SspiRequirements : int
	{
		/// <summary>
		/// Allows the server to impersonate the client.
		/// </summary>
		Delegation         = 0x01,

		/// <summary>
		/// Allows MutualAuthentication.
		/// </summary>
		MutualAuthentication   = 0x02,

		/// <summary>
		/// Allows EncryptMessage and DecryptMessage.
		/// </summary>
		Confidentiality     = 0x10,

		/// <summary>
		/// Each requirement is its own bit, so Confidentiality | Integrity is 0x10 | 0x10000 =
		/// 0x10010. Zero has no name, so "no requirements" shows as a bare 0.
		/// </summary>
		Connection   = 0x800,

		/// <summary>
		/// Allows MakeSignature and VerifySignature.
		/// </summary>
		Integrity   = 0x10000,
	}

	/// <summary>
	/// Field order follows the four sizes SSPI reports for a security context: maximum token,
	/// maximum signature, block size, security trailer. Struct fields are laid out sequentially by
	/// default, so reordering changes which size lands where when filled from native memory.
	/// </summary>
	internal struct SspiContextSizes
	{
		public int MaxToken;
		public int MaxSignature;
		public int BlockSize;
		public int SecurityTrailer;
	}
}

namespace Rebex.Security.Certificates {
    public enum CertificateChainEngine : int {
        CurrentUser = 0,
        LocalMachine = 1,
    }

    [Flags]
    public enum CertificateFindType : long {
        SubjectKeyIdentifier = 0,
    }

    /// <summary>
    /// Numbering starts at 1, so default(CertificateFormat) is 0, which names no format.
    /// </summary>
    public enum CertificateFormat : int {
        Der = 1,
        Base64Der = 2,
        Pfx = 3,
    }

    /// <summary>
    /// Specifies the public key algorithm.
    /// </summary>
    public enum KeyAlgorithm : int {
        /// <summary>
        /// Unsupported is -1 and RSA is 0, so an unset field or default(KeyAlgorithm) reads as RSA,
        /// not as Unsupported.
        /// </summary>
        Unsupported = -1,
        RSA = 0,
        DSA = 1,
        GOST_R3410_2001 = 2,
    }

    /// <summary>
    /// Specifies the way the Certificate loads and saves its private key.
    /// </summary>
    [Flags]
    public enum KeySetOptions : int {
        /// <summary>
        /// The imported keys will be exportable.
        /// </summary>
        Exportable = 1,
        /// <summary>
        /// The user will be notified through a dialog on each use of a private key.
        /// </summary>
        UserProtected = 2,
        /// <summary>
        /// Specifies that private key will be stored in Local Computer store
        /// </summary>
        MachineKeySet = 32,
        /// <summary>
        /// Specifies that private key will be stored in CurrentUser store
        /// </summary>
        UserKeySet = 4096,
    }

    /// <summary>
    /// Values follow the X.509 key-usage bit string read byte by byte. DigitalSignature is its
    /// first bit, the top bit of the first byte (128), counting down to EncipherOnly at 1.
    /// DecipherOnly is the top bit of the second byte, which lands at 0x8000 = 32768 when that byte
    /// is the high byte of a 16-bit value.
    /// </summary>
    [Flags]
    public enum KeyUses : int {
        /// <summary>
        /// The key can perform signature operations for purposes other than NonRepudiation, CertSign, CrlSign and KeyAgreement.
        /// </summary>
        DigitalSignature = 128,
        NonRepudiation = 64,
        KeyEncipherment = 32,
        DataEncipherment = 16,
        /// <summary>
        /// The key can be used for key agreement.
        /// </summary>
        KeyAgreement = 8,
        /// <summary>
        /// The key can verify signatures on public key data objects.
        /// </summary>
        KeyCertSign = 4,
        /// <summary>
        /// The key can verify signatures on signed Certificate Revocation List (CRL) objects.
        /// </summary>
        CrlSign = 2,
        EncipherOnly = 1,
        DecipherOnly = 32768,
    }

    /// <summary>
    /// Unsupported is -1 and MD5 is 0, so default(SignatureHashAlgorithm) reads as MD5, not as
    /// Unsupported.
    /// </summary>
    public enum SignatureHashAlgorithm : int {
        Unsupported = -1,
        MD5 = 0,
        SHA1 = 1,
        MD5SHA1 = 2,
        GOST_R3411_94 = 3,
        SHA256 = 4,
        SHA384 = 5,
        SHA512 = 6,
    }
}

namespace Rebex.Security.Cryptography {
    /// <summary>
    /// No member has the value 2 and DiffieHellman is 3, so these values are not a dense index
    /// range.
    /// </summary>
    public enum AsymmetricKeyAlgorithmId : int {
        RSA = 0,
        DSA = 1,
        DiffieHellman = 3,
    }

    /// <summary>
    /// Describes one Diffie-Hellman entity. 
    /// </summary>
    [Serializable]
    public struct DiffieHellmanParameters {
        /// <summary>
        /// Get or set the DH prime modulus.
        /// </summary>
        public byte[] P;
        /// <summary>
        /// Get or set the DH generator value.
        /// </summary>
        public byte[] G;
        /// <summary>
        /// Get or set the DH private value.
        /// </summary>
        public byte[] X;
        /// <summary>
        /// Get or set the DH public value.
        /// </summary>
        public byte[] Y;
    }

    internal interface IHashState {
        int HashSize {
            get;
        }

        void CopyImmutableState(byte[] sourceBuffer, int sourceOffset,
                byte[] targetBuffer, int targetOffset);

        void CopyMutableState(byte[] sourceBuffer, int sourceOffset,
                byte[] targetBuffer, int targetOffset);
    }

    /// <summary>
    /// Numbering starts at 1, so default(HashingAlgorithmId) is 0, which names no algorithm.
    /// </summary>
    public enum HashingAlgorithmId : int {
        SHA1 = 1,
        SHA256 = 2,
        SHA384 = 3,
        SHA512 = 4,
        MD4 = 5,
        MD5 = 6,
    }

    public enum HashingAlgorithmKeyMode : int {
        None = 0,
        HMAC = 1,
    }

    internal enum KeyBlobKind : int {
        Public = 0,
        Private = 1,
    }

    /// <summary>
    /// AES is 0, so an unset field or default(SymmetricKeyAlgorithmId) reads as AES.
    /// </summary>
    public enum SymmetricKeyAlgorithmId : int {
        AES = 0,
        TripleDES = 1,
        Twofish = 2,
        DES = 3,
        ArcTwo = 4,
        ArcFour = 5,
        Blowfish = 6,
    }

    internal enum CipherDirection : int {
        Encrypt = 1,
        Decrypt = 2,
    }
}

namespace Rebex.Security.Cryptography.Pkcs {
    /// <summary>
    /// Positive values are ASN.1 universal tag numbers (Integer 2, Sequence 16, BmpString 30).
    /// Negative values mark kinds no universal tag uses, so they can never collide with a decoded
    /// tag. Utf8String is listed last, but only its value 12 matters. Sequence 16 with the
    /// constructed bit 0x20 encodes as 0x30.
    /// </summary>
    internal enum Asn1Type : int {
        AnyString = -4,
        AnyTime = -3,
        Unknown = -2,
        Tagged = -1,
        Boolean = 1,
        Integer = 2,
        BitString = 3,
        OctetString = 4,
        Null = 5,
        Oid = 6,
        Enumerated = 10,
        Sequence = 16,
        Set = 17,
        PrintableString = 19,
        T61String = 20,
        IA5String = 22,
        UtcTime = 23,
        GeneralizedTime = 24,
        GraphicString = 25,
        VisibleString = 26,
        GeneralString = 27,
        UniversalString = 28,
        BmpString = 30,
        Utf8String = 12,
    }

    /// <summary>
    /// Defines how much of the certificate chain should be included in the SignedData of a SignedCms instance.
    /// </summary>
    public enum CertificateIncludeOption : int {
        /// <summary>
        /// Keep the certificates that are already present.
        /// </summary>
        LeaveExisting = -1,
        /// <summary>
        /// Do not include any of the certificates in the SignedData.
        /// </summary>
        None = 0,
        /// <summary>
        /// Include all certificates in the SignedData except for the root certificate in the certificate chain.
        /// </summary>
        ExcludeRoot = 1,
        /// <summary>
        /// Include only the end certificate in the SignedData.
        /// </summary>
        EndCertificateOnly = 2,
        /// <summary>
        /// Include all certificates in the SignedData.
        /// </summary>
        WholeChain = 3,
    }

    public interface ICertificateFinder {
        /// <summary>
        /// Builds partial chain to an end certificate specified by a subject id.
        /// </summary>
        /// <param name="subjectIdentifier">Identifier of the looked up certificate.</param>
        /// <param name="additionalStore">Optionally the search can query another certificate store too.</param>
        /// <returns>CertificateChain to the first data found.</returns>
        Rebex.Security.Certificates.CertificateChain Find(SubjectIdentifier subjectIdentifier, Rebex.Security.Certificates.CertificateStore additionalStore);
    }

    internal enum Pkcs7ContentKind : int {
        Data = 1,
        SignedData = 2,
        EncryptedData = 6,
    }

    /// <summary>
    /// Specifies the format of a storage on which private keys are found.
    /// </summary>
    public enum PrivateKeyFormat : int {
        /// <summary>
        /// Base64 representation of the key in the format of standard PKCS #8 PrivateKeyInfo (https://tools.ietf.org/html/rfc5208 ).
        /// </summary>
        Base64Pkcs8 = 0,
        /// <summary>
        /// Private key format as used by the PuTTY SSH client.
        /// </summary>
        Putty = 1,
        /// <summary>
        /// OpenSSH PEM format as produced by ssh-keygen.
        /// </summary>
        OpenSsh = 2,
        /// <summary>
        /// Binary BER representation of the PrivateKeyInfo (https://tools.ietf.org/html/rfc5208 ) PKCS #8 structure.
        /// </summary>
        RawPkcs8 = 3,
    }

    internal interface IAsn1Element {
        void Initialize(Asn1Type type, bool isConstructed, int tagNumber);
        IAsn1Element CreateElement(Asn1Type type, bool isConstructed, int tagNumber);

        void Load(byte[] buffer, int offset, int remaining);

        void Complete();
        void Write(DC writer);
    }

    /// <summary>
    /// Long-based flags, one bit per option. For example, DisableSignedAttributes |
    /// SkipCertificateUsageCheck = 1 + 8 = 9.
    /// </summary>
    [Flags]
    public enum SignatureOptions : long {
        /// <summary>
        /// Do not include signingTime and messageDigest in SignedData.
        /// </summary>
        DisableSignedAttributes = 1,
        /// <summary>
        /// Do not include Microsoft-specific extensions in SignedData.
        /// </summary>
        DisableMicrosoftExtensions = 2,
        /// <summary>
        /// Do not include SMIMECapabilities in SignedData.
        /// </summary>
        DisableSMimeCapabilities = 4,
        /// <summary>
        /// Do not check KeyUsage certificate extension.
        /// </summary>
        SkipCertificateUsageCheck = 8,
    }

	/// <summary>
	/// Represents a validation result.
	/// </summary>
	[Flags]
	public enum SignatureValidationStatus : long
	{
		/// <summary>
		/// Certificate for the signature's <i>subject identifier</i> was not valid.
		/// See the SignatureResult.ChainStatus to determine the problem in the end certificate's chain.
		/// </summary>
		CertificateNotValid = 1,

		/// <summary>
		/// Certificate for the signature's <i>subject identifier</i> was not found.
		/// </summary>
		CertificateNotAvailable = 2,

		/// <summary>
		/// Digest algorithm is either not supported by the framework or not trusted by the application.
		/// </summary>
		UnsupportedDigestAlgorithm = 4,

		/// <summary>
		/// Encryption algorithm is either not supported by the framework or not trusted by the application.
		/// </summary>
		UnsupportedSignatureAlgorithm = 8,

		/// <summary>
		/// Hash in the signature does not match the value computed over the content.
		/// </summary>
		InvalidSignature = 16,

		/// <summary>
		/// Key usage does not include digital signature.
		/// </summary>
		InvalidKeyUsage = 32,
		/// <summary>
		/// The content type does not match the expected one.
		/// </summary>
		ContentTypeMismatch = 64,
	}

    /// <summary>
    /// Values are 1, 2 and 4 but there is no [Flags], so 3 and other sums have no name. Unknown (0)
    /// is the default.
    /// </summary>
    public enum SubjectIdentifierType : int {
        Unknown = 0,
        IssuerAndSerialNumber = 1,
        SubjectKeyIdentifier = 2,
        PublicKey = 4,
    }
}

namespace Rebex.TerminalEmulation {
    public delegate void ActionRequestEventHandler(object sender, ActionRequestEventArgs e);

    public enum AutoWrapMode : int {
        Off = 0,
        On = 1,
        Dos = 2,
    }

    internal interface IScreenBuffer {
        int CursorColumn {
            get;
            set;
        }
        int CursorLine {
            get;
            set;
        }
        ConsoleUnderline Underline {
            get;
            set;
        }
        TextIntensity Intensity {
            get;
            set;
        }
        BlinkMode Blink {
            get;
            set;
        }
        bool InverseColors {
            get;
            set;
        }
        bool Hidden {
            get;
            set;
        }
        int Columns {
            get;
        }
        int Rows {
            get;
        }
        int ScrollTop {
            get;
        }
        int ScrollBottom {
            get;
        }
        int LeftMargin {
            get;
        }
        int RightMargin {
            get;
        }
        int HistoryLength {
            get;
        }
        void MoveCursor(int column, int line);
        void SetOrigin(int column, int line);
        void SetLabel(string label);
        void Erase(int column, int line, int width, int height);
        void MoveArea(int column, int line, int width, int height, int deltaC, int deltaL);
        void SetBlinking(bool blink);
        void SetTextMode(ScreenTextMode textMode, bool reset);
        void SetColorMode(ScreenColorMode colorMode);
        void Reset();
        void RequestAction(RequestedAction action);
        void RequestAction(ActionRequestEventArgs e);
        void InsertLines(int line, int count);
        void ClearLine(int line);
        void SetLineSize(LineSize mode);
    }

    public enum BackspaceSequence : int {
        Backspace = 0,
        Del = 1,
    }

    /// <summary>
    /// LightColor = 1 and Bold = 8 are the same bits as in SelectGraphicRendition1, so those two
    /// values mean the same in both enums. The other flags here have no counterpart there.
    /// </summary>
    [Flags]
    public enum BlinkingText : int {
        LightColor = 1,
        Italic = 2,
        /// <summary>
        /// Underlined text.
        /// </summary>
        Underline = 4,
        /// <summary>
        /// Bold text.
        /// </summary>
        Bold = 8,
        InverseColor = 16,
        LightBackColor = 32,
    }

    public enum BreakSequence : int {
        Default = 0,
        TelnetBreakCommand = 1,
        TelnetBreakCode = 2,
        SshBreakCommand = 3,
        ControlC = 4,
        ControlX = 5,
        ControlZ = 6,
    }

    public enum ClipboardSelectionCopyMode : int {
        CopyAutomatically = 0,
        DoNotCopy = 1,
    }

    public enum ColorScheme : int {
        Color = 0,
        Monochrome = 1,
        Custom = 2,
    }

    public enum ConsoleUnderline : int {
        None = 0,
        Single = 1,
        Double = 2,
    }

    public enum CursorKeyMode : int {
        Normal = 0,
        Application = 1,
    }

    public enum DataProcessingMode : int {
        None = 0,
        Automatic = 1,
    }

    public delegate void DataReceivedEventHandler(object sender, DataReceivedEventArgs e);

    public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);

    public enum FunctionKeysMode : int {
        CommonExtended = 0,
        Common = 1,
        Linux = 2,
        XtermR6 = 3,
        VT400 = 4,
        VT100Plus = 5,
        Sco = 6,
        /// <summary>
        /// Enumeration constant for the common alternative mode.
        /// </summary>
        CommonAlternative = 7,
        VT52 = 8,
        /// <summary>
        /// Enumeration constant for <b>Linux</b> alternative mode.
        /// </summary>
        LinuxAlternative = 9,
        /// <summary>
        /// Enumeration constant for <b>SCO</b> alternative mode.
        /// </summary>
        ScoAlternative = 10,
        /// <summary>
        /// Enumeration constant for <b>Wyse 60</b> mode.
        /// </summary>
        Wyse60 = 11,
        /// <summary>
        /// Enumeration constant for <b>HP-UX</b> mode.
        /// </summary>
        HpUx = 12,
        /// <summary>
        /// Enumeration constant for <b>PICK</b> mode.
        /// </summary>
        Pick = 13,
    }

    public enum HomeEndKeysMode : int {
        Standard = 0,
        Rxvt = 1,
    }

    public interface IShellChannelFactory {
        ShellChannel CreateShellChannel(TerminalOptions options, int columns, int rows);
    }

    /// <summary>
    /// Provides a common interface implemented by both SshTerminal and TelnetTerminal.
    /// </summary>
    public interface ITerminal : System.IDisposable {
        event RemoteResizeEventHandler RemoteResize;
        event ActionRequestEventHandler ActionRequested;

        /// <summary>
        /// Specifies whether the <see cref="ITerminal"/> instance is disposed or finished.
        /// </summary>
        bool IsDisposed {
            get;
        }

        /// <summary>
        /// Gets size of the terminal cell in pixels.
        /// </summary>
        System.Drawing.Size CellSize {
            get;
        }

        TerminalScreen Screen {
            get;
        }

        TerminalFont TerminalFont {
            get;
            set;
        }

        TerminalPalette Palette {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the terminal options. Setting this property affects the terminal behavior.
        /// </summary>
        TerminalOptions Options {
            get;
            set;
        }

        System.IO.TextWriter Recorder {
            get;
            set;
        }
        /// <summary>
        /// Sets the size of the terminal screen (in character cells).
        /// </summary>
        void SetScreenSize(int columns, int rows);
        void Bind(IShellChannelFactory factory);
        void Unbind();
        void SendToServer(System.ConsoleKeyInfo key);
        void SendToServer(FunctionKey key, System.ConsoleModifiers modifiers);
        void SendToServer(FunctionKey key);
        void SendToServer(string text);

        /// <summary>
        /// Save terminal data to the disk.
        /// </summary>
        /// <param name="path">Full name of the new file.</param>
        /// <param name="format">Desired file format.</param>
        [SecuritySafeCritical()]
        void Save(string path, TerminalCaptureFormat format);

        /// <summary>
        /// Save terminal data to an existing System.IO.Stream stream.
        /// </summary>
        /// <param name="output">Target data stream.</param>
        /// <param name="format">Desired file format.</param>
        [SecuritySafeCritical()]
        void Save(System.IO.Stream output, TerminalCaptureFormat format);

        /// <summary>
        /// Save terminal data to the disk.
        /// </summary>
        /// <param name="path">Full name of the new file.</param>
        /// <param name="format">Desired file format.</param>
        /// <param name="options">Option flags of the data extraction.</param>
        [SecuritySafeCritical()]
        void Save(string path, TerminalCaptureFormat format, TerminalCaptureOptions options);

        /// <summary>
        /// Save terminal data to an existing System.IO.Stream stream.
        /// </summary>
        /// <param name="output">Target data stream.</param>
        /// <param name="format">Desired file format.</param>
        /// <param name="options">Option flags of the data extraction.</param>
        [SecuritySafeCritical()]
        void Save(System.IO.Stream output, TerminalCaptureFormat format, TerminalCaptureOptions options);
    }

    /// <summary>
    /// Attributes combine, for example Bold | Italic = 1 + 32 = 33. There is no zero member, so
    /// plain text is a bare 0.
    /// </summary>
    [Flags]
    internal enum CharacterAttributes : int {
        Bold = 1,
        Underline = 2,
        Blink = 4,
        Inverse = 8,
        Hidden = 16,
        Italic = 32,
    }

    internal enum CharsetSlot : int {
        G0 = 0,
        G1 = 1,
        G2 = 2,
    }

    /// <summary>
    /// One bit per state, but there is no [Flags] and no zero member. default(ParserState) is 0,
    /// which names no state.
    /// </summary>
    internal enum ParserState : int {
        Ground = 1,
        Escape = 2,
        Csi = 4,
        Osc = 8,
    }

    /// <summary>
    /// All is 7 = Press | Release | Motion. A new tracking bit must also be added to All, or All
    /// stops covering every mode.
    /// </summary>
    [Flags]
    internal enum MouseTracking : int {
        None = 0,
        Press = 1,
        Release = 2,
        Motion = 4,
        All = 7,
    }

    internal enum KeypadMode : int {
        Numeric = 0,
        Application = 1,
    }

    public enum NewLineSequence : int {
        CR = 0,
        CRLF = 1,
    }

    internal interface ITerminalParser {
        TerminalOptions Options {
            set;
            get;
        }

        ParserState State {
            get;
        }

        bool IsComplete {
            get;
        }

        string Output {
            get;
        }

        void Process(char c);
        void Reset();
    }

    internal enum TextIntensity : int {
        Normal = 0,
        Bold = 1,
        Faint = 2,
    }

    internal enum BlinkMode : int {
        None = 0,
        Slow = 1,
        Rapid = 2,
    }

    public enum PollResult : int {
        NoData = 0,
        DataAvailable = 1,
        Closed = 2,
    }

    internal enum ScreenColorMode : int {
        Monochrome = 0,
        Colors8 = 1,
        Colors16 = 2,
        Colors256 = 3,
    }

    internal enum ScreenTextMode : int {
        Normal = 0,
        Alternate = 1,
    }

    public delegate void RemoteResizeEventHandler(object sender, RemoteResizeEventArgs e);

    public enum RequestedAction : int {
        DisconnectRequest = 0,
        RingBell = 1,
        ResizeScreen = 2,
        ExecuteCommand = 3,
        IconName = 4,
        WindowTitle = 5,
    }

    internal interface IKeyTranslator {
        TerminalOptions Options {
            get;
            set;
        }
        string Translate(System.ConsoleKeyInfo keyInfo);
        string Translate(string str);
    }

    internal enum SelectionState : int {
        None = 0,
        Selecting = 1,
        Selected = 2,
    }

    public enum SchemeColorName : int {
        Background = 0,
        Foreground = 1,
        Bold = 2,
        Faint = 3,
        Italic = 4,
        SingleUnderline = 5,
        DoubleUnderline = 6,
    }

    [Flags]
    public enum SelectGraphicRendition1 : int {
        LightColor = 1,
        Bold = 8,
    }

    /// <summary>
    /// Options combine, for example Shell | Terminal = 3. There is no zero member, so an empty set
    /// has no name.
    /// </summary>
    [Flags]
    public enum ShellChannelOptions : int {
        Shell = 1,
        Terminal = 2,
        RemoteExecute = 4,
        AwaitingPrompt = 8,
    }

    public enum ShellChannelState : int {
        NotConnected = 0,
        Connected = 1,
    }

    public enum ShellMode : int {
        Prompt = 0,
        WellKnownShell = 1,
    }

    /// <summary>
    /// Numbering starts at 1, so default(LineSize) is 0, which is no named size.
    /// </summary>
    internal enum LineSize : int {
        SingleWidth = 1,
        DoubleWidth = 2,
        DoubleHeightTop = 3,
        DoubleHeightBottom = 4,
    }

    public enum TerminaProcessingMode : int {
        None = 0,
        Automatic = 1,
    }

    /// <summary>
    /// Text formats take 0 to 2 and image formats 20 (Bmp) to 24 (Tiff). The values are not
    /// contiguous, so they can't serve as an array index. Keeping the two blocks apart lets a range
    /// check tell text from image.
    /// </summary>
    public enum TerminalCaptureFormat : int {
        Text = 0,
        Ansi = 1,
        Html = 2,
        Bmp = 20,
        Jpeg = 21,
        Png = 22,
        Gif = 23,
        Tiff = 24,
    }

    /// <summary>
    /// None is the empty set. Options combine, for example SaveTerminalResolution | SaveHistory =
    /// 6.
    /// </summary>
    [Flags]
    public enum TerminalCaptureOptions : int {
        None = 0,
        DoNotHideCursor = 1,
        SaveTerminalResolution = 2,
        SaveHistory = 4,
    }

    public enum TerminalExceptionStatus : int {
        /// <summary>
        /// The exception was thrown for some other reason.
        /// </summary>
        UnclassifiableError = 0,
        OperationFailure = 1,
        ReceivingError = 2,
        ProcessingError = 3,
        /// <summary>
        /// A timeout error occurred.
        /// </summary>
        Timeout = 4,
    }

    /// <summary>
    /// Regular is the absence of both bits. Bold | Italic = 3.
    /// </summary>
    [Flags]
    public enum TerminalFontStyles : int {
        Regular = 0,
        Bold = 1,
        Italic = 2,
    }

    public enum TerminalState : int {
        DataReceived = 0,
        NoDataAvailable = 1,
        Disconnected = 2,
    }

    public enum TerminalType : int {
        Ansi = 0,
        Wyse60 = 1,
        Pick = 2,
        VT52 = 3,
    }

    public enum TextSelectionMode : int {
        Standard = 0,
        Block = 1,
    }
}

namespace Rebex.Threading {
    /// <summary>
    /// EventArgsHandler and EventArgsCallback, like ValueHandler and ValueCallback, have identical
    /// signatures but are distinct delegate types. A method group converts to either, but an
    /// instance of one does not implicitly convert to the other.
    /// </summary>
    internal delegate void EventArgsHandler<TArgs>(TArgs arg) where TArgs : EventArgs;
    internal delegate void ValueHandler<TArg>(TArg arg);
    internal delegate void EventArgsCallback<TArgs>(TArgs arg) where TArgs : EventArgs;
    internal delegate void ValueCallback<TArg>(TArg arg);
}

namespace TesterCore_SNMP_51 {
    /// <summary>
    /// Numbers match AuthenticationDigests (0, 1, 2), so a cast between the two enums keeps the
    /// meaning. Add or renumber members in both together.
    /// </summary>
    public enum AuthenticationType : int {
        none = 0,
        MD5 = 1,
        SHA1 = 2,
    }

    /// <summary>
    /// Numbers match PrivacyProtocols one for one (0 to 5), so a cast between the two keeps the
    /// cipher. A change to one enum must be made to the other.
    /// </summary>
    public enum PrivacyType : int {
        none = 0,
        DES = 1,
        AES128 = 2,
        AES192 = 3,
        AES256 = 4,
        TripleDES = 5,
    }
}
