/*
 * Maps the content info, encrypted content info, attribute sequence, certificate set and
 * password-based encryption parameter structures onto SB objects for a shared ASN.1 reader and
 * writer, and looks up certificate chains by subject identifier. While reading, each type checks
 * its own tag through BC.T in KH, hands out a child object per field tag in LH, and checks
 * required fields in NH; for writing, OH passes its fields in order to the DC writer.
 * CertificateFinder searches caller-given chains, then an optional additional store, then system
 * stores, in that order.
 */
using System;
using System.Security.Cryptography;
using Rebex.Security.Cryptography;
using Rebex.Security.Certificates;
namespace Rebex.Security.Cryptography.Pkcs {
    /// <summary>
    /// Holds a content type and optional content bytes; content stays null when the content is
    /// detached or when none was read.
    /// </summary>
    internal class KE:SB {
        public KE() {
        }
        /// <summary>
        /// A null contentInfo leaves a fixed default content type and no content; otherwise the
        /// type is taken from contentInfo and the bytes are stored only when not detached.
        /// </summary>
        public KE(ContentInfo contentInfo,bool detached) {
            if(contentInfo==null) {
                contentType=new GF("1.2.840.113549.1.7.1");
                return;
            }
            contentType=new GF(contentInfo.ContentType);
            if(!detached) {
                this.content=new KC(contentInfo.Content,false);
            }
        }
        private GF contentType;
        private KC content;
        public GF NE {
            get {
                return contentType;
            }
        }
        /// <summary>
        /// Both getter and setter treat null as no content, so setting null makes OH write the
        /// content type alone.
        /// </summary>
        public byte[] DK {
            get {
                if(this.content==null) {
                    return null;
                }
                return this.content.I;
            }
            set {
                if(value==null) {
                    this.content=null;
                    return;
                }
                this.content=new KC (value,false);
            }
        }
        /// <summary>
        /// The clone shares the same contentType object with this instance, while content gets a
        /// new KC built from the current bytes with true as its second argument.
        /// </summary>
        public KE EI() {
            KE clone=new KE();
            clone.contentType=contentType;
            if(this.content!=null) {
                clone.content=new KC(this.content.I,true);
            }
            return clone;
        }
        void SB.KH(Asn1Type type,bool isConstructed,int tag) {
            BC.T(Asn1Type.Sequence,type,isConstructed);
        }
        /// <summary>
        /// Each call for tag 0 or 65536 replaces the matching field with a new empty object, so the
        /// reader fills the fields of this instance; any other tag gets null.
        /// </summary>
        SB SB.LH(Asn1Type type,bool isConstructed,int tag) {
            switch(tag) {
                case 0:
                contentType=new GF();
                return contentType;
                case 65536:
                this.content=new KC();
                return new VB(this.content,0);
                default:
                return null;
            }
        }
        void SB.MH(byte[] buffer,int offset,int count) {
        }
        /// <summary>
        /// Only the content type is required; content may be missing after decoding.
        /// </summary>
        void SB.NH() {
            if(contentType==null) {
                throw new CryptographicException("Content info does not contain a type.");
            }
        }
        /// <summary>
        /// Writes the type alone when content is null, else the type followed by the content
        /// wrapped in VB with 0.
        /// </summary>
        void SB.OH(DC writer) {
            if(this.content==null) {
                writer.L(new SB[] {
                    contentType
                });
                return;
            }
            writer.L(new SB[] {
                contentType,new VB(this.content,0)
            });
        }
    }
    /// <summary>
    /// Exists only to be written: every member except OH throws NotSupportedException, so it must
    /// never be handed to a reader. ME.OH uses it to emit the stored content.
    /// </summary>
    internal class LE:SB {
        public LE(KC content) {
            this.content=content;
        }
        readonly KC content;
        void SB.KH(Asn1Type type,bool isConstructed,int tag) {
            throw new NotSupportedException();
        }
        SB SB.LH(Asn1Type type,bool isConstructed,int tag) {
            throw new NotSupportedException();
        }
        void SB.MH(byte[] buffer,int offset,int count) {
            throw new NotSupportedException();
        }
        void SB.NH() {
            throw new NotSupportedException();
        }
        void SB.OH(DC writer) {
            writer.L(new SB[] {
                this.content
            });
        }
    }
    /// <summary>
    /// Holds content type, encryption algorithm and optional encrypted bytes; NH rejects a decode
    /// that lacks the type or the algorithm.
    /// </summary>
    internal class ME:SB {
        public ME() {
        }
        public ME(ContentInfo contentInfo,AlgorithmIdentifier algorithm) {
            contentType=new GF(contentInfo.ContentType);
            content=new KC(contentInfo.Content,false);
            this.algorithm=algorithm;
        }
        /// <summary>
        /// Builds a new KC from content.I, so content must be non-null here, unlike in DK and OH,
        /// which check for null.
        /// </summary>
        public ME EI() {
            return new ME {
                contentType=contentType,
                algorithm=algorithm,
                content=new KC(content.I,true)
            };
        }
        private GF contentType;
        private AlgorithmIdentifier algorithm;
        private KC content;
        public GF NE {
            get {
                return contentType;
            }
        }
        public AlgorithmIdentifier ML {
            get {
                return algorithm;
            }
        }
        public byte[] DK {
            get {
                if(content==null) {
                    return null;
                }
                return content.I;
            }
            // Unlike KE.DK, a null value is not turned into missing content; it is passed straight
            // to KC, so content is never null after this setter runs.
            set {
                content=new KC(value,false);
            }
        }
        void SB.KH(Asn1Type type,bool isConstructed,int tag) {
            BC.T(Asn1Type.Sequence,type,isConstructed);
        }
        /// <summary>
        /// Tags 0 and 1 create new type and algorithm objects; tag 65536 creates a new KC read
        /// through UB with 0 and OctetString. Other tags give null.
        /// </summary>
        SB SB.LH(Asn1Type type,bool isConstructed,int tag) {
            switch(tag) {
                case 0:
                contentType=new GF();
                return contentType;
                case 1:
                algorithm=new AlgorithmIdentifier();
                return algorithm;
                case 65536:
                content=new KC();
                return new UB(content,0,Asn1Type.OctetString);
                default:
                return null;
            }
        }
        void SB.MH(byte[] buffer,int offset,int count) {
        }
        void SB.NH() {
            if(contentType==null) {
                throw new CryptographicException("Content info does not contain a type.");
            }
            if(algorithm==null) {
                throw new CryptographicException ("Content info does not contain an encryption algorithm.");
            }
        }
        /// <summary>
        /// The order type, algorithm, content is fixed; when content is null only the first two
        /// items are written.
        /// </summary>
        void SB.OH(DC writer) {
            if(content==null) {
                writer.L(new SB[] {
                    contentType,algorithm
                });
                return;
            }
            // On writing, content goes through LE inside a UB marked Sequence, while LH reads it
            // through a UB marked OctetString.
            writer.L(new SB[] {
                contentType,algorithm,new UB(new LE(content),0,Asn1Type.Sequence)
            });
        }
        /// <summary>
        /// Needs a non-null algorithm, which NH guarantees after decoding and the value constructor
        /// receives from its caller.
        /// </summary>
        internal SymmetricKeyAlgorithm NL() {
            return algorithm.QK();
        }
    }
    /// <summary>
    /// Keeps a DistinguishedName next to the bytes held by the XB base class so both views stay in
    /// step.
    /// </summary>
    internal class NE:XB {
        public NE() {
        }
        /// <summary>
        /// The base gets the name's ToArray() result while the same name object is kept for I.
        /// </summary>
        public NE(DistinguishedName name):base(name.ToArray()) {
            this.name=name;
        }
        DistinguishedName name;
        public DistinguishedName I {
            get {
                return name;
            }
        }
        public override void NH() {
            base.NH();
            name=new DistinguishedName(base.I);
        }
    }
    /// <summary>
    /// Sequence of PE items; during reading, every child, whatever its tag, becomes a new PE added
    /// through XJ before the reader fills it.
    /// </summary>
    internal class OE:CryptographicCollection,SB {
        internal OE():base(Asn1Type.Sequence) {
        }
        SB SB.LH(Asn1Type type,bool isConstructed,int tag) {
            SB item=new PE();
            XJ(item);
            return item;
        }
        /// <summary>
        /// The cast succeeds because LH only adds PE items.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("UJ")]
        public PE this[int index] {
            get {
                return (PE)base[index];
            }
        }
    }
    /// <summary>
    /// Set of QE items, filled in the same way as OE: each child read becomes a new QE added
    /// through XJ.
    /// </summary>
    internal class PE:CryptographicCollection,SB {
        internal PE():base(Asn1Type.Set) {
        }
        SB SB.LH(Asn1Type type,bool isConstructed,int tag) {
            SB item=new QE();
            XJ(item);
            return item;
        }
        [System.Runtime.CompilerServices.IndexerName("UJ")]
        public QE this[int index] {
            get {
                return (QE)base[index];
            }
        }
    }
    /// <summary>
    /// Pairs an object identifier with a value; both fields are created in the constructors and
    /// never replaced.
    /// </summary>
    internal class QE:SB {
        public QE() {
            typeId=new GF();
            value=new XB();
        }
        /// <summary>
        /// The value holds DC.U(data) for the given SB.
        /// </summary>
        public QE(ObjectIdentifier type,SB data) {
            typeId=new GF(type);
            value=new XB(DC.U(data));
        }
        readonly GF typeId;
        readonly XB value;
        public ObjectIdentifier HI {
            get {
                return typeId.VM;
            }
        }
        public byte[] I {
            get {
                return value.I;
            }
        }
        void SB.KH(Asn1Type type,bool isConstructed,int tag) {
            BC.T(Asn1Type.Sequence,type,isConstructed);
        }
        /// <summary>
        /// Unlike KE and ME, returns the existing field objects, so the reader fills the objects
        /// made in the constructor.
        /// </summary>
        SB SB.LH(Asn1Type type,bool isConstructed,int tag) {
            switch(tag) {
                case 0:
                return this.typeId;
                case 1:
                return value;
                default:
                return null;
            }
        }
        void SB.MH(byte[] buffer,int offset,int count) {
        }
        void SB.NH() {
        }
        void SB.OH(DC writer) {
            writer.L(new SB[] {
                typeId,value
            });
        }
    }
    /// <summary>
    /// Holds certificates and revocation lists; both collections start empty and are never set to
    /// null in this class.
    /// </summary>
    internal class RE:SB {
        CertificateCollection certificates=new CertificateCollection();
        CertificateRevocationListCollection crls=new CertificateRevocationListCollection();
        public RE() {
        }
        public CertificateCollection RL {
            get {
                return this.certificates;
            }
        }
        public CertificateRevocationListCollection SL {
            get {
                return this.crls;
            }
        }
        /// <summary>
        /// True only when both collections hold no items.
        /// </summary>
        public bool TL {
            get {
                if(this.certificates.Count>0) {
                    return false;
                }
                if(this.crls!=null) {
                    return this.crls.Count==0;
                }
                return true;
            }
        }
        void SB.KH(Asn1Type type,bool isConstructed,int tag) {
            BC.T(Asn1Type.Sequence,type,isConstructed);
        }
        /// <summary>
        /// Tags 65536 and 65537 return UB wrappers over the existing collections with 0 and 1 and
        /// Set, so decoded items go straight into RL and SL.
        /// </summary>
        SB SB.LH(Asn1Type type,bool isConstructed,int tag) {
            switch(tag) {
                case 65536:
                return new UB(this.certificates,0,Asn1Type.Set);
                case 65537:
                return new UB(this.crls,1,Asn1Type.Set);
                default:
                return null;
            }
        }
        void SB.MH(byte[] buffer,int offset,int count) {
        }
        void SB.NH() {
        }
        /// <summary>
        /// An empty collection is left out entirely; with both empty, M gets Sequence and an empty
        /// list.
        /// </summary>
        void SB.OH(DC writer) {
            System.Collections.ArrayList items=new System.Collections.ArrayList();
            if(this.certificates!=null) {
                if(this.certificates.Count>0) {
                    items.Add(new UB(this.certificates,0,Asn1Type.Set));
                }
            }
            if(this.crls!=null) {
                if(this.crls.Count>0) {
                    items.Add(new UB(this.crls,1,Asn1Type.Set));
                }
            }
            writer.M(Asn1Type.Sequence,items);
        }
    }
    /// <summary>
    /// The private constructor means no instance of CertificateFinder exists outside this class;
    /// only the static members are used.
    /// </summary>
    public abstract class CertificateFinder {
        CertificateFinder() {
        }
        /// <summary>
        /// Searches the additional store and then the system stores.
        /// </summary>
        public static readonly ICertificateFinder Default=new TE(false);
        /// <summary>
        /// Searches the additional store only and returns null when nothing matches there.
        /// </summary>
        internal static readonly ICertificateFinder A=new TE(true);
        /// <summary>
        /// The chains are searched first, and Default is used when none of them matches.
        /// </summary>
        public static ICertificateFinder CreateFinder(params CertificateChain[] certificates) {
            return new SE(certificates);
        }
        sealed class SE:ICertificateFinder {
            public SE(CertificateChain[] chains) {
                this.chains=chains;
            }
            readonly CertificateChain[] chains;
            /// <summary>
            /// Returns the whole chain when any certificate in it matches, not just the first
            /// certificate of the chain.
            /// </summary>
            public CertificateChain Find(SubjectIdentifier subjectIdentifier,CertificateStore additional) {
                if(this.chains!=null) {
                    for(int i=0;i<this.chains.Length;i++) {
                        for(int c=0;c<this.chains[i].Count;c++) {
                            // A subject identifier of any other type matches nothing in these
                            // loops and goes to the Default search.
                            switch(subjectIdentifier.Type) {
                                case SubjectIdentifierType.IssuerAndSerialNumber:
                                // Issuers are compared by their ToString() text; the serial
                                // numbers are then checked with GC.OI.
                                if(subjectIdentifier.Issuer.ToString()==this.chains[i][c].GetIssuer().ToString()) {
                                    if(GC.OI(subjectIdentifier.SerialNumber,this.chains[i][c].GetSerialNumber())) {
                                        return this.chains[i];
                                    }
                                }
                                break;
                                case SubjectIdentifierType.SubjectKeyIdentifier:
                                byte[] keyId=this.chains[i][c].GetSubjectKeyIdentifier();
                                byte[] wanted=subjectIdentifier.SubjectKeyIdentifier;
                                if(GC.OI(wanted,keyId)) {
                                    return this.chains[i];
                                }
                                // When the certificate carries no key identifier, two SHA-1 values
                                // are tried: one over GetPublicKey(), then one over the
                                // PublicKeyInfo encoding built from its RSA parameters.
                                if(keyId==null) {
                                    HashingAlgorithm sha1=new HashingAlgorithm(HashingAlgorithmId.SHA1);
                                    keyId=sha1.ComputeHash(this.chains[i][c].GetPublicKey());
                                    if(GC.OI(wanted,keyId)) {
                                        return this.chains[i];
                                    }
                                    System.Security.Cryptography.RSAParameters rsaParameters=this.chains[i][c].GetRSAParameters(false,true);
                                    PublicKeyInfo keyInfo=new PublicKeyInfo(rsaParameters);
                                    keyId=sha1.ComputeHash(keyInfo.Encode());
                                    if(GC.OI(wanted,keyId)) {
                                        return this.chains[i];
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
                // Reached when chains is null or nothing matched; additional is passed along, so
                // that store is still searched.
                return CertificateFinder.Default.Find(subjectIdentifier,additional);
            }
        }
        sealed class TE:ICertificateFinder {
            public TE(bool additionalOnly) {
                this.additionalOnly=additionalOnly;
            }
            readonly bool additionalOnly;
            /// <summary>
            /// A match in additional wins before any system store is opened.
            /// </summary>
            public CertificateChain Find(SubjectIdentifier subjectIdentifier,CertificateStore additional) {
                CertificateChain chain;
                if(additional!=null) {
                    chain=FindInStore(additional,subjectIdentifier,additional);
                    if(chain!=null) {
                        return chain;
                    }
                }
                if(this.additionalOnly) {
                    return null;
                }
                // Stores are tried in this order, and ones that don't exist are skipped; each
                // opened store is disposed before the next is tried.
                CertificateStoreName[] storeNames=new CertificateStoreName[] {
                    CertificateStoreName.My,CertificateStoreName.TrustedPeople,CertificateStoreName.AddressBook
                };
                for(int c=0;c<storeNames.Length;c++) {
                    if(CertificateStore.Exists(storeNames[c])) {
                        CertificateStore store=new CertificateStore(storeNames[c]);
                        CertificateChain found=FindInStore(store,subjectIdentifier,additional);
                        store.Dispose();
                        if(found!=null) {
                            return found;
                        }
                    }
                }
                return null;
            }
            /// <summary>
            /// IssuerAndSerialNumber searches by issuer and serial number; every other type
            /// searches by subject key identifier.
            /// </summary>
            static CertificateChain FindInStore(CertificateStore store,SubjectIdentifier subject,CertificateStore additional) {
                DistinguishedName issuer=subject.Issuer;
                byte[] serialNumber=subject.SerialNumber;
                byte[] keyId=subject.SubjectKeyIdentifier;
                Rebex.Security.Certificates.Certificate[] certificates;
                if(subject.Type==SubjectIdentifierType.IssuerAndSerialNumber) {
                    certificates=store.FindCertificates(issuer,serialNumber,CertificateFindOptions.None);
                } else {
                    certificates=store.FindCertificates(CertificateFindType.SubjectKeyIdentifier,keyId,CertificateFindOptions.None);
                }
                if(certificates.Length==0) {
                    return null;
                }
                // Only the first match is used; it goes with the additional store to
                // CertificateChain.B, whose result is returned.
                Rebex.Security.Certificates.CertificateChain chain=CertificateChain.B(certificates[0],additional);
                return chain;
            }
        }
    }
    /// <summary>
    /// Holds the key derivation and encryption algorithm pair that its error messages call
    /// PBES2Parameters; both are required after decoding.
    /// </summary>
    internal class UE:SB {
        public UE() {
        }
        public UE(AlgorithmIdentifier keyDerivation, AlgorithmIdentifier encryption) {
            this.keyDerivationAlgorithm=keyDerivation;
            this.encryptionAlgorithm=encryption;
        }
        AlgorithmIdentifier keyDerivationAlgorithm;
        AlgorithmIdentifier encryptionAlgorithm;
        public AlgorithmIdentifier UL {
            get {
                return this.keyDerivationAlgorithm;
            }
        }
        public AlgorithmIdentifier VL {
            get {
                return this.encryptionAlgorithm;
            }
        }
        void SB.KH(Asn1Type type, bool isConstructed, int tag) {
            BC.T(Asn1Type.Sequence,type,isConstructed);
        }
        /// <summary>
        /// Tag 0 is the key derivation algorithm and tag 1 the encryption algorithm; each is
        /// replaced with a new object for the reader to fill.
        /// </summary>
        SB SB.LH(Asn1Type type, bool isConstructed, int tag) {
            switch (tag) {
                case 0:
                this.keyDerivationAlgorithm=new AlgorithmIdentifier();
                return this.keyDerivationAlgorithm;
                case 1:
                this.encryptionAlgorithm=new AlgorithmIdentifier();
                return this.encryptionAlgorithm;
                default:
                return null;
            }
        }
        void SB.MH(byte[] buffer, int offset, int count) {
        }
        void SB.NH() {
            if (this.keyDerivationAlgorithm == null) {
                throw new CryptographicException("Key derivation algorithm not found in PBES2Parameters.");
            }
            if (this.encryptionAlgorithm == null) {
                throw new CryptographicException("Key encryption algorithm not found in PBES2Parameters.");
            }
        }
        void SB.OH(DC writer) {
            writer.L(new SB[] {
                this.keyDerivationAlgorithm,this.encryptionAlgorithm
            });
        }
    }
    /// <summary>
    /// Holds salt and iteration count; the count must have been read for NH to succeed.
    /// </summary>
    internal class VE:SB {
        public VE() {
        }
        /// <summary>
        /// Replaces the default empty salt and count objects set by the field initializers.
        /// </summary>
        public VE(byte[] saltValue,int iterationCount) {
            this.salt=new KC(saltValue);
            this.iterations=new GC(iterationCount);
        }
        readonly KC salt=new KC();
        readonly GC iterations=new GC();
        /// <summary>
        /// Set only by LH for tag 1, so it records whether the count was present while reading; the
        /// value constructor leaves it false.
        /// </summary>
        bool hasIterations;
        /// <summary>
        /// Returns a new array cloned from salt.I, so changing it does not change the array salt.I
        /// returned.
        /// </summary>
        public byte[] WL() {
            return(byte[])this.salt.I.Clone();
        }
        public int XL {
            get {
                return this.iterations.KI();
            }
        }
        void SB.KH(Asn1Type type, bool isConstructed, int tag) {
            BC.T(Asn1Type.Sequence,type,isConstructed);
        }
        SB SB.LH(Asn1Type type, bool isConstructed, int tag) {
            switch (tag) {
                case 0:
                return this.salt;
                case 1:
                hasIterations=true;
                return this.iterations;
                default:
                return null;
            }
        }
        void SB.MH(byte[] buffer, int offset, int count) {
        }
        /// <summary>
        /// A missing salt is not checked here; only a missing iteration count fails.
        /// </summary>
        void SB.NH() {
            if (!hasIterations) {
                throw new CryptographicException("Invalid PBEParameter.");
            }
        }
        /// <summary>
        /// Writes the salt first and then the count, matching tags 0 and 1 in LH.
        /// </summary>
        void SB.OH(DC writer) {
            writer.L(new SB[] {
                this.salt,this.iterations
            });
        }
    }
}
