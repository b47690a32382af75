// Stand-in for SnmpSharpNet's SNMPv3 support (SecureAgentParameters, SnmpV3Packet,
// SNMPV3ReportError, AuthenticationDigests, PrivacyProtocols), written from the callers in
// 006_Rebex: engine discovery and the user based security model with HMAC-MD5/SHA1-96
// authentication and CBC-DES or CFB-AES privacy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace SnmpSharpNet
{
    public enum AuthenticationDigests { None, MD5, SHA1 }

    public enum PrivacyProtocols { None, DES, AES128, AES192, AES256, TripleDES }

    public class SecureAgentParameters : IAgentParameters
    {
        public SnmpVersion Version { get { return SnmpVersion.Ver3; } }
        public OctetString SecurityName { get; private set; }
        public AuthenticationDigests Authentication { get; set; }
        public OctetString AuthenticationSecret { get; private set; }
        public PrivacyProtocols Privacy { get; set; }
        public OctetString PrivacySecret { get; private set; }
        public bool Reportable { get; set; }
        public OctetString ContextName { get; private set; }
        public OctetString EngineId { get; private set; }
        public int EngineBoots { get; set; }
        public int EngineTime { get; set; }
        internal DateTime EngineTimeStamp;

        public SecureAgentParameters()
        {
            SecurityName = new OctetString();
            AuthenticationSecret = new OctetString();
            PrivacySecret = new OctetString();
            ContextName = new OctetString();
            EngineId = new OctetString();
            Reportable = true;
        }

        internal int CurrentEngineTime { get { return EngineTime + (int)(DateTime.Now - EngineTimeStamp).TotalSeconds; } }
    }

    public class SnmpV3Packet : SnmpPacket
    {
        private static readonly Random random = new Random();
        private static int saltCounter = random.Next();

        public int MsgFlags { get; private set; }

        internal static bool Discover(UdpTarget target, SecureAgentParameters param)
        {
            var probe = new SecureAgentParameters { Reportable = true };
            SnmpV3Packet reply = Exchange(target, new Pdu(PduType.Get), probe, null);
            if (reply == null || probe.EngineId.Length == 0) return false;
            param.EngineId.Set(probe.EngineId.ToArray());
            param.EngineBoots = probe.EngineBoots;
            param.EngineTime = probe.EngineTime;
            param.EngineTimeStamp = DateTime.Now;
            return true;
        }

        internal static SnmpV3Packet Request(UdpTarget target, Pdu pdu, SecureAgentParameters param)
        {
            byte[] authKey = null, privKey = null;
            if (param.Authentication != AuthenticationDigests.None)
            {
                authKey = LocalizedKey(param.Authentication, param.AuthenticationSecret.ToArray(), param.EngineId.ToArray());
                if (param.Privacy != PrivacyProtocols.None)
                    privKey = LocalizedKey(param.Authentication, param.PrivacySecret.ToArray(), param.EngineId.ToArray());
            }
            return Exchange(target, pdu, param, authKey, privKey);
        }

        private static SnmpV3Packet Exchange(UdpTarget target, Pdu pdu, SecureAgentParameters param, byte[] authKey, byte[] privKey = null)
        {
            int msgId = random.Next(1, int.MaxValue);
            int boots = param.EngineBoots, time = param.EngineId.Length == 0 ? 0 : param.CurrentEngineTime;
            int flags = (authKey != null ? 1 : 0) | (privKey != null ? 2 : 0) | (param.Reportable ? 4 : 0);
            byte[] scoped = Ber.Seq(SnmpConstants.SMI_SEQUENCE, param.EngineId.Encode(), param.ContextName.Encode(), pdu.Encode());
            byte[] privParams = new byte[0];
            if (privKey != null)
            {
                scoped = new OctetString(Crypt(true, param.Privacy, privKey, boots, time, ref privParams, scoped)).Encode();
            }
            byte[] secParams = Ber.Seq(SnmpConstants.SMI_SEQUENCE, param.EngineId.Encode(), new Integer32(boots).Encode(), new Integer32(time).Encode(),
                param.SecurityName.Encode(), new OctetString(new byte[authKey != null ? 12 : 0]).Encode(), new OctetString(privParams).Encode());
            byte[] msg = Ber.Seq(SnmpConstants.SMI_SEQUENCE, new Integer32(3).Encode(),
                Ber.Seq(SnmpConstants.SMI_SEQUENCE, new Integer32(msgId).Encode(), new Integer32(65507).Encode(), new OctetString(new[] { (byte)flags }).Encode(), new Integer32(3).Encode()),
                new OctetString(secParams).Encode(), scoped);
            if (authKey != null)
            {
                byte[] mac = Hmac(param.Authentication, authKey).ComputeHash(msg);
                int at = IndexOf(msg, new byte[] { 0x04, 0x0C }.Concat(new byte[12]).ToArray()) + 2;
                Array.Copy(mac, 0, msg, at, 12);
            }

            SnmpV3Packet result = null;
            target.Exchange(msg, reply =>
            {
                int pos = 0, i = 0, h = 0, s = 0;
                byte[] c, f, header, sec;
                Ber.Read(reply, ref pos, out c);
                Ber.Read(c, ref i, out f);
                if (Ber.ToLong(f) != 3) return false;
                Ber.Read(c, ref i, out header);
                Ber.Read(header, ref h, out f);
                if (Ber.ToLong(f) != msgId) return false;
                Ber.Read(header, ref h, out f);
                Ber.Read(header, ref h, out f);
                int replyFlags = f[0];
                Ber.Read(c, ref i, out sec);
                Ber.Read(sec, ref s, out sec);
                s = 0;
                byte[] engineId, salt;
                Ber.Read(sec, ref s, out engineId);
                Ber.Read(sec, ref s, out f); int rBoots = (int)Ber.ToLong(f);
                Ber.Read(sec, ref s, out f); int rTime = (int)Ber.ToLong(f);
                Ber.Read(sec, ref s, out f);
                Ber.Read(sec, ref s, out f);
                Ber.Read(sec, ref s, out salt);
                if (param.EngineId.Length == 0)
                {
                    param.EngineId.Set(engineId);
                    param.EngineBoots = rBoots;
                    param.EngineTime = rTime;
                }
                byte[] data = c;
                if ((replyFlags & 2) != 0)
                {
                    byte[] enc;
                    Ber.Read(c, ref i, out enc);
                    data = Crypt(false, param.Privacy, privKey, rBoots, rTime, ref salt, enc);
                    i = 0;
                }
                byte[] sc;
                Ber.Read(data, ref i, out sc);
                int j = 0;
                Ber.Read(sc, ref j, out f);
                Ber.Read(sc, ref j, out f);
                result = new SnmpV3Packet { MsgFlags = replyFlags, Pdu = Pdu.Decode(sc, ref j) };
                return true;
            });
            return result;
        }

        private static int IndexOf(byte[] hay, byte[] needle)
        {
            for (int i = 0; i + needle.Length <= hay.Length; i++)
                if (hay.Skip(i).Take(needle.Length).SequenceEqual(needle)) return i;
            return -1;
        }

        private static HashAlgorithm Hash(AuthenticationDigests d) { return d == AuthenticationDigests.MD5 ? (HashAlgorithm)MD5.Create() : SHA1.Create(); }

        private static HMAC Hmac(AuthenticationDigests d, byte[] key) { return d == AuthenticationDigests.MD5 ? (HMAC)new HMACMD5(key) : new HMACSHA1(key); }

        /// <summary>RFC 3414 A.2: the password stretched to 1 MB and hashed, then hashed with the engine id.</summary>
        private static byte[] LocalizedKey(AuthenticationDigests d, byte[] password, byte[] engineId)
        {
            if (password.Length == 0) throw new ArgumentException("Empty secret");
            byte[] stretched = new byte[1048576];
            for (int i = 0; i < stretched.Length; i++) stretched[i] = password[i % password.Length];
            byte[] ku = Hash(d).ComputeHash(stretched);
            return Hash(d).ComputeHash(ku.Concat(engineId).Concat(ku).ToArray());
        }

        /// <summary>DES-CBC (RFC 3414 8.1.1) or AES-CFB128 (RFC 3826) of the scoped PDU.</summary>
        private static byte[] Crypt(bool encrypt, PrivacyProtocols p, byte[] key, int boots, int time, ref byte[] salt, byte[] data)
        {
            if (encrypt)
            {
                int n = System.Threading.Interlocked.Increment(ref saltCounter);
                salt = BE(boots).Concat(BE(n)).ToArray();
                if (p != PrivacyProtocols.DES) salt = BE(n).Concat(BE(random.Next())).ToArray();
            }
            if (p == PrivacyProtocols.DES)
            {
                byte[] iv = new byte[8];
                for (int i = 0; i < 8; i++) iv[i] = (byte)(key[8 + i] ^ salt[i]);
                using (var des = DES.Create())
                {
                    des.Mode = CipherMode.CBC;
                    des.Padding = PaddingMode.None;
                    byte[] padded = data.Concat(new byte[(8 - data.Length % 8) % 8]).ToArray();
                    var t = encrypt ? des.CreateEncryptor(key.Take(8).ToArray(), iv) : des.CreateDecryptor(key.Take(8).ToArray(), iv);
                    return t.TransformFinalBlock(padded, 0, padded.Length);
                }
            }
            if (p == PrivacyProtocols.TripleDES) throw new NotSupportedException("TripleDES privacy is not supported");
            int keyLength = p == PrivacyProtocols.AES128 ? 16 : p == PrivacyProtocols.AES192 ? 24 : 32;
            // Keys longer than the digest are extended by hashing what is there so far.
            while (key.Length < keyLength)
                key = key.Concat(Hash(key.Length % 20 == 0 ? AuthenticationDigests.SHA1 : AuthenticationDigests.MD5).ComputeHash(key)).ToArray();
            byte[] feedback = BE(boots).Concat(BE(time)).Concat(salt).ToArray();
            byte[] result = new byte[data.Length];
            using (var aes = Aes.Create())
            {
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.None;
                var ecb = aes.CreateEncryptor(key.Take(keyLength).ToArray(), null);
                for (int off = 0; off < data.Length; off += 16)
                {
                    byte[] stream = ecb.TransformFinalBlock(feedback, 0, 16);
                    int len = Math.Min(16, data.Length - off);
                    for (int i = 0; i < len; i++) result[off + i] = (byte)(data[off + i] ^ stream[i]);
                    feedback = (encrypt ? result : data).Skip(off).Take(16).ToArray();
                }
            }
            return result;
        }

        private static byte[] BE(int v) { return BitConverter.GetBytes(v).Reverse().ToArray(); }
    }

    public static class SNMPV3ReportError
    {
        private static readonly Dictionary<string, string> errors = new Dictionary<string, string>
        {
            { "1.3.6.1.6.3.15.1.1.1.0", "Unsupported security level" },
            { "1.3.6.1.6.3.15.1.1.2.0", "Not in time window" },
            { "1.3.6.1.6.3.15.1.1.3.0", "Unknown user name" },
            { "1.3.6.1.6.3.15.1.1.4.0", "Unknown engine id" },
            { "1.3.6.1.6.3.15.1.1.5.0", "Wrong digest" },
            { "1.3.6.1.6.3.15.1.1.6.0", "Decryption error" },
        };

        public static string TranslateError(SnmpV3Packet packet)
        {
            foreach (Vb v in packet.Pdu.VbList)
                if (errors.ContainsKey(v.Oid.ToString())) return errors[v.Oid.ToString()];
            return "Unknown report";
        }
    }
}
