/*
 * Holds one interface's SNMP values as strings, together with lists of connected device addresses
 * and VLANs. IsUplink is derived from connectedDevices: entries accepted by UplinkMacValid are
 * counted, and the interface counts as an uplink once more than three are found.
 */
using System;
using System.Collections.Generic;

namespace TesterCore_SNMP_51
{
    public class InterfaceInfo
    {
        public string Index { get; set; }
        public string Descr { get; set; }
        public string Name { get; set; }
        public string Alias { get; set; }
        public string Type { get; set; }
        public string MTU { get; set; }
        public string Speed { get; set; }
        public string PhysAddress { get; set; }
        public string AdminStatus { get; set; }
        public string OperStatus { get; set; }
        public string IpAddress { get; set; }
        public string Mask { get; set; }
        public List<string> connectedDevices { get; set; }
        public List<string> vlans { get; set; }

        public bool IsUplink { 
            get {
                try {
                    if (connectedDevices == null)
                    {
                        return false;
                    }
                    int connectedMacCount = 0;
                    foreach (String connected in connectedDevices)
                    {
                        if (UplinkMacValid(connected))
                        {
                            connectedMacCount++;
                            // A fourth qualifying address is needed. Three accepted entries leave
                            // the count at 3 and the method returns false; a fourth makes it 4 > 3
                            // and it returns true.
                            if(connectedMacCount > 3)
                            {
                                return true;
                            }
                        }
                    }
                } catch(Exception e) { }
                // Reached for an empty list or three or fewer qualifying addresses. Also reached
                // on any exception, which is swallowed; for example, an address shorter than eight
                // characters makes Substring throw.
                return false;
            }
        }

        private bool UplinkMacValid(String mac)
        {
            if(String.IsNullOrWhiteSpace(mac))
            {
                return false;
            }
            // Space-separated bytes become colon-separated, so "00 50 56 ..." is compared in the
            // same form as "00:50:56".
            mac = mac.Trim().Replace(' ', ':');
            // Virtual machine MAC Prefixes sind keine Uplinks
            mac = mac.Substring(0, 8).ToUpperInvariant();
            // Compares the first eight characters, the three-byte vendor prefix, against a fixed
            // list. A match returns false, so that address does not count toward an uplink.
            return !(mac.Equals("00:50:56") || // VMWare
                        mac.Equals("00:0C:29") || // VMWare
                        mac.Equals("00:05:69") || // VMWare
                        mac.Equals("00:03:FF") || // Microsoft Hyper-V
                        mac.Equals("00:15:5D") || // Microsoft Hyper-V
                        mac.Equals("00:1C:42") || // Parallels
                        mac.Equals("00:0F:4B") || // Virtual Iron Virtualization
                        mac.Equals("00:16:3E") || // Red Hat Xen , Oracle VM , Xensource, Novell Xen
                        mac.Equals("08:00:27") // Sun xVM VirtualBox
            );
        }
    }
}
