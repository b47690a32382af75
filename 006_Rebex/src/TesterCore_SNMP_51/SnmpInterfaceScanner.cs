/*
 * Discovers a device's interfaces over SNMP and attaches to each one the MAC addresses learned on
 * it, its VLAN names, and its IP address and mask. GetInterfaces first walks the VLAN name table.
 * For each VLAN it then reads the forwarding table (MAC to bridge port) and the
 * bridge-port-to-ifIndex mapping, passing the VLAN key as the Walk vlan argument. It then builds
 * the interface list through getInterfaces and the IP list through getIPs, and joins everything on
 * the interface index. When no VLAN names come back, one pseudo VLAN "1" stands in, and VLAN
 * membership is filled afterwards from port bitmaps. Every SNMP read goes through the injected
 * provider's Walk or Get.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SnmpSharpNet;

namespace TesterCore_SNMP_51
{
    public class SnmpInterfaceScanner
    {

        // VLAN
        private const string oidVLanNames = "1.3.6.1.4.1.9.9.46.1.3.1.1.4"; // cvtpVlanName

        // Interfaces
        private const string oidInterfaces = "1.3.6.1.2.1.2.2.1";
        private const string oidInterfacesExtension = "1.3.6.1.2.1.31.1.1.1"; // ifXTable 

        // Mac acciated
        private const string oidMacs = "1.3.6.1.2.1.17.4.3.1.1"; // dot1dTpFdbAddress
        private const string oidBridgePorts = "1.3.6.1.2.1.17.4.3.1.2"; // dot1dTpFdbPort
        private const string oidMacsQ = "1.3.6.1.2.1.17.7.1.2.2.1.1"; // dot1qTpFdbAddress
        private const string oidBridgePortsQ = "1.3.6.1.2.1.17.7.1.2.2.1.2"; // dot1qTpFdbPort
        private const string oidMapping = "1.3.6.1.2.1.17.1.4.1.2"; // dot1dBasePortIfIndex

        /// <summary>
        /// Source of every Walk and Get in this class; set once by the constructor.
        /// </summary>
        private readonly SnmpProvider provider;

        public SnmpInterfaceScanner(SnmpProvider provider)
        {
            this.provider = provider;
        }

        /// <summary>
        /// Returns the interfaces from getInterfaces, each with connectedDevices and vlans set to
        /// new lists and filled, and with IpAddress and Mask set when the IP table names its index.
        /// Each VLAN costs three or four walks, plus the interface and IP tables; exceptions from
        /// the provider are not caught here.
        /// </summary>
        public List<InterfaceInfo> GetInterfaces()
        {

            // VLAN
            Dictionary<string, string> vlans = readTableByIndex(oidVLanNames, "");

            // Macs Physics connected
            Dictionary<ulong, string> macs = new Dictionary<ulong, string>();

            // Association Macs Physics - external interfaces of the device
            Dictionary<string, Dictionary<ulong, string>> portByVlan = new Dictionary<string, Dictionary<ulong, string>>();

            // Association Macs Physics - internal interfaces of the device
            Dictionary<string, Dictionary<string, string>> mappingPortByVlan = new Dictionary<string, Dictionary<string, string>>();


            // Per-VLAN path: keys are the last sub-identifier of each VLAN name row and values are
            // the names. Each VLAN's tables are stored under that key so the join below can look
            // them up.
            if (vlans.Count != 0)
            {
                for (int i = 0; i < vlans.Count; i++)
                {

                    KeyValuePair<string, string> vlan = vlans.ElementAt(i);

                    //Macs + port association
                    Dictionary<ulong, string> portMac = readTableByOid(oidMacs, vlan.Key);
                    lock (macs)
                    {
                        foreach (KeyValuePair<ulong, string> pair in portMac)
                        {
                            if (!macs.ContainsKey(pair.Key))
                            {
                                macs.Add(pair.Key, pair.Value);
                            }
                        }
                    }

                    // Port (local) + Interface (remote) association
                    Dictionary<ulong, string> portToIfIndex = readTableByOid(oidBridgePorts, vlan.Key);
                    // An empty classic bridge table makes this retry the MAC-to-port rows from the
                    // Q-bridge table; its index also ends in the MAC, so readTableByOid keys it
                    // the same way.
                    if (portToIfIndex.Count <= 0)
                    {
                        portToIfIndex = readTableByOid(oidBridgePortsQ, vlan.Key);
                    }
                    lock (portByVlan)
                    {
                        portByVlan.Add(vlan.Key, portToIfIndex);
                    }

                    //Interface (local) + port (internal) association
                    Dictionary<string, string> mappingPort = readTableByIndex(oidMapping, vlan.Key);
                    lock (mappingPortByVlan)
                    {
                        mappingPortByVlan.Add(vlan.Key, mappingPort);
                    }
                }
            }
            else
            {

                // Pseudo VLAN with a null name: the join loop below then runs once over the
                // default-context tables, attaches no VLAN name, and the bitmap pass at the end is
                // triggered.
                vlans.Add("1", null);

                // Same tables as the per-VLAN path, but walked with an empty vlan argument.
                Dictionary<ulong, string> portToIfIndex = readTableByOid(oidBridgePorts, "");
                if (portToIfIndex.Count <= 0)
                {
                    portToIfIndex = readTableByOid(oidBridgePortsQ, "");
                }
                portByVlan.Add("1", portToIfIndex);

                // Macs
                Dictionary<ulong, string> portMac = readTableByOid(oidMacs, "");
                if (portMac.Count > 0)
                {
                    foreach (KeyValuePair<ulong, string> pair in portMac)
                    {
                        if (!macs.ContainsKey(pair.Key))
                        {
                            macs.Add(pair.Key, pair.Value);
                        }
                    }
                }
                else
                {
                    // With no MAC address table, the MACs are rebuilt from the forwarding table's
                    // keys and formatted by macLongToString.
                    foreach (KeyValuePair<ulong, string> pair in portToIfIndex)
                    {
                        if (!macs.ContainsKey(pair.Key))
                        {
                            macs.Add(pair.Key, macLongToString(pair.Key));
                        }
                    }
                }

                Dictionary<string, string> mappingPort = readTableByIndex(oidMapping, "");
                mappingPortByVlan.Add("1", mappingPort);
            }


            // global Interfaces
            List<InterfaceInfo> interfaces = getInterfaces();

            // IPs
            List<IPInfo> ips = getIPs();


            // The join runs per interface; the lists are created here, so the bitmap pass further
            // down appends to lists that already hold the per-VLAN results.
            foreach (InterfaceInfo interf in interfaces)
            {

                interf.connectedDevices = new List<string>();
                interf.vlans = new List<string>();

                foreach (KeyValuePair<string, string> vlan in vlans)
                {
                    foreach (KeyValuePair<ulong, string> macport in portByVlan[vlan.Key])
                    {
                        if (mappingPortByVlan.ContainsKey(vlan.Key) == false) continue;
                        // A forwarding row counts for this interface when its bridge port maps to
                        // this interface's Index in the same VLAN and its MAC has an address
                        // string. Example: MAC key M on bridge port "5", with mapping "5" -> "10",
                        // means the interface with Index "10" gets macs[M].
                        if (mappingPortByVlan[vlan.Key].ContainsKey(macport.Value) && macs.ContainsKey(macport.Key) && mappingPortByVlan[vlan.Key][macport.Value] == interf.Index)
                        {
                            // Checks no duplicates
                            bool exists = interfaces.Any(interf2 => interf2.PhysAddress == macs[macport.Key]);
                            // A MAC whose string equals any interface's PhysAddress is not listed
                            // as a connected device.
                            if (!exists)
                            {
                                interf.connectedDevices.Add(macs[macport.Key]);
                            }
                            // Vlans
                            if (vlan.Value != null && !interf.vlans.Contains(vlan.Value))
                            {
                                interf.vlans.Add(vlan.Value);
                            }
                        }
                    }
                }

                // IP
                foreach (IPInfo ip in ips)
                {
                    // If several IP rows share this index, the last one in table order wins.
                    if (ip.IfIndex == interf.Index)
                    {
                        interf.IpAddress = ip.IP;
                        interf.Mask = ip.SubNet;
                    }
                }


            }

            // Holds after the pseudo-VLAN path; VLAN membership then comes from per-VLAN port
            // bitmaps instead of the forwarding tables.
            if (vlans.Count == 1 && vlans.Values.First() == null)
            {

                // vlans is replaced by a map from VLAN number (last sub-identifier) to name, used
                // only to label the bitmap rows below.
                vlans = readTableByIndex("1.3.6.1.2.1.17.7.1.4.3.1.1", "");
                // Each row maps a VLAN number to a space-separated string of hex bytes, one bit
                // per port.
                Dictionary<string, string> tabPorts = readTableByIndex("1.3.6.1.2.1.17.7.1.4.2.1.4", "");
                foreach (KeyValuePair<string, string> kp in tabPorts)
                {
                    string vlan = "";
                    if (vlans.ContainsKey(kp.Key))
                    {
                        vlan = vlans[kp.Key];
                    }
                    else
                    {
                        // A VLAN without a name row is labelled "Vlan " plus its number, e.g.
                        // "Vlan 20".
                        vlan = "Vlan " + kp.Key;
                    }
                    // The trim and single-space split expect hex bytes separated by one space;
                    // byte.Parse throws on any other token.
                    String[] hexvalues = kp.Value.Trim().Split(' ');
                    for (int i = 0; i < hexvalues.Length; i++)
                    {
                        byte b = byte.Parse(hexvalues[i], System.Globalization.NumberStyles.HexNumber);
                        for (int j = 0; j < 8; j++)
                        {
                            // Bits are read most significant first, so bit j of byte i is port
                            // i*8+j+1. Example: "80 40" sets port 1 (0x80 with i=0, j=0) and port
                            // 10 (0x40 with i=1, j=1).
                            if ((b & (1 << (7 - j))) != 0)
                            {
                                string portToCheck = (i * 8 + j + 1).ToString();
                                foreach (InterfaceInfo interf in interfaces)
                                {
                                    // The port number is compared directly with the interface
                                    // Index string, so port 10 matches Index "10".
                                    if (interf.Index == portToCheck)
                                    {
                                        interf.vlans.Add(vlan);
                                    }
                                }

                            }
                        }
                    }
                }
            }


            return interfaces;
        }

        // Read all interfaces
        private List<InterfaceInfo> getInterfaces()
        {
            // Column 1 of the table rooted at oidInterfaces gives the Index of each interface;
            // list order fixes each interface's position for all the reads below.
            List<string> tabIndex = readTable("1.3.6.1.2.1.2.2.1.1", 20);
            List<InterfaceInfo> interfaces = tabIndex.Select(index => new InterfaceInfo { Index = index }).ToList();

            int nb = interfaces.Count;
            // With no rows, a single Get on the column-6 object with an empty suffix is tried. Its
            // value is kept as a lone interface with only PhysAddress set, unless it is blank or
            // the text "null".
            if (nb <= 0)
            {
                String mac = Convert.ToString(provider.Get("1.3.6.1.2.1.2.2.1.6", ""));
                if (!string.IsNullOrWhiteSpace(mac) && mac.Trim().ToLowerInvariant() != "null")
                {
                    interfaces.Add(new InterfaceInfo { PhysAddress = mac });
                }
                return interfaces;
            }

            // Every column below is matched to interfaces by list position, not by OID index, so
            // it relies on each walk returning rows in the same order. Values past the interface
            // count are dropped, and missing ones leave the field null.
            List<string> descriptions = readTable("1.3.6.1.2.1.2.2.1.2", nb);
            for (int i = 0; i < descriptions.Count; i++)
            {
                if (i < interfaces.Count)
                {
                    //Description
                    interfaces[i].Descr = descriptions[i];
                }
            }

            List<string> types = readTable("1.3.6.1.2.1.2.2.1.3", nb);
            for (int i = 0; i < types.Count; i++)
            {
                if (i < interfaces.Count)
                {
                    //Type
                    interfaces[i].Type = types[i];
                }
            }

            List<string> mtus = readTable("1.3.6.1.2.1.2.2.1.4", nb);
            for (int i = 0; i < mtus.Count; i++)
            {
                //MTU
                if (i < interfaces.Count)
                {
                    interfaces[i].MTU = mtus[i];
                }
            }

            List<string> speeds = readTable("1.3.6.1.2.1.2.2.1.5", nb);
            for (int i = 0; i < speeds.Count; i++)
            {
                if (i < interfaces.Count)
                {
                    //Speed
                    interfaces[i].Speed = speeds[i];
                }
            }

            List<string> macs = readTable("1.3.6.1.2.1.2.2.1.6", nb);
            for (int i = 0; i < macs.Count; i++)
            {
                if (i < interfaces.Count)
                {
                    //MAC
                    interfaces[i].PhysAddress = macs[i];
                }
            }

            List<string> admins = readTable("1.3.6.1.2.1.2.2.1.7", nb);
            for (int i = 0; i < admins.Count; i++)
            {
                if (i < interfaces.Count)
                {
                    //Admin status
                    interfaces[i].AdminStatus = admins[i];
                }
            }

            List<string> operstats = readTable("1.3.6.1.2.1.2.2.1.8", nb);
            for (int i = 0; i < operstats.Count; i++)
            {
                if (i < interfaces.Count)
                {
                    //Oper status
                    interfaces[i].OperStatus = operstats[i];
                }
            }



            /******************/
            /* 1.3.6.1.2.1.31 */
            /******************/

            List<string> alias = readTable("1.3.6.1.2.1.31.1.1.1.18", nb);
            // These two columns come from the table rooted at oidInterfacesExtension and are
            // matched by position like the rest.
            for (int i = 0; i < alias.Count; i++)
            {
                if (i < interfaces.Count)
                {
                    //Alias
                    interfaces[i].Alias = alias[i];
                }
            }



            List<string> names = readTable("1.3.6.1.2.1.31.1.1.1.1", nb);
            for (int i = 0; i < names.Count; i++)
            {

                if (i < interfaces.Count)
                {
                    //Name
                    interfaces[i].Name = names[i];
                }

            }

            foreach (InterfaceInfo interf in interfaces)
            {
                // Interfaces whose walked PhysAddress reads "00 01 00 00 00 00" get a direct Get
                // on column 6 with their Index appended, and that result replaces it.
                if (interf.PhysAddress == "00 01 00 00 00 00")
                {
                    var val = provider.Get("1.3.6.1.2.1.2.2.1.6." + interf.Index, "");
                    interf.PhysAddress = val.ToString();
                }
            }

            return interfaces;
        }


        // Read inet IP addr labels
        private List<IPInfo> getIPs()
        {
            // Column 1 lists the addresses; columns 2 and 3 are paired with them by position to
            // give each row's ifIndex and mask.
            List<string> ip_list = readTable("1.3.6.1.2.1.4.20.1.1", 20);
            List<IPInfo> ips = ip_list.Select(ip1 => new IPInfo { IP = ip1 }).ToList();

            List<string> ifindexes = readTable("1.3.6.1.2.1.4.20.1.2", ips.Count);
            for (int i = 0; i < ifindexes.Count; i++)
            {
                ips[i].IfIndex = ifindexes[i];
            }

            List<string> subnets = readTable("1.3.6.1.2.1.4.20.1.3", ips.Count);
            for (int i = 0; i < subnets.Count; i++)
            {
                //Subnet mask
                ips[i].SubNet = subnets[i];

            }
            return ips;
        }

        /// <summary>
        /// One row of the IP address table, held as strings; ToString shows the address.
        /// </summary>
        private class IPInfo
        {
            public string IP { get; set; }
            public string SubNet { get; set; }
            public string IfIndex { get; set; }

            public override string ToString()
            {
                return IP;
            }
        }

        /// <summary>
        /// Walks under oid with an empty vlan argument and keeps only the values, as strings, in
        /// enumeration order. The OIDs are dropped, so callers pair columns by position.
        /// </summary>
        private List<string> readTable(string oid, int expectedSize = 20)
        {
            return provider.Walk(oid, "", expectedSize).Values.Select(value => value.ToString()).ToList();
        }

        /// <summary>
        /// Keys each value by the last sub-identifier of its OID, e.g. ...1.4.1.2.5 gives key "5".
        /// Two rows ending in the same sub-identifier make Dictionary.Add throw.
        /// </summary>
        private Dictionary<string, string> readTableByIndex(string oid, string vlan = "")
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (KeyValuePair<Oid, AsnType> pair in provider.Walk(oid, vlan, 20))
            {
                uint[] uid = pair.Key.ToArray();
                values.Add(uid[uid.Length - 1].ToString(), pair.Value.ToString());
            }
            return values;
        }

        /// <summary>
        /// Keys each value by a MAC packed from the last six sub-identifiers. Rows with four or
        /// fewer sub-identifiers are skipped, and a repeated MAC keeps its first value.
        /// </summary>
        private Dictionary<ulong, string> readTableByOid(string oid, string vlan = "")
        {
            Dictionary<ulong, string> values = new Dictionary<ulong, string>();
            foreach (KeyValuePair<Oid, AsnType> pair in provider.Walk(oid, vlan, 20))
            {
                uint[] uid = pair.Key.ToArray();
                if (uid.Length > 4)
                {
                    ulong mac = macArrayToLong(uid);
                    if (!values.ContainsKey(mac))
                    {
                        values.Add(mac, pair.Value.ToString());
                    }
                }
            }
            return values;
        }

        /// <summary>
        /// Packs the last six sub-identifiers big-endian into 48 bits, e.g. ...0.26.43.60.77.94
        /// gives 0x001A2B3C4D5E.
        /// </summary>
        private static ulong macArrayToLong(uint[] uid)
        {
            ulong mac = ((ulong)uid[uid.Length - 6] << 40) + ((ulong)uid[uid.Length - 5] << 32) + ((ulong)uid[uid.Length - 4] << 24) + ((ulong)uid[uid.Length - 3] << 16) + ((ulong)uid[uid.Length - 2] << 8) + uid[uid.Length - 1];
            return mac;
        }

        /// <summary>
        /// Emits bytes from least significant upward, each in uppercase hex without padding,
        /// prepended with a colon. Example: 0x001A2B3C4D5E gives "1A:2B:3C:4D:5E"; the zero top
        /// byte is dropped because the loop stops once mac is 0. A byte 0x0A prints as "A", and 0
        /// gives an empty string.
        /// </summary>
        private static string macLongToString(ulong mac)
        {
            string str = "";
            while (mac > 0)
            {
                str = ((int)(mac & 0xFF)).ToString("X") + ':' + str;
                mac >>= 8;
            }
            // Removes the colon left after the lowest byte, which was the first one written.
            str = str.TrimEnd(':');
            return str;
        }

        private static void mergeInto(List<string> into, List<string> from)
        {
            for (int i = 0; i < from.Count; i++)
            {
                if (i >= into.Count)
                {
                    into.Add(from[i]);
                }
                else if (string.IsNullOrWhiteSpace(into[i]) || into[i].Trim().ToLowerInvariant() == "null")
                {
                    into[i] = from[i];
                }
            }
        }

    }
}
