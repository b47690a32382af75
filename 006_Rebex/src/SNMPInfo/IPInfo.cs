/*
 * Holds an IP address, subnet and interface index as strings.
 */
namespace SNMPInfo
{
    public class IPInfo
    {
        public string IP { get; set; }
        public string SubNet { get; set; }
        public string IfIndex  { get; set; }
    }
}
