using SnmpSharpNet;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace TesterCore_SNMP_51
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
        /// Version codes: 1 means v1, 2 means v2c, 3 means v3, and 4 tries v2c first and falls back
        /// to v1. For v1 and v2c the login is the community and password is not used.
        /// </summary>
        public static SnmpProvider buildProvider(string hostname, Byte version, Byte flags, string login, string password, string privPasswd, int timeout)
        {
            // An empty password is accepted here because only login is required for every version.
            if (String.IsNullOrWhiteSpace(hostname) || String.IsNullOrWhiteSpace(login) || timeout < 0)
            {
                return null;
            }
            SnmpProvider res;
            switch(version)
            {
                case 1:
                    res = new SnmpV1V2Provider(SnmpVersion.Ver1, hostname, login, timeout);
                    break;
                case 2:
                    res = new SnmpV1V2Provider(SnmpVersion.Ver2, hostname, login, timeout);
                    break;
                case 3:
                    res = new SnmpV3Provider(hostname, login, password, privPasswd, flags, timeout);
                    break;
                case 4:
                    // Auto mode costs one ObjectID request to probe v2c before deciding which
                    // version to use.
                    res = new SnmpV1V2Provider(SnmpVersion.Ver2, hostname, login, timeout);
                    if (!ProviderIsValid(res))
                    {
                        res = new SnmpV1V2Provider(SnmpVersion.Ver1, hostname, login, timeout);
                    }
                    break;
                default:
                    res = null;
                    break;
            }
            if (res == null)
            {
                return null;
            }
            // Valid is read, but a provider that fails the check is still returned.
            bool valid = res.Valid;
            return res;
        }

        private static bool ProviderIsValid(SnmpProvider provider)
        {
            Oid queryOid = new Oid("1.3.6.1.2.1.1.2.0");
            Pdu request = new Pdu();
            request.VbList.Add(queryOid);
            Dictionary<Oid, AsnType> response = provider.Get(request, "");
            if(response == null || !response.ContainsKey(queryOid))
            {
                return false;
            }
            // Anything else than an empty or "null" ObjectID counts as a working version.
            string res = GetSnmpString(response[queryOid]) ?? "";
            return !String.IsNullOrWhiteSpace(res) && res.ToLowerInvariant() != "null";
        }

        private readonly Oid ObjectIdOid = new Oid("1.3.6.1.2.1.1.2.0");

        /// <summary>
        /// Mapping aller angefragten OIDs
        /// </summary>
        private readonly Dictionary<string, string> oids = new Dictionary<string, string>()
            {
                { "Hostname", "1.3.6.1.2.1.1.5.0" },
                { "Description", "1.3.6.1.2.1.1.1.0" },
                { "Uptime", "1.3.6.1.2.1.1.3.0" },
                { "Contact", "1.3.6.1.2.1.1.4.0" },
                { "Location", "1.3.6.1.2.1.1.6.0" },
                { "Networkprinter", "1.3.6.1.2.1.25.3.2.1.3.1" },
                { "Printer status", "1.3.6.1.2.1.43.16.5.1.2.1.1" },
                { "Printed pages", "1.3.6.1.2.1.43.10.2.1.4.1.1" },
                { "NTWorkstation", "1.3.6.1.4.1.311.1.1.3.1.1" },
                { "NTServer", "1.3.6.1.4.1.311.1.1.3.1.2" },
                { "NTDC", "1.3.6.1.4.1.311.1.1.3.1.3" },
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
                { "Serial A0", "1.3.6.1.2.1.47.1.1.1.1.11.1.0"},
                { "Serial A1", "1.3.6.1.2.1.47.1.1.1.1.11.1.1"},
                { "Serial A2", "1.3.6.1.2.1.47.1.1.1.1.11.1.2"},
                { "Serial A3", "1.3.6.1.2.1.47.1.1.1.1.11.1.3"},
                { "Serial A4", "1.3.6.1.2.1.47.1.1.1.1.11.1.4"},
                { "Serial A5", "1.3.6.1.2.1.47.1.1.1.1.11.1.5"},
                { "Serial A6", "1.3.6.1.2.1.47.1.1.1.1.11.1.6"},
                { "Serial A7", "1.3.6.1.2.1.47.1.1.1.1.11.1.7"},
                { "Serial A8", "1.3.6.1.2.1.47.1.1.1.1.11.1.8"},
                { "Serial A9", "1.3.6.1.2.1.47.1.1.1.1.11.1.9"},
                { "Serial A1000", "1.3.6.1.2.1.47.1.1.1.1.11.1.1000"},
                { "Serial A1001", "1.3.6.1.2.1.47.1.1.1.1.11.1.1001"},
                { "Serial B", "1.3.6.1.2.1.43.5.1.1.17.1"},
                { "Serial C", "1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.3.0"},
                { "Serial D", "1.3.6.1.4.1.1602.1.2.1.4.0"},
                { "Serial E", "1.3.6.1.4.1.1602.1.2.1.8.1.3.1.1"},
                { "Serial F", "1.3.6.1.4.1.367.3.2.1.2.1.4.0"},
                { "Serial G0", "1.3.6.1.4.1.674.10895.3000.1.2.100.8.1.4.0"},
                { "Serial G1", "1.3.6.1.4.1.674.10895.3000.1.2.100.8.1.4.1"},
                { "Serial G2", "1.3.6.1.4.1.674.10895.3000.1.2.100.8.1.4.2"},
                { "Serial G3", "1.3.6.1.4.1.674.10895.3000.1.2.100.8.1.4.3"},
                { "Serial G4", "1.3.6.1.4.1.674.10895.3000.1.2.100.8.1.4.4"},
                { "Serial G5", "1.3.6.1.4.1.674.10895.3000.1.2.100.8.1.4.5"},
                { "Serial G6", "1.3.6.1.4.1.674.10895.3000.1.2.100.8.1.4.6"},
                { "Serial G7", "1.3.6.1.4.1.674.10895.3000.1.2.100.8.1.4.7"},
                { "Serial G8", "1.3.6.1.4.1.674.10895.3000.1.2.100.8.1.4.8"},
                { "Serial G9", "1.3.6.1.4.1.674.10895.3000.1.2.100.8.1.4.9"},
                { "Serial G1000", "1.3.6.1.4.1.674.10895.3000.1.2.100.8.1.4.1000"},
                { "Serial G1001", "1.3.6.1.4.1.674.10895.3000.1.2.100.8.1.4.1001"},
                { "Interfaces", "1.3.6.1.2.1.2.1.0"},
                { "Vlan hexes", "1.3.6.1.2.1.17.7.1.4.2.1.4.0"}
            };

        /// <summary>
        /// A failed buildProvider passes null, so no thread is started and getSnmpResult returns
        /// null.
        /// </summary>
        public SnmpScanner(string hostname, Byte version, Byte flags, string login, string password, string privPasswd, int timeout) : this(buildProvider(hostname, version, flags, login, password, privPasswd, timeout)) { }

        /// <summary>
        /// Erstellt eine neue Instanz, die sofort mit dem Scan des Gerätes beginnt
        /// </summary>
        /// <param name="provider">Zugang, über den das Gerät per SNMP abgefragt wird</param>
        public SnmpScanner(SnmpProvider provider)
        {
            if (provider == null)
            {
                snmpResult = null;
                return;
            }
            // The scan runs on its own thread so the constructor returns at once; getSnmpResult
            // joins this thread before it reads the result.
            snmpThread = new System.Threading.Thread((object param) => {
                snmpResult = scanSnmp(provider);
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
            if (snmpThread == null)
            {
                return null;
            }
            // Join blocks until the scan ends and makes the write to snmpResult visible to this
            // thread.
            snmpThread.Join();
            return snmpResult;
        }

        /// <summary>
        /// liefert alle per SNMP ermittelten Informationen für das Gerät zurück.
        /// Dabei werden alle OIDs abgefragt, die sich per SNMP abfragen lassen.
        /// Die liste der OIDs enthält unter anderem MAC-Adressen der Anschlüsse
        /// sowie Informationen zum Drucker, falls es sich bei dem Gerät um einen Drucker
        /// handelt.
        /// Zuerst wird die ObjectID abgefragt; liefert das Gerät diese nicht, schlägt der Vorgang fehl.
        /// Danach werden alle OIDs abgefragt und die Drucker-Tabellen 1.3.6.1.2.1.43.11 und
        /// 1.3.6.1.2.1.43.12 durchlaufen.
        /// </summary>
        /// <param name="provider">Zugang, über den das Gerät abgefragt werden soll</param>
        /// <returns>Mapping aller abgefragter OIDs zu ihren Werten. Es sind nur erfolgreich abgefragte
        /// OIDs enthalten, ist für eine OID keine Abfrage möglich, so ist sie auch nicht im Ergebnis enthalten.
        /// Schlägt die Abfrage vollständig fehl, wird null zurückgegeben</returns>
        private Dictionary<string, string> scanSnmp(SnmpProvider provider)
        {
            try
            {
                Dictionary<string, string> res = new Dictionary<string, string>();
                Pdu request = new Pdu();
                request.Type = PduType.Get;
                // The ObjectID request comes first, so a device that cannot give its core identity
                // is never asked for the long OID list.
                request.VbList.Add(ObjectIdOid);
                Dictionary<Oid, AsnType> result = provider.Get(request);
                if(result == null || !result.ContainsKey(ObjectIdOid) || result[ObjectIdOid] == null)
                {
                    return null;
                }
                // Die Abfrage ist das wichtigste hier, denn wenn wir hierüber nicht an die 'Kern'-Daten des Geräts kommen, hat dies wenig Sinn
                if (String.IsNullOrWhiteSpace(result[ObjectIdOid].ToString()) ||
                    result[ObjectIdOid].ToString().Trim().ToLowerInvariant() == "null")
                {
                    return null;
                }
                res["ObjectID"] = result[ObjectIdOid].ToString().Trim();

                request = new Pdu();
                request.Type = PduType.Get;
                foreach (string y in oids.Values)
                {
                    request.VbList.Add(y);
                }
                // One request holds about sixty OIDs; a non-zero error status from version 2c or 3
                // makes all of them fail, and null is returned.
                result = provider.Get(request);
                if (result == null || result.Count <= 0)
                {
                    return null;
                }
                
                
                foreach (KeyValuePair<string, string> thoid in this.oids)
                {
                    // Null values from the providers are turned into "" below and filtered out, so
                    // the key is left out of the result.
                    if (result.ContainsKey(new Oid(thoid.Value)))
                    {
                        string s;
                        if (thoid.Key.ToLowerInvariant().StartsWith("mac"))
                        {
                            s = result[new Oid(thoid.Value)] == null ? "" : result[new Oid(thoid.Value)].ToString();
                        }
                        else
                        {
                            s = result[new Oid(thoid.Value)] == null ? "" : GetSnmpString(result[new Oid(thoid.Value)]);
                        }
                        if (!String.IsNullOrWhiteSpace(s) && s.Trim().ToLowerInvariant() != "null")
                        {
                            res[thoid.Key] = s;
                        }
                    }
                }
                // The printer tables are keyed by their full OID text and stored even when the
                // text is empty, unlike the named values above.
                result = provider.Walk(".1.3.6.1.2.1.43.11");
                foreach(KeyValuePair<Oid, AsnType> pair in result)
                {
                    res[pair.Key.ToString()] = GetSnmpString(pair.Value);
                }

                result = provider.Walk(".1.3.6.1.2.1.43.12");
                foreach(KeyValuePair<Oid, AsnType> pair in result)
                {
                    res[pair.Key.ToString()] = GetSnmpString(pair.Value);
                }
                return res;
            }
            catch (Exception e)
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
            if (oid == null)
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
            // Values that print as "null" become an empty string so callers can filter them like
            // missing values.
            if (res.ToLowerInvariant() == "null")
            {
                res = "";
            }
            return res;
        }
    }
}
