/*
 * Provider for SNMP version 1 or 2 that uses the password as the community string and creates a
 * new SimpleSnmp on every call. For version 1, a null answer to the combined request makes Get
 * retry each variable on its own.
 */
using SnmpSharpNet;
using System.Collections.Generic;

namespace TesterCore_SNMP_51
{
    class SnmpV1V2Provider : SnmpProvider
    {

        private readonly SnmpVersion _version;
        private int timeout;
        private string password;
        private string ip;

        protected override SnmpVersion version {
            get
            {
                return _version;
            }
        }

        public SnmpV1V2Provider(SnmpVersion version, string ip, string password, int timeout = 4000)
        {
            _version = version;
            this.timeout = timeout;
            this.ip = ip;
            this.password = password;
        }

        public override Dictionary<Oid, AsnType> Get(Pdu pdu, string context = "")
        {
            // A context is appended after '@'; for example, password "pub" and context "10" give
            // "pub@10".
            string pwd = string.IsNullOrWhiteSpace(context) ? this.password : this.password + "@" + context;
            SimpleSnmp snmp = new SimpleSnmp(this.ip, pwd);
            snmp.Timeout = timeout;
            Dictionary<Oid, SnmpSharpNet.AsnType> result = snmp.Get(this.version, pdu);
            // Any non-null result is returned unchanged, and so is any failure under a version
            // other than 1.
            if(result != null || version != SnmpVersion.Ver1)
            {
                return result;
            }
            bool valid = false;
            result = new Dictionary<Oid, AsnType>();
            Pdu request = (Pdu)pdu.Clone();
            foreach(Vb v in pdu)
            {
                request.VbList.Clear();
                request.VbList.Add(v);
                Dictionary<Oid, AsnType> a = snmp.Get(version, request);
                if(a != null && a.ContainsKey(v.Oid))
                {
                    result.Add(v.Oid, a[v.Oid]);
                    valid = true;
                }
                else
                {
                    // Unanswered OIDs keep a null entry so callers can see which ones failed. The
                    // whole result becomes null only when none of them answered.
                    result.Add(v.Oid, null);
                }
            }
            if(!valid)
            {
                return null;
            }
            return result;

        }

        public override bool Valid {
            get {
                // Uses the plain password and ignores any context.
                SimpleSnmp snmp = new SimpleSnmp(this.ip, this.password);
                snmp.Timeout = timeout;
                return snmp.Valid;
            }
        }
    }
}
