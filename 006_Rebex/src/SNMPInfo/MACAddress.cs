/*
 * Holds a MAC address with its interface index and VLAN name as strings, and shows only the MAC
 * when converted to text.
 */
using System;

namespace SNMPInfo
{
    public class MACAddress
    {
        public String MAC { get; set; }
        public String ifIndex { get; set; }
        public String VlanName { get; set; }

        public override string ToString()
        {
            return MAC;
        }
    }
}
