using SnmpSharpNet;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace TesterCore_SNMP
{
    /// <summary>
    /// Liefert OID-Informationen für ein Gerät
    /// </summary>
    public class SnmpScanner
    {
        /// <summary>
        /// Thread, der den Scan asynchron ausführt
        /// </summary>
        private readonly Thread snmpThread;
        /// <summary>
        /// Ergebnis, falls der Scan erfolgreich war, ansonsten null
        /// Enthält alle ermittelten OID-Informationen.
        /// </summary>
        private Dictionary<string, string> snmpResult;
        /// <summary>
        /// Mapping aller angefragten OIDs
        /// </summary>
        private readonly Dictionary<string, string> oids = new Dictionary<string, string>()
            {
                { "Hostname", "1.3.6.1.2.1.1.5.0" },
                { "Description", "1.3.6.1.2.1.1.1.0" },
                { "ObjectID", "1.3.6.1.2.1.1.2.0" },
                { "Uptime", "1.3.6.1.2.1.1.3.0" },
                { "Contact", "1.3.6.1.2.1.1.4.0" },
                { "Location", "1.3.6.1.2.1.1.6.0" },
                { "Networkprinter", "1.3.6.1.2.1.25.3.2.1.3.1" },
                { "Printer status", "1.3.6.1.2.1.43.16.5.1.2.1.1" },
                { "Printed pages", "1.3.6.1.2.1.43.10.2.1.4.1.1" },
                { "MAC 1", "1.3.6.1.2.1.2.2.1.6.1" },
                { "MAC 2", "1.3.6.1.2.1.2.2.1.6.2" },
                { "MAC 3", "1.3.6.1.2.1.2.2.1.6.3" },
                { "MAC 4", "1.3.6.1.2.1.2.2.1.6.4" },
                { "MAC 5", "1.3.6.1.2.1.2.2.1.6.5" },
                { "MAC 6", "1.3.6.1.2.1.2.2.1.6.6" },
                { "MAC 7", "1.3.6.1.2.1.2.2.1.6.7" },
                { "MAC 8", "1.3.6.1.2.1.2.2.1.6.8" },
                { "MAC 9", "1.3.6.1.2.1.2.2.1.6.9" },
                { "IpForwarding", "1.3.6.1.2.1.4.1.0" },
                { "Serial", "1.3.6.1.2.1.47.1.1.1.1.11.1.0"},
                { "Serial 2", "1.3.6.1.2.1.47.1.1.1.1.11.1001"},
                { "Serial 3", "1.3.6.1.4.1.9.3.6.3.0"},
                { "Serial 4", "1.3.6.1.4.1.9.5.1.2.17.0"}
            };
        /// <summary>
        /// Erstellt eine neue Instanz, die sofort mit dem Scan des Gerätes beginnt
        /// </summary>
        /// <param name="hostname">Hostname oder IP-Adresse des Gerätes</param>
        /// <param name="password">Passwort, mit dem auf das Gerät zugegriffen werden darf</param>
        /// <param name="timeout">TImeout</param>
        public SnmpScanner(string hostname, string password, int timeout)
        {
            // Bad input starts no thread, so snmpThread stays null and getSnmpResult returns null
            // without blocking.
            if (String.IsNullOrWhiteSpace(hostname) || String.IsNullOrWhiteSpace(password) || timeout < 0)
            {
                snmpResult = null;
                return;
            }
            // The scan runs on its own thread so the constructor returns at once; getSnmpResult
            // joins this thread before it reads the result.
            snmpThread = new Thread(delegate (object param) {
                snmpResult = scanSnmp(hostname, password, timeout);                
            });
            snmpThread.Start();
        }
        /// <summary>
        /// Liefert das Ergebnis des SNMP-Scanvorgangs. Falls der Scan nicht gestartet wurde, wird null zurückgegeben, falls der Scan 
        /// fehlgeschlagen ist, wird ebenfalls null zurückgegeben
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> getSnmpResult()
        {
            if(snmpThread == null)
            {
                return null;
            }
            // Join blocks until the scan ends, which with Retry 3 can take several times the
            // timeout; it also makes the write to snmpResult visible to this thread.
            snmpThread.Join();
            return snmpResult;
        }
        /// <summary>
        /// liefert alle per SNMP ermittelten Informationen für die angegeben
        /// IP-Adresse zurück.
        /// Dabei werden alle OIDs abgefragt, die sich per SNMP abfragen lassen.
        /// Die liste der OIDs enthält unter anderem MAC-Adressen der Anschlüsse
        /// sowie Informationen zum Drucker, falls es sich bei dem Gerät um einen Drucker
        /// handelt.
        /// Für die Scanvorgang wird zuerst eine SNMP V2-Abfrage aller OIDs durchgeführt. Liefert diese
        /// kein Ergebnis, wird mit Version 1 die ObjectID abgefragt; antwortet das Gerät darauf, werden
        /// alle OIDs einzeln mit Version 1 abgefragt.
        /// </summary>
        /// <param name="hostname">Hostname oder IP-Adresse des Gerätes, das abgefragt werden soll</param>
        /// <param name="password">Passwort, das für die Abaafrage verwendet werden soll</param>
        /// <param name="timeout">maximale Wartezeit für einen SNMP-request</param>
        /// <returns>Mapping aller abgefragter OIDs zu ihren Werten. Es sind nur erfolgreich abgefragte
        /// OIDs enthalten, ist für eine OID keine Abfrage möglich, so ist sie auch nicht im Ergebnis enthalten.
        /// Schlägt die Abfrage vollständig fehl, wird null zurückgegeben</returns>
        private Dictionary<string, string> scanSnmp(string hostname, string password, int timeout)
        {
            try
            {
                SimpleSnmp snmp = new SimpleSnmp(hostname, password);
                snmp.Timeout = timeout;
                // Each request is sent up to three more times, so one unanswered Get can wait for
                // about four timeouts.
                snmp.Retry = 3;

                // A GetNext on "1" asks for the first object the agent exposes; its result is only
                // written to the console and does not affect the scan.
                Pdu testSnmp = new Pdu(PduType.GetNext);
                testSnmp.VbList.Add("1");
                SnmpVersion version = SnmpVersion.Ver2;
                Dictionary<Oid, AsnType> testResult = snmp.Get(version, testSnmp);
                if (testResult != null)
                {
                    foreach(KeyValuePair<Oid, SnmpSharpNet.AsnType> x in testResult)
                    {
                        System.Console.WriteLine(x.Key.ToString() + " : " + x.Value);
                    }
                }

                // All OIDs go into one request, so a single unknown OID can make an agent reject
                // the whole PDU; the per-OID fallback below covers that case.
                Pdu request = new Pdu();
                request.Type = PduType.Get;
                foreach(string y in oids.Values)
                {
                    request.VbList.Add(y);
                }
                version = SnmpVersion.Ver2;
                Dictionary<Oid, AsnType> result = snmp.Get(version, request);
                // A version 2 agent that returns nothing leads to a single version 1 probe of the
                // ObjectID before every OID is asked for one at a time.
                if(result == null || result.Count <= 0)
                {
                    // Versuch, auf Standard-namespace
                    request.VbList.Clear();
                    request.VbList.Add("1.3.6.1.2.1.1.2.0");
                    version = SnmpVersion.Ver1;
                    Dictionary<Oid, AsnType> v1Result = snmp.Get(version, request);
                    if(v1Result != null && v1Result.Count > 0)
                    {
                        // Version 1 has no per-variable error markers, so each OID is asked for
                        // separately and one missing object does not hide the others.
                        result = new Dictionary<Oid, AsnType>();
                        foreach(string queryOid in oids.Values)
                        {
                            request.VbList.Clear();
                            request.VbList.Add(queryOid);
                            v1Result = snmp.Get(version, request);
                            if (v1Result != null)
                            {
                                foreach(KeyValuePair<Oid, AsnType> r in v1Result)
                                {
                                    // The indexer overwrites keys, so a repeated OID in the
                                    // answers cannot throw.
                                    result[r.Key] = r.Value;
                                }
                            }
                        }
                    }
                }
                if (result == null || result.Count <= 0)
                {                    
                    return null;
                }
                Dictionary<string, string> res = new Dictionary<string, string>();
                // Reports the version of the last request made, which is Ver1 whenever the
                // fallback ran, even if it found nothing more than the probe.
                res["Snmp version"] = version.ToString();
                foreach(KeyValuePair<string, string> thoid in this.oids)
                {
                    if(result.ContainsKey(new Oid(thoid.Value)))
                    {
                        string s = null;
                        // MAC values use ToString instead of UTF-8 decoding, because raw address
                        // bytes are not readable text.
                        if(thoid.Key.ToLowerInvariant().StartsWith("mac"))
                        {
                            s =  result[new Oid(thoid.Value)] == null ? null : result[new Oid(thoid.Value)].ToString();
                        }
                        else
                        {
                            s = GetSnmpString(result[new Oid(thoid.Value)]);                            
                        }
                        // Empty values and the literal "null" are dropped, so the result has only
                        // keys with real content.
                        if(!String.IsNullOrWhiteSpace(s) && s.Trim().ToLowerInvariant() != "null")
                        {
                            res[thoid.Key] = s;
                        }
                    }
                }
                return res;
            }
            catch(Exception e)
            {
                return null;
            }
        }
        /// <summary>
        /// Liefert den Text hinter dem OID-Tag zurück. Handelt es sich bei der OID um einen String, so wird
        /// der in ihr gespeicherte Text zurückgegeben
        /// </summary>
        /// <param name="oid"></param>
        /// <returns></returns>
        private static string GetSnmpString(AsnType oid)
        {
            // The octet bytes are decoded as UTF-8; invalid sequences become replacement
            // characters and do not throw.
            UTF8Encoding encoding = new UTF8Encoding();
            if(oid == null)
            {
                return "";
            }
            string res;
            if (oid is OctetString)
            {
                byte[] data = new byte[((OctetString)oid).Length];
                for (int i = 0; i < ((OctetString)oid).Length; i++)
                {
                    data[i] = ((OctetString)oid)[i];
                }
                res = encoding.GetString(data);
            }
            else
            {
                res = oid.ToString();
            }
            // Some values print as "null"; they are turned into an empty string so callers can
            // filter them like missing values.
            if(res.ToLowerInvariant() == "null")
            {
                res = "";
            }
            return res;
        }
    }
}
