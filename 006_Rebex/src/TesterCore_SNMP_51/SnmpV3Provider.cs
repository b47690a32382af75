/*
 * SNMPv3 provider that derives its privacy protocol and authentication digest from one flags byte.
 * Each request goes over a new UDP target after a discovery exchange. Get turns report PDUs,
 * nonzero error status and exceptions into null, and maps missing-object bindings to null values.
 * Valid performs only the discovery step.
 */
using SnmpSharpNet;
using System;
using System.Net;
using System.Collections.Generic;

namespace TesterCore_SNMP_51
{
    class SnmpV3Provider : SnmpProvider
    {
        private readonly IPAddress ip;
        private readonly String login;
        private readonly String authPassword;
        private readonly String privPassword;
        /// <summary>
        /// Digest that should be used for message authentication.
        /// </summary>
        private readonly AuthenticationDigests authDigest;
        /// <summary>
        /// Data encryption method that is subsequently used for all communication after the Discovery process
        /// has completed.
        /// </summary>
        private readonly PrivacyProtocols privProt;
        private readonly int timeout;

        protected override SnmpVersion version
        {
            get
            {
                return SnmpVersion.Ver3;
            }
        }

        public SnmpV3Provider(string ip, string login, string authPassword, string privPassword, Byte flags, int timeout = 4000)
        {
            this.login = login;
            this.authPassword = authPassword;
            this.privPassword = privPassword;
            this.timeout = timeout;
            // IPAddress.Parse accepts only a literal address, so a host name throws here in the
            // constructor.
            this.ip = IPAddress.Parse(ip);
            // The high nibble selects privacy: flags 0x21 gives (0x21 & 0xF0) >> 4 = 2, which is
            // AES128. Values above 5 fall back to None.
            int privFlags = (flags & 0xF0) >> 4;
            switch(privFlags)// 0: None, 1: DES, 2: AES128, 3: AES192, 4: AES256, 5: TripleDES,
            {
                case 0:
                    privProt = PrivacyProtocols.None;
                    break;
                case 1:
                    privProt = PrivacyProtocols.DES;
                    break;
                case 2:
                    privProt = PrivacyProtocols.AES128;
                    break;
                case 3:
                    privProt = PrivacyProtocols.AES192;
                    break;
                case 4:
                    privProt = PrivacyProtocols.AES256;
                    break;
                case 5:
                    privProt = PrivacyProtocols.TripleDES;
                    break;
                default:
                    privProt = PrivacyProtocols.None;
                    break;
            }

            // The low nibble selects the digest: 0x21 & 0x0F = 1, which is MD5. Values above 2
            // mean None.
            switch(flags & 0x0F)
            {
                case 0:
                    authDigest = AuthenticationDigests.None;
                    break;
                case 1:
                    authDigest = AuthenticationDigests.MD5;
                    break;
                case 2:
                    authDigest = AuthenticationDigests.SHA1;
                    break;
                default:
                    authDigest = AuthenticationDigests.None;
                    break;
            }
        }

        /// <summary>
        /// Writes the stored credentials and the context into the parameters. Get calls it before
        /// and again after discovery, so the values are reapplied to the parameters used for the
        /// request.
        /// </summary>
        private void fillParams(SecureAgentParameters param, string context)
        {
            param.SecurityName.Set(login);
            param.Authentication = authDigest;
            param.AuthenticationSecret.Set(authPassword);
            param.Privacy = privProt;
            param.PrivacySecret.Set(privPassword);
            param.Reportable = false;
            param.ContextName.Set(context);
        }

        public override Dictionary<Oid, AsnType> Get(Pdu pdu, string context = "")
        {
            if(!string.IsNullOrEmpty(context))
            {
                // A non-empty context gets the "vlan-" prefix, so "10" becomes "vlan-10"; an empty
                // one stays empty.
                context = "vlan-" + context;
            }
            SnmpV3Packet result = null;
            try
            {
                // A fresh target on every call means each Get repeats discovery before sending its
                // request.
                using (UdpTarget target = new UdpTarget(ip))
                {
                    target.Timeout = timeout;
                    SecureAgentParameters param = new SecureAgentParameters();
                    fillParams(param, context);
                    // Send the power on discovery packet
                    target.Discovery(param);
                    // Reuse the parameters from discovery
                    fillParams(param, context);
                    // Any exception from discovery, the request or the cast lands in the catch
                    // below and yields null.
                    result = (SnmpV3Packet)target.Request(pdu, param);
                }
            }
            catch(Exception)
            {
                return null;
            }
            if (result == null)
            {
                return null;
            }
            if (result.Pdu.Type == PduType.Report)
            {
                // The report is passed to SNMPV3ReportError, but the caller receives null either
                // way.
                SNMPV3ReportError.TranslateError(result);
                return null;
            }
            else
            {
                // A nonzero error status discards the whole reply, including bindings that had
                // values.
                if (result.Pdu.ErrorStatus != 0)
                {
                    return null;
                }
                Dictionary<Oid, AsnType> res = new Dictionary<Oid, AsnType>();
                foreach(Vb v in result.Pdu.VbList)
                {
                    // Missing objects and instances stay as keys with null values, which makes
                    // SnmpProvider.Get(string) return null for them.
                    if(v.Value is NoSuchObject || v.Value is NoSuchInstance)
                    {
                        res.Add(v.Oid, null);
                    }
                    else
                    {
                        res.Add(v.Oid, v.Value);
                    }
                }
                return res;
            }
        }

        public override bool Valid {
            get {
                try
                {
                    SecureAgentParameters param = new SecureAgentParameters();
                    fillParams(param, "");
                    using (UdpTarget target = new UdpTarget(ip))
                    {
                        target.Timeout = timeout;
                        // Valid means only that discovery succeeds with an empty context. No data
                        // is requested, and any exception counts as invalid.
                        return target.Discovery(param);
                    }
                }
                catch(Exception)
                {
                    return false;
                }
            }
        }
    }
}
