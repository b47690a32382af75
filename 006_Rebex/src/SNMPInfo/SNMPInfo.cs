/*
 * Groups MACAddress entries with DeviceInfo records for all interfaces.
 */
using System.Collections.Generic;

namespace SNMPInfo
{
    public class SNMPInfo
    {
        public List<MACAddress> MACAdresses { get; set; }
        public List<DeviceInfo> AllInterfaces { get; set; }
    }
}
