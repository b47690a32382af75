using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using SnmpSharpNet;
using System.Net;
using System.Management;
using System.Threading.Tasks;
using System.Threading;

namespace SNMPInfo
{
    public class Snmp
    {
        private List<DeviceInfo> infos;
        private List<IPInfo> ips;
        private Dictionary<string, string> macs;                                    //deviceIndex, mac adresses
        private Dictionary<string, Dictionary<string, string>> map;                 //forwardingIndex (key), deviceIndex (value) [for each vlan id]
        private Dictionary<string, string> names;
        private Dictionary<string, Dictionary<string, string>> ports;               //bridgeport (key), deviceIndex (value)
        private Dictionary<string, string> vlanNames;
        private Dictionary<string, string> vlans;
        private Dictionary<string, List<string>> vlansWMacs;                        //vlanid, list<mac addresses>
        private int timeout;
        private Printer debugPrinter;
        const int retries = 3;

        public delegate void Printer(string text, int indent = 0);

        public SNMPInfo GetInfo(string ip, string comm, Printer debugPrinter, int timeout)
        {
            DateTime start = DateTime.Now;
            this.timeout = timeout;
            this.debugPrinter = debugPrinter;
            List<MACAddress> result = new List<MACAddress>();

            debugPrinter("Starting interface scan");


            debugPrinter("Scanning vlans");
            vlans = getVLANS(ip, comm);
            debugPrinter("Found " + vlans.Count + " vlans");
            debugPrinter("");

            //Get the mac addresses, ports and mapping from the vlans in the switch if any exist
            macs = new Dictionary<string, string>();
            vlansWMacs = new Dictionary<string, List<string>>();
            ports = new Dictionary<string, Dictionary<string, string>>();
            map = new Dictionary<string, Dictionary<string, string>>();
            if (vlans.Count > 0)
            {
                // VLANs are queried in parallel. Every write to the shared dictionaries is done
                // under a lock on that dictionary, because Dictionary is not thread-safe.
                Parallel.For(0, vlans.Count,
                                 i =>
                                 {
                                     // ElementAt walks the dictionary from the start, so each
                                     // iteration costs O(i). The vlans dictionary is only read
                                     // inside the loop, never modified.
                                     var kvp = vlans.ElementAt(i);

                                     // Only VLANs whose state value is "1" are queried. Others get
                                     // no entry in ports, map or vlansWMacs.
                                     if (kvp.Value.Equals("1"))
                                     {
                                         lock (vlansWMacs)
                                             vlansWMacs.Add(kvp.Key, new List<string>());

                                         debugPrinter("Getting macs for vlan " + kvp.Key);
                                         Dictionary<string, string> mm = getMacs(ip, comm, kvp.Key);
                                         debugPrinter("Found " + mm.Count + " macs for vlan " + kvp.Key);
                                         lock (vlansWMacs)
                                             foreach (KeyValuePair<string, string> kvp2 in mm)
                                             {
                                                 vlansWMacs[kvp.Key].Add(kvp2.Value);
                                             }
                                         // Only the first VLAN to report a forwarding key stores
                                         // its MAC. Later duplicates are ignored rather than
                                         // throwing on Add.
                                         if (mm.Count > 0)
                                             lock (macs)
                                                 foreach (KeyValuePair<string, string> kvp2 in mm)
                                                 {
                                                     if (!macs.ContainsKey(kvp2.Key))
                                                         macs.Add(kvp2.Key, kvp2.Value);
                                                 }

                                         debugPrinter("Getting ports for vlan " + kvp.Key);
                                         Dictionary<string, string> p = getBridgePorts(ip, comm, kvp.Key);
                                         debugPrinter("Found " + p.Count + " ports for vlan " + kvp.Key);
                                         lock (ports)
                                             ports.Add(kvp.Key, p);

                                         debugPrinter("Getting mapping for vlan " + kvp.Key);
                                         Dictionary<string, string> m = getMapping(ip, comm, kvp.Key);
                                         debugPrinter("Found " + m.Count + " mappings for vlan " + kvp.Key);
                                         lock (map)
                                             map.Add(kvp.Key, m);
                                     }
                                 });
            }
            else //Else just do it once without a vlan in the community string to get the non-vlan versions
            {
                vlansWMacs.Add("1", new List<string>());

                debugPrinter("Getting macs");
                Dictionary<string, string> mm = getMacs(ip, comm, "");
                debugPrinter("Found " + mm.Count + " macs");
                foreach (KeyValuePair<string, string> kvp2 in mm)
                {
                    vlansWMacs["1"].Add(kvp2.Value);
                }
                if (mm.Count > 0)
                    foreach (KeyValuePair<string, string> kvp2 in mm)
                    {
                        if (!macs.ContainsKey(kvp2.Key))
                            macs.Add(kvp2.Key, kvp2.Value);
                    }

                debugPrinter("Getting ports");
                Dictionary<string, string> p = getBridgePorts(ip, comm, "");
                debugPrinter("Found " + p.Count + " ports");
                lock (ports)
                    ports.Add("1", p);

                debugPrinter("Getting mapping");
                Dictionary<string, string> m = getMapping(ip, comm, "");
                debugPrinter("Found " + m.Count + " mappings");
                lock (map)
                    map.Add("1", m);
            }
            debugPrinter("");

            //Get the Vlan names, interface names and ip addresses
            debugPrinter("Getting vlan names");
            debugPrinter("Getting if names,");
            debugPrinter("Getting ips");
            // These four queries are independent, so they run at the same time. Each thread
            // swallows its own exceptions, which leaves its field unset (and possibly null) when
            // that query fails.
            Thread tvlannames = new Thread(() => {
                try
                {
                    vlanNames = getVLANNames(ip, comm);
                    // When no names are returned, the single key "1" gets "default" so the
                    // fallback VLAN "1" above still gets a name.
                    if (vlanNames.Count == 0)
                        vlanNames.Add("1", "default");
                    debugPrinter("Found " + vlanNames.Count + " vlan names.");
                }
                catch
                {
                }
            }
            );
            Thread tifnames = new Thread(() => {
                try
                {
                    names = getNames(ip, comm);
                    debugPrinter("Found " + names.Count + " if names.");
                }
                catch
                {
                }
            }
            );
            Thread tips = new Thread(() => {
                try
                {
                    ips = getIPs(ip, comm);
                    debugPrinter("Found " + ips.Count + " ips.");
                }
                catch
                {
                }
            }
            );
            Thread tif = new Thread(() => {
                try
                {
                    infos = getInterfaces(ip, comm) ?? new List<DeviceInfo>();
                }
                catch
                {
                    infos = new List<DeviceInfo>();
                }
            }
            );
            tvlannames.Start();
            tifnames.Start();
            tips.Start();
            tif.Start();
            tvlannames.Join();
            tifnames.Join();
            tips.Join();
            tif.Join();
            debugPrinter("");

            //Assuming we're using vlans verything gets matched by the index of the device we request
            //The idea is to combine all the information we've gotten into one usefull object
            debugPrinter("Matching ports and ips");
            // infos, ips, names and vlanNames are only read once all four threads have been
            // joined.
            foreach (DeviceInfo i in infos)
            {
                IPInfo info = ips.Where(dev => dev.IfIndex == i.Index).FirstOrDefault();
                if (info != null)
                {
                    i.IpAddress = info.IP;
                    i.Mask = info.SubNet;
                }
            }

            debugPrinter("Matching everything else");
            foreach (KeyValuePair<string, string> mac in macs)
            {
                //Get a list of all vlans that has been assigned to a mac address
                List<string> vls = new List<string>();
                foreach (KeyValuePair<string, List<string>> kpv in vlansWMacs)
                {
                    if (kpv.Value.Contains(mac.Value))
                        vls.Add(kpv.Key);
                }

                //Match every vlan name to a port
                string vlanNames = string.Empty;
                foreach (string s in vls)
                {
                    if (this.vlanNames.ContainsKey(s))
                    {
                        if (vlanNames != string.Empty)
                        {
                            vlanNames += ", " + this.vlanNames[s];
                        }
                        else
                        {
                            vlanNames = this.vlanNames[s];
                        }
                    }
                }

                // Ports and mapping come only from the first VLAN the MAC was seen in. If the MAC
                // appears in several VLANs, the tables of the others are never consulted.
                Dictionary<string, string> inports = vls.Count > 0 && ports.ContainsKey(vls.FirstOrDefault()) ? ports[vls.FirstOrDefault()] : null;
                Dictionary<string, string> inmap = vls.Count > 0 && map.ContainsKey(vls.FirstOrDefault()) ? map[vls.FirstOrDefault()] : null;

                // The chain runs from the forwarding key to the bridge port (inports), then to the
                // interface index (inmap), then to the DeviceInfo. If any link is missing, the MAC
                // is still reported, just without an interface or a VLAN.
                if (inports != null && inmap != null)
                    if (inports.ContainsKey(mac.Key))
                        if (inmap.ContainsKey(inports[mac.Key]))
                        {
                            DeviceInfo inf = infos.Where(dev => dev.Index.Equals(inmap[inports[mac.Key]])).FirstOrDefault(); ;
                            if (inf != null)
                            {
                                result.Add(new MACAddress() { MAC = mac.Value, ifIndex = inmap[inports[mac.Key]], VlanName = vlanNames });
                                if (infos[infos.IndexOf(inf)].Macaddress == string.Empty)
                                {
                                    infos[infos.IndexOf(inf)].Macaddress = "[" + mac.Value + "]";
                                }
                                else
                                {
                                    infos[infos.IndexOf(inf)].Macaddress = infos[infos.IndexOf(inf)].Macaddress + " [" + mac.Value + "]";
                                }

                                if (infos[infos.IndexOf(inf)].VlanNames == string.Empty)
                                {
                                    infos[infos.IndexOf(inf)].VlanNames = "[" + vlanNames + "]";
                                }
                                else
                                {
                                    infos[infos.IndexOf(inf)].VlanNames = infos[infos.IndexOf(inf)].VlanNames + " [" + vlanNames + "]";
                                }
                            }
                            // continue skips the bare add below. A MAC whose chain resolves but
                            // matches no interface in infos is therefore left out of result
                            // entirely.
                            continue;
                        }
                result.Add(new MACAddress() { MAC = mac.Value });
            }

            //Match any uplinks
            List<DeviceInfo> iface = infos;
            debugPrinter("");
            debugPrinter("Removing loops");
            // This drops every MAC that equals an interface's own PhysAddress. Both strings must
            // be formatted the same way for this to match.
            foreach (DeviceInfo di in iface)
            {
                int count = result.Count;
                while (count-- > 0)
                    if (result[count].MAC == di.PhysAddress)
                    {
                        debugPrinter("Loop found");
                        result.RemoveAt(count);
                    }
            }

            debugPrinter("Checking for uplinks");
            foreach (DeviceInfo di in iface)
            {
                int c = 0;
                foreach (MACAddress maca in result)
                {
                    if (maca.ifIndex == di.Index && UplinkMacValid(maca.MAC))
                        c++;
                }
                // A port with four or more MACs counts as an uplink, and MACs with a
                // virtual-machine prefix are not counted. For example, three physical MACs plus
                // ten VM MACs leaves the port not an uplink.
                if (c > 3)
                {
                    debugPrinter("Uplink found");
                    di.IsUplink = true;
                    // Walks backwards so RemoveAt does not shift entries that have not been
                    // checked yet. This removes all MACs on the port, including the virtual ones.
                    for (int i = result.Count - 1; i > -1; i--)
                    {
                        if (result[i].ifIndex == di.Index)
                        {
                            result.RemoveAt(i);
                        }
                    }
                }
                else
                    di.IsUplink = false;
            }

            //Print the time
            debugPrinter("Done in " + (DateTime.Now - start) + ".");
            debugPrinter("");

            return new SNMPInfo() { MACAdresses = result, AllInterfaces = iface };
        }

        /// <summary>
        /// Returns false for empty input and for MACs with a listed virtual-machine prefix, so such
        /// MACs do not count toward the uplink threshold. Spaces are turned into colons, so "00 50
        /// 56 ..." is matched the same way as "00:50:56...".
        /// </summary>
        private bool UplinkMacValid(string mac)
        {
            if (string.IsNullOrWhiteSpace(mac))
            {
                return false;
            }
            mac = mac.Trim();
            mac = mac.Replace(" ", ":");
            return
            //Vmware server/ws
            !mac.ToUpperInvariant().StartsWith("00:50:56")//ESX Server VM's
            && !mac.ToUpperInvariant().StartsWith("00:0C:29")//VmWare Server/Ws VM's
            && !mac.ToUpperInvariant().StartsWith("00:05:69")//VmWare VM's
            && !mac.ToUpperInvariant().StartsWith("00:03:FF")//MAC Adresses beginning with 00:03:FF (random)
            && !mac.ToUpperInvariant().StartsWith("00:15:5D")//Hyper-V
            && !mac.ToUpperInvariant().StartsWith("00:1C:42")//Parallels VM's
            && !mac.ToUpperInvariant().StartsWith("00:0F:4B")//Virtual Iron VM's
            && !mac.ToUpperInvariant().StartsWith("00:16:3E")//Xen or Oracle VM's
            && !mac.ToUpperInvariant().StartsWith("08:00:27");//VirtualBox VM's
        }

        private List<DeviceInfo> getInterfaces(string ip, string comm)
        {
            // Returns null when either ip or comm is empty, so callers must handle null.
            if (!ip.Equals(string.Empty) && !comm.Equals(String.Empty))
            {
                List<DeviceInfo> list = new List<DeviceInfo>();

                // SNMP community name
                OctetString community = new OctetString(comm);

                // Define agent parameters class
                AgentParameters param = new AgentParameters(community);

                // Set SNMP version to 1 (or 2)
                param.Version = CurrentSnmpVersion;

                // Construct the agent address object
                // IpAddress class is easy to use here because
                // it will try to resolve constructor parameter if it doesn't
                // parse to an IP address
                IpAddress agent = new IpAddress(ip);

                // Construct target
                UdpTarget target = new UdpTarget((IPAddress)agent, 161, timeout, 3);

                debugPrinter("Getting interfaces");
                List<string> devices = getByOid(param, target, "1.3.6.1.2.1.2.2.1.1");
                // Only numeric indexes become entries, yet the count printed below is the raw
                // count from the walk.
                foreach (string dev in devices)
                {
                    int d;
                    if (int.TryParse(dev, out d))
                        list.Add(new DeviceInfo() { Index = dev });
                }
                debugPrinter("Found " + devices.Count + " interfaces");

                //Delegate to get descriptions for each interface
                Thread tdes = new Thread(() =>
                {
                    try
                    {
                        debugPrinter("Getting descriptions");
                        // Each thread makes its own local UdpTarget because they all run at once.
                        // getByOid closes it when the walk ends.
                        UdpTarget t = new UdpTarget((IPAddress)agent, 161, timeout, 3);
                        List<string> des = getByOid(param, t, "1.3.6.1.2.1.2.2.1.2");
                        debugPrinter("Found " + des.Count + " descriptions");
                        // Column values are matched to interfaces by position, not by index. This
                        // assumes every column walk returns its rows in the same order and the
                        // same number of rows as the index walk. Extra values are dropped.
                        for (int i = 0; i < des.Count; i++)
                        {
                            if (i < list.Count)
                            {
                                list[i].Descr = des[i];
                            }
                        }
                    }
                    catch
                    {

                    }
                }
                );

                //Delegate to get types for each interface
                Thread ttype = new Thread(() =>
                {
                    try
                    {
                        debugPrinter("Getting types");
                        UdpTarget t = new UdpTarget((IPAddress)agent, 161, timeout, 3);
                        List<string> types = getByOid(param, t, "1.3.6.1.2.1.2.2.1.3");
                        debugPrinter("Found " + types.Count + " types");
                        for (int i = 0; i < types.Count; i++)
                        {
                            if (i < list.Count)
                            {
                                list[i].Type = types[i];
                            }
                        }
                    }
                    catch
                    {

                    }
                }
                );

                //Delegate to get mtus for each interface
                Thread tmtu = new Thread(() =>
                {
                    try
                    {
                        debugPrinter("Getting mtus");
                        UdpTarget t = new UdpTarget((IPAddress)agent, 161, timeout, 3);
                        List<string> mtus = getByOid(param, t, "1.3.6.1.2.1.2.2.1.4");
                        debugPrinter("Found " + mtus.Count + " mtus");
                        for (int i = 0; i < mtus.Count; i++)
                        {
                            if (i < list.Count)
                            {
                                list[i].MTU = mtus[i];
                            }
                        }
                    }
                    catch
                    {

                    }
                }
                );

                //Delegate to get speeds for each interface
                Thread tspeed = new Thread(() =>
                {
                    try
                    {
                        debugPrinter("Getting speeds");
                        UdpTarget t = new UdpTarget((IPAddress)agent, 161, timeout, 3);
                        List<string> speeds = getByOid(param, t, "1.3.6.1.2.1.2.2.1.5");
                        debugPrinter("Found " + speeds.Count + " speeds");
                        for (int i = 0; i < speeds.Count; i++)
                        {
                            if (i < list.Count)
                            {
                                list[i].Speed = speeds[i];
                            }
                        }
                    }
                    catch
                    {

                    }
                }
                );

                //Delegate to get macs for each interface
                Thread tmacs = new Thread(() =>
                {
                    try
                    {
                        debugPrinter("Getting macs");
                        UdpTarget t = new UdpTarget((IPAddress)agent, 161, timeout, 3);
                        List<string> macs = getByOid(param, t, "1.3.6.1.2.1.2.2.1.6");
                        debugPrinter("Found " + macs.Count + " macs");
                        for (int i = 0; i < macs.Count; i++)
                        {
                            if (i < list.Count)
                            {
                                list[i].PhysAddress = macs[i];
                            }
                        }
                    }
                    catch
                    {

                    }
                }
                );

                //Delegate to get adminstatus for each interface
                Thread tadmin = new Thread(() =>
                {
                    try
                    {
                        debugPrinter("Getting adminstatus");
                        UdpTarget t = new UdpTarget((IPAddress)agent, 161, timeout, 3);
                        List<string> adminstatuses = getByOid(param, t, "1.3.6.1.2.1.2.2.1.7");
                        debugPrinter("Found " + adminstatuses.Count + " adminstatus");
                        for (int i = 0; i < adminstatuses.Count; i++)
                        {
                            if (i < list.Count)
                            {
                                list[i].AdminStatus = adminstatuses[i];
                            }
                        }
                    }
                    catch
                    {

                    }
                }
                );

                //Delegate to get status for each interface
                Thread tstatus = new Thread(() =>
                {
                    try
                    {
                        debugPrinter("Getting status");
                        UdpTarget t = new UdpTarget((IPAddress)agent, 161, timeout, 3);
                        List<string> statuses = getByOid(param, t, "1.3.6.1.2.1.2.2.1.8");
                        debugPrinter("Found " + statuses.Count + " status");
                        for (int i = 0; i < statuses.Count; i++)
                        {
                            if (i < list.Count)
                            {
                                list[i].OperStatus = statuses[i];
                            }
                        }
                    }
                    catch
                    {

                    }
                }
                );

                tdes.Start();
                ttype.Start();
                tmtu.Start();
                tspeed.Start();
                tmacs.Start();
                tadmin.Start();
                tstatus.Start();

                tdes.Join();
                ttype.Join();
                tmtu.Join();
                tspeed.Join();
                tmacs.Join();
                tadmin.Join();
                tstatus.Join();

                target.Close();

                return list;
            }
            return null;
        }

        private Dictionary<string, string> getMacs(string ip, string comm, string vlan)
        {
            // Appending "@vlan" to the community asks the agent for that VLAN's bridge tables. An
            // empty vlan string queries without a VLAN context.
            if (vlan.Length > 0)
                comm += "@" + vlan;

            // SNMP community name
            OctetString community = new OctetString(comm);

            // Define agent parameters class
            AgentParameters param = new AgentParameters(community);

            // Set SNMP version to 1 (or 2)
            param.Version = CurrentSnmpVersion;

            // Construct the agent address object
            // IpAddress class is easy to use here because
            // it will try to resolve constructor parameter if it doesn't
            // parse to an IP address
            IpAddress agent = new IpAddress(ip);

            // Construct target
            UdpTarget target = new UdpTarget((IPAddress)agent, 161, timeout, 3);
            return getFMapByOid(param, target, "1.3.6.1.2.1.17.4.3.1.1");
        }

        private Dictionary<string, string> getVLANS(string ip, string comm)
        {
            OctetString community = new OctetString(comm);

            // Define agent parameters class
            AgentParameters param = new AgentParameters(community);

            // Set SNMP version to 1 (or 2)
            param.Version = CurrentSnmpVersion;

            // Construct the agent address object
            // IpAddress class is easy to use here because
            // it will try to resolve constructor parameter if it doesn't
            // parse to an IP address
            IpAddress agent = new IpAddress(ip);

            // Construct target
            UdpTarget target = new UdpTarget((IPAddress)agent, 161, timeout, 3);
            return getMapByOid(param, target, "1.3.6.1.4.1.9.9.46.1.3.1.1.2");
        }

        private Dictionary<string, string> getVLANNames(string ip, string comm)
        {
            OctetString community = new OctetString(comm);

            // Define agent parameters class
            AgentParameters param = new AgentParameters(community);

            // Set SNMP version to 1 (or 2)
            param.Version = CurrentSnmpVersion;

            // Construct the agent address object
            // IpAddress class is easy to use here because
            // it will try to resolve constructor parameter if it doesn't
            // parse to an IP address
            IpAddress agent = new IpAddress(ip);

            // Construct target
            UdpTarget target = new UdpTarget((IPAddress)agent, 161, timeout, 3);
            return getMapByOid(param, target, "1.3.6.1.4.1.9.9.46.1.3.1.1.4");
        }

        private Dictionary<string, string> getNames(string ip, string comm)
        {
            OctetString community = new OctetString(comm);

            // Define agent parameters class
            AgentParameters param = new AgentParameters(community);

            // Set SNMP version to 1 (or 2)
            param.Version = CurrentSnmpVersion;

            // Construct the agent address object
            // IpAddress class is easy to use here because
            // it will try to resolve constructor parameter if it doesn't
            // parse to an IP address
            IpAddress agent = new IpAddress(ip);

            // Construct target
            UdpTarget target = new UdpTarget((IPAddress)agent, 161, timeout, 3);
            return getMapByOid(param, target, "1.3.6.1.2.1.31.1.1.1.1");
        }

        private Dictionary<string, string> getBridgePorts(string ip, string comm, string vlan)
        {
            if (vlan.Length > 0)
                comm += "@" + vlan;

            // SNMP community name
            OctetString community = new OctetString(comm);

            // Define agent parameters class
            AgentParameters param = new AgentParameters(community);

            // Set SNMP version to 1 (or 2)
            param.Version = CurrentSnmpVersion;

            // Construct the agent address object
            // IpAddress class is easy to use here because
            // it will try to resolve constructor parameter if it doesn't
            // parse to an IP address
            IpAddress agent = new IpAddress(ip);

            // Construct target
            UdpTarget target = new UdpTarget((IPAddress)agent, 161, timeout, 3);
            return getFMapByOid(param, target, "1.3.6.1.2.1.17.4.3.1.2");
        }

        private Dictionary<string, string> getMapping(string ip, string comm, string vlan)
        {
            if (vlan.Length > 0)
                comm += "@" + vlan;

            // SNMP community name
            OctetString community = new OctetString(comm);

            // Define agent parameters class
            AgentParameters param = new AgentParameters(community);

            // Set SNMP version to 1 (or 2)
            param.Version = CurrentSnmpVersion;

            // Construct the agent address object
            // IpAddress class is easy to use here because
            // it will try to resolve constructor parameter if it doesn't
            // parse to an IP address
            IpAddress agent = new IpAddress(ip);

            // Construct target
            UdpTarget target = new UdpTarget((IPAddress)agent, 161, timeout, 3);
            return getMapByOid(param, target, "1.3.6.1.2.1.17.1.4.1.2");
        }

        private List<IPInfo> getIPs(string ip, string comm)
        {
            List<IPInfo> list = new List<IPInfo>();

            // SNMP community name
            OctetString community = new OctetString(comm);

            // Define agent parameters class
            AgentParameters param = new AgentParameters(community);

            // Set SNMP version to 1 (or 2)
            param.Version = CurrentSnmpVersion;

            // Construct the agent address object
            // IpAddress class is easy to use here because
            // it will try to resolve constructor parameter if it doesn't
            // parse to an IP address
            IpAddress agent = new IpAddress(ip);

            // Construct target
            UdpTarget target = new UdpTarget((IPAddress)agent, 161, timeout, 3);
            List<string> ips = getByOid(param, target, "1.3.6.1.2.1.4.20.1.1");
            foreach (string ipp in ips)
                list.Add(new IPInfo() { IP = ipp });

            Thread tifindex = new Thread(() =>
            {
                try
                {
                    UdpTarget t = new UdpTarget((IPAddress)agent, 161, timeout, 3);
                    List<string> ifindexs = getByOid(param, t, "1.3.6.1.2.1.4.20.1.2");
                    // These are matched to list by position. If this walk returns more rows than
                    // the address walk, indexing past the end throws, the catch swallows it, and
                    // the later entries are left unset.
                    for (int i = 0; i < ifindexs.Count; i++)
                    {
                        list[i].IfIndex = ifindexs[i];
                    }
                    t.Close();
                }
                catch
                {

                }
            }
            );

            Thread tsubnet = new Thread(() =>
            {
                try
                {
                    UdpTarget t = new UdpTarget((IPAddress)agent, 161, timeout, 3);
                    List<string> subnets = getByOid(param, t, "1.3.6.1.2.1.4.20.1.3");
                    for (int i = 0; i < subnets.Count; i++)
                    {
                        list[i].SubNet = subnets[i];
                    }
                    t.Close();
                }
                catch
                {

                }
            }
            );

            tifindex.Start();
            tsubnet.Start();
            tifindex.Join();
            tsubnet.Join();

            target.Close();

            return list;
        }

        /// <summary>
        /// Walks the subtree under oid and returns its values in the order received. The walk stops
        /// on an error, on an empty reply, on a timeout, on leaving the subtree, or when the agent
        /// repeats an OID.
        /// </summary>
        private List<string> getByOid(AgentParameters param, UdpTarget target, string oid)
        {
            /* Define Oid that is the root of the MIB
                * tree you wish to retrieve*/
            Oid rootOid = new Oid(oid);

            int noval = 0;
            switch (target.Address.ToString())
            {
                case "203.0.113.10":
                    noval = 50;
                    break;
                case "192.168.1.251":
                    noval = 34;
                    break;
                case "203.0.113.11":
                    noval = 26;
                    break;
                case "203.0.113.12":
                    noval = 34;
                    break;
                case "203.0.113.13":
                    noval = 31;
                    break;
                default:
                    noval = 0;
                    break;
            }


            // DebugHack is only active for description walks against the listed agents. It prints
            // "-" whenever the number of values collected differs from the count expected for that
            // agent.
            bool DebugHack = noval > 0 && oid == "1.3.6.1.2.1.2.2.1.2";

            /* This Oid represents last Oid returned by
             * the SNMP agent */
            Oid lastOid = (Oid)rootOid.Clone();

            /* Pdu class used for all requests */
            Pdu pdu;

            // SNMPv1 has no GetBulk, so it steps one OID at a time with GetNext. v2 fetches up to
            // 20 rows per request.
            if (CurrentSnmpVersion == SnmpVersion.Ver1)
                pdu = new Pdu(PduType.GetNext);
            else
                pdu = new Pdu() { Type = PduType.GetBulk, MaxRepetitions = 20, NonRepeaters = 0 };
            List<string> isp = new List<string>();
            while (lastOid != null)
            {
                // When Pdu class is first constructed, RequestId is set to random
                // value. Subsequent calls should increment RequestId
                if (pdu.RequestId != 0)
                {
                    pdu.RequestId += 1;
                }

                // Clear Oids from the Pdu class.
                pdu.VbList.Clear();

                // Initialize request PDU with the last retrieved Oid
                pdu.VbList.Add(lastOid);

                /* Make SNMP request */
                SnmpPacket result = null;
                try
                {
                    // A timeout or a parse failure is turned into null, which ends the walk with
                    // whatever values were collected so far.
                    result = target.Request(pdu, param);
                }
                catch
                {
                    result = null;
                }

                /* If result is null then agent didn't reply or we couldn't
                 * parse the reply. */
                if (result != null)
                {
                    /* ErrorStatus other then 0 is an error returned by 
                        * the Agent - see SnmpConstants for error definitions */
                    if (result.Pdu.ErrorStatus != 0 || result.Pdu.VbCount <= 0)
                    {
                        // agent reported an error with the request
                        if (DebugHack)
                        {
                            Console.WriteLine("-");
                        }
                        lastOid = null;
                        break;
                    }
                    else
                    {
                        /* Walk through returned variable bindings */
                        foreach (Vb v in result.Pdu.VbList)
                        {
                            /* Check that retrieved Oid is "child" of the root OID */
                            if (rootOid.IsRootOf(v.Oid))
                            {
                                isp.Add(v.Value.ToString());
                                // A reply that repeats the OID just asked for ends the walk
                                // instead of looping forever.
                                if (lastOid == v.Oid)
                                {
                                    // Dodgy agent returns same oid over and over?
                                    if (DebugHack && isp.Count != noval)
                                    {
                                        Console.WriteLine("-");
                                    }
                                    lastOid = null;
                                }
                                else
                                {
                                    lastOid = v.Oid;
                                }

                            }
                            else
                            {
                                // we have reached the end of the requested
                                // MIB tree. Set lastOid to null and exit loop
                                lastOid = null;
                                if (DebugHack && isp.Count != noval)
                                {
                                    Console.WriteLine("-");
                                }
                            }
                            if (lastOid == null)
                            {
                                if (DebugHack && isp.Count != noval)
                                {
                                    Console.WriteLine("-");
                                }
                                break;
                            }
                        }
                    }
                }
                else
                {
                    lastOid = null;
                    if (DebugHack && isp.Count != noval)
                    {
                        Console.WriteLine("-");
                    }
                }
            }
            target.Close();
            if (DebugHack && isp.Count != noval)
            {
                Console.WriteLine("-");
            }
            return isp;
        }

        private Dictionary<string, string> getMapByOid(AgentParameters param, UdpTarget target, string oid)
        {
            Dictionary<string, string> isp = new Dictionary<string, string>();

            // Define Oid that is the root of the MIB
            // tree you wish to retrieve
            Oid rootOid = new Oid(oid);

            // This Oid represents last Oid returned by
            // the SNMP agent
            Oid lastOid = (Oid)rootOid.Clone();

            // Pdu class used for all requests
            Pdu pdu;

            if (CurrentSnmpVersion == SnmpVersion.Ver1)
                pdu = new Pdu(PduType.GetNext);
            else
                pdu = new Pdu() { Type = PduType.GetBulk, MaxRepetitions = 20, NonRepeaters = 0 };

            while (lastOid != null)
            {
                // When Pdu class is first constructed, RequestId is set to random
                // value. Subsequent calls should increment RequestId
                if (pdu.RequestId != 0)
                {
                    pdu.RequestId += 1;
                }

                // Clear Oids from the Pdu class.
                pdu.VbList.Clear();

                // Initialize request PDU with the last retrieved Oid
                pdu.VbList.Add(lastOid);

                // Make SNMP request
                SnmpPacket result = null;
                try
                {
                    result = target.Request(pdu, param);
                }
                catch
                {
                    result = null;
                }

                // If result is null then agent didn't reply or we couldn't
                // parse the reply.
                if (result != null)
                {
                    // ErrorStatus other then 0 is an error returned by 
                    // the Agent - see SnmpConstants for error definitions
                    if (result.Pdu.ErrorStatus != 0 || result.Pdu.VbCount <= 0)
                    {
                        // agent reported an error with the request
                        lastOid = null;
                        break;
                    }
                    else
                    {
                        // Walk through returned variable bindings
                        foreach (Vb v in result.Pdu.VbList)
                        {
                            // Check that retrieved Oid is "child" of the root OID
                            if (rootOid.IsRootOf(v.Oid))
                            {
                                uint[] u = v.Oid.ToArray();
                                // The key is the last sub-identifier of the returned OID and the
                                // value is the text of the returned value.
                                isp.Add(u[u.Length - 1].ToString(), v.Value.ToString());
                                // Only the last sub-identifier becomes the key. For example, the
                                // root 1.3.6.1.2.1.17.1.4.1.2 with the row ...1.2.7 gives key "7".
                                // A second row with the same last sub-identifier makes Add throw,
                                // and that exception leaves this method.
                                lastOid = (lastOid == v.Oid ? null : v.Oid); // Hack
                            }
                            else
                            {
                                // we have reached the end of the requested
                                // MIB tree. Set lastOid to null and exit loop
                                lastOid = null;
                            }

                            if (lastOid == null)
                            {
                                break;
                            }
                        }
                    }
                }
                else
                {
                    lastOid = null;
                }
            }
            target.Close();
            return isp;
        }

        private Dictionary<string, string> getFMapByOid(AgentParameters param, UdpTarget target, string oid)
        {
            Dictionary<string, string> isp = new Dictionary<string, string>();

            // Define Oid that is the root of the MIB
            // tree you wish to retrieve
            Oid rootOid = new Oid(oid);

            // This Oid represents last Oid returned by
            // the SNMP agent
            Oid lastOid = (Oid)rootOid.Clone();

            // Pdu class used for all requests
            Pdu pdu;

            if (CurrentSnmpVersion == SnmpVersion.Ver1)
                pdu = new Pdu(PduType.GetNext);
            else
                pdu = new Pdu() { Type = PduType.GetBulk, MaxRepetitions = 20, NonRepeaters = 0 };

            while (lastOid != null)
            {
                // When Pdu class is first constructed, RequestId is set to random
                // value. Subsequent calls should increment RequestId
                if (pdu.RequestId != 0)
                {
                    pdu.RequestId += 1;
                }

                // Clear Oids from the Pdu class.
                pdu.VbList.Clear();

                // Initialize request PDU with the last retrieved Oid
                pdu.VbList.Add(lastOid);

                // Make SNMP request
                SnmpPacket result = null;
                try
                {
                    result = target.Request(pdu, param);
                }
                catch
                {
                    result = null;
                }

                // If result is null then agent didn't reply or we couldn't
                // parse the reply.
                if (result != null)
                {
                    // ErrorStatus other then 0 is an error returned by 
                    // the Agent - see SnmpConstants for error definitions
                    if (result.Pdu.ErrorStatus != 0 || result.Pdu.VbCount <= 0)
                    {
                        // agent reported an error with the request
                        lastOid = null;
                        break;
                    }
                    else
                    {
                        // Walk through returned variable bindings
                        foreach (Vb v in result.Pdu.VbList)
                        {
                            // Check that retrieved Oid is "child" of the root OID
                            if (rootOid.IsRootOf(v.Oid))
                            {
                                uint[] u = v.Oid.ToArray();
                                if (u.Length > 4)
                                {
                                    // The key is the last five sub-identifiers of the returned
                                    // OID, e.g. a row ending ...1.2.0.12.34.56.78.90 gives
                                    // "12.34.56.78.90". getMacs and getBridgePorts both go through
                                    // this method, so both use this same key, and GetInfo looks
                                    // ports up by the key from macs.
                                    string key = String.Format("{0}.{1}.{2}.{3}.{4}", u[u.Length - 5], u[u.Length - 4], u[u.Length - 3], u[u.Length - 2], u[u.Length - 1]);
                                    // The first value wins for a repeated key, so a repeated row
                                    // neither throws nor overwrites.
                                    if (!isp.ContainsKey(key))
                                        isp.Add(key, v.Value.ToString());
                                }
                                // Stops the walk when the agent returns the OID just requested, so
                                // a looping agent cannot spin forever. Entries without at least
                                // five sub-identifiers are still followed but not stored.
                                lastOid = (lastOid == v.Oid ? null : v.Oid); // Hack
                            }
                            else
                            {
                                // we have reached the end of the requested
                                // MIB tree. Set lastOid to null and exit loop
                                lastOid = null;
                            }

                            if (lastOid == null)
                            {
                                break;
                            }
                        }// Walk through returned variable bindings
                    }
                }
                else
                {
                    lastOid = null;
                }
            }
            target.Close();
            return isp;
        }

        /// <summary>
        /// Every query in this class reads this value, so it must be set before GetInfo is called.
        /// </summary>
        public SnmpVersion CurrentSnmpVersion = SnmpVersion.Ver2;
    }
}
