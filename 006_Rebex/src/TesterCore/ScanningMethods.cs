using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.DirectoryServices;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Win32;

namespace TesterCore
{
    /// <summary>
    /// Single checks used by the connection tester: local service, ping, TCP ports, NetBIOS, Active
    /// Directory, registry and event log.
    /// </summary>
    public static class ScanningMethods
    {
        private const string ServiceName = "RalvorixService";

        /// <summary>Status of the local scanning service; ok only when it is running.</summary>
        public static string detectLanswweperService(out bool ok)
        {
            ok = false;
            try
            {
                using (ServiceController sc = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == ServiceName))
                {
                    if (sc == null) return "Not found";
                    ok = sc.Status == ServiceControllerStatus.Running;
                    return sc.Status.ToString();
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>File version of the local scanning service's program.</summary>
        public static string detectLanswweperVersion(out bool ok)
        {
            ok = false;
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + ServiceName))
                {
                    string path = key == null ? null : key.GetValue("ImagePath") as string;
                    if (path == null) return "Not found";
                    string version = FileVersionInfo.GetVersionInfo(path.Trim('"')).FileVersion;
                    ok = !string.IsNullOrEmpty(version);
                    return version;
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public static bool ping(string hostname, int timeout)
        {
            try
            {
                using (Ping p = new Ping())
                {
                    return p.Send(hostname, timeout).Status == IPStatus.Success;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>True for each port that accepts a TCP connection within the timeout.</summary>
        public static Dictionary<int, bool> checkAllPorts(string hostname, int[] ports, int timeout)
        {
            var tasks = ports.ToDictionary(p => p, p => Task.Run(() =>
            {
                using (TcpClient client = new TcpClient())
                {
                    try
                    {
                        return client.ConnectAsync(hostname, p).Wait(timeout) && client.Connected;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
            }));
            return tasks.ToDictionary(kv => kv.Key, kv => kv.Value.Result);
        }

        /// <summary>
        /// NetBIOS node status query (UDP 137): "Computername" is the unique workstation name,
        /// "Domain" the group name. Empty when the host does not answer.
        /// </summary>
        public static Dictionary<string, string> NetbiosProbe(string ip, int timeout)
        {
            var res = new Dictionary<string, string>();
            byte[] query = new byte[50];
            query[0] = 0x13; query[1] = 0x37; query[5] = 1;
            query[12] = 0x20;
            query[13] = (byte)'C'; query[14] = (byte)'K';
            for (int i = 15; i < 45; i++) query[i] = (byte)'A';
            query[47] = 0x21; query[49] = 1;
            using (UdpClient udp = new UdpClient())
            {
                udp.Client.ReceiveTimeout = timeout;
                try
                {
                    udp.Send(query, query.Length, new IPEndPoint(IPAddress.Parse(ip), 137));
                    IPEndPoint from = null;
                    byte[] reply = udp.Receive(ref from);
                    int count = reply[56];
                    for (int i = 0; i < count; i++)
                    {
                        int at = 57 + i * 18;
                        string name = Encoding.ASCII.GetString(reply, at, 15).Trim();
                        bool group = (reply[at + 16] & 0x80) != 0;
                        if (reply[at + 15] != 0) continue;
                        string key = group ? "Domain" : "Computername";
                        if (!res.ContainsKey(key)) res[key] = name;
                    }
                }
                catch (SocketException)
                {
                }
            }
            return res;
        }

        /// <summary>Reads the given attributes of the computer object from the domain's directory.</summary>
        public static Dictionary<string, string> scanActiveDirectory(string domain, string computer, string user, string password, string[] properties)
        {
            var res = new Dictionary<string, string>();
            string name = computer.Split('.')[0];
            using (DirectoryEntry root = new DirectoryEntry("LDAP://" + domain, user, password))
            using (DirectorySearcher searcher = new DirectorySearcher(root, "(&(objectCategory=computer)(name=" + EscapeLdap(name) + "))", properties))
            {
                SearchResult found = searcher.FindOne();
                if (found == null) throw new Exception("Computer " + name + " not found in " + domain);
                foreach (string p in properties)
                    res[p] = found.Properties.Contains(p) ? found.Properties[p][0].ToString() : "";
            }
            return res;
        }

        private static string EscapeLdap(string s)
        {
            return s.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
        }

        /// <summary>Sets a DWORD under HKLM and returns the value it had before (0 when unset), or -1 on failure.</summary>
        public static int setRegistryValue(string key, string name, int value)
        {
            try
            {
                using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key))
                {
                    int old = Convert.ToInt32(k.GetValue(name, 0));
                    k.SetValue(name, value, RegistryValueKind.DWord);
                    return old;
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>Errors and warnings the given provider wrote to the System log in the period.</summary>
        public static List<Dictionary<string, string>> scanEventLogs(DateTime from, DateTime to, string provider)
        {
            var res = new List<Dictionary<string, string>>();
            string query = string.Format("*[System[Provider[@Name='{0}'] and (Level=1 or Level=2 or Level=3) and TimeCreated[@SystemTime>='{1:o}' and @SystemTime<='{2:o}']]]",
                provider, from.ToUniversalTime(), to.ToUniversalTime());
            using (EventLogReader reader = new EventLogReader(new EventLogQuery("System", PathType.LogName, query)))
            {
                for (EventRecord r = reader.ReadEvent(); r != null; r = reader.ReadEvent())
                {
                    using (r)
                    {
                        res.Add(new Dictionary<string, string>
                        {
                            { "Time", r.TimeCreated.ToString() },
                            { "Id", r.Id.ToString() },
                            { "Message", r.FormatDescription() }
                        });
                    }
                }
            }
            return res;
        }
    }
}
