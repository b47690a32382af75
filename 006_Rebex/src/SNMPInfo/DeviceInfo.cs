/*
 * Plain mutable record of one network interface's values, all kept as strings except the uplink
 * flag. It has no logic of its own, so any parsing or validation happens in the code that fills
 * it.
 */
using System;

namespace SNMPInfo
{
    public class DeviceInfo
    {
        public string Index { get; set; }
        public string Descr { get; set; }
        public string Type { get; set; }
        public string MTU { get; set; }
        public string Speed { get; set; }
        public string IpAddress { get; set; }
        public string Mask { get; set; }
        public string PhysAddress { get; set; }
        public string Macaddress { get; set; }
        public string VlanNames { get; set; }
        public string AdminStatus { get; set; }
        public string OperStatus { get; set; }
        public bool IsUplink { get; set; }
    }
}
