/*
 * Abstract base for SNMP access. Subclasses supply the version, a validity check and a PDU-level
 * Get, and this class builds single-OID reads and subtree walks on top of that Get. Walk uses
 * GetNext for version 1 and GetBulk otherwise, and keeps requesting from the last OID received
 * until the answer leaves the root subtree.
 */
using System.Collections.Generic;
using SnmpSharpNet;
using System;

namespace TesterCore_SNMP_51
{
    public abstract class SnmpProvider
    {

        protected abstract SnmpVersion version { get; }

        public abstract Boolean Valid { get; }

        public abstract Dictionary<Oid, SnmpSharpNet.AsnType> Get(Pdu pdu, string context = "");

        /// <summary>
        /// Wraps one OID in a Get PDU and returns its value. Returns null when the response is
        /// missing or lacks the OID; a key present with a null value also yields null.
        /// </summary>
        public SnmpSharpNet.AsnType Get(String oid, string context = "") {
            Pdu request = new Pdu(PduType.Get);
            Oid ro = new Oid(oid);
            request.VbList.Add(ro);
            Dictionary<Oid, AsnType> res = Get(request, context);
            if (res == null || !res.ContainsKey(ro))
            {
                return null;
            }
            return res[ro];
        }

        public Dictionary<Oid, AsnType> Walk(Oid root, string context = "", int expectedSize = 20)
        {
            Pdu request;
            if (version == SnmpVersion.Ver1)
            {
                request = new Pdu(PduType.GetNext);
            }
            else
            {
                // Asks for one more row than expected, capped at 100: expectedSize 20 gives 21,
                // and 500 gives 100.
                int maxRepetitions = Math.Min(expectedSize + 1, 100);
                request = new Pdu()
                {
                    Type = PduType.GetBulk,
                    MaxRepetitions = maxRepetitions,
                    NonRepeaters = 0
                };
            }

            Oid current = (Oid)root.Clone();
            Dictionary<Oid, AsnType> result = new Dictionary<Oid, AsnType>();
            while (current != null)
            {
                // A zero request id is left unchanged; a nonzero one is incremented so each round
                // sends a new id.
                if (request.RequestId != 0)
                {
                    request.RequestId += 1;
                }
                request.VbList.Clear();
                request.VbList.Add(current);
                
                Dictionary<Oid, AsnType> kvs = Get(request, context);
                if (kvs == null || kvs.Count <= 0)
                {
                    break;
                }
                foreach (KeyValuePair<Oid, AsnType> next in kvs)
                {
                    // Stops at the first binding outside the root, one equal to the OID just sent
                    // (no progress), or an end-of-MIB marker. Otherwise the binding is stored and
                    // becomes the next starting OID.
                    if (root.IsRootOf(next.Key) && current != next.Key && next.Value.Type != SnmpConstants.SMI_ENDOFMIBVIEW)
                    {
                        current = next.Key;
                        if (!result.ContainsKey(next.Key))
                        {
                            result.Add(next.Key, next.Value);
                        }
                    }
                    else
                    {
                        current = null;
                        break;
                    }
                }
            }
            return result;
        }

        public Dictionary<Oid, SnmpSharpNet.AsnType> Walk(string root, string context = "", int expectedSize = 20)
        {
            return Walk(new Oid(root), context, expectedSize);
        }
    }
}
