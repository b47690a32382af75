/*
 * Runs a fixed sequence of connectivity diagnostics from this machine against one target host and
 * reports every finding through printer delegates that take a text, an indent level and a color
 * hint. scan works top to bottom: local service check, ping, TCP ports, forward and reverse DNS,
 * NetBIOS, Active Directory, WMI queries, an administrative-share write test, a remote
 * scheduled-task round trip and finally a Kerberos event-log search. Later steps feed on earlier
 * ones: a usable address from DNS gates the NetBIOS probe, NetBIOS names feed the directory
 * lookup, and WMI failures flagged as RPC or access errors, together with port 135 being open,
 * gate the event-log search. The local Kerberos LogLevel registry value is raised before the
 * remote calls and written back afterwards, and the caller's completion callback runs in a finally
 * block. P/Invoke declarations at the top supply share connections, logon and impersonation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Security.Principal;
using Microsoft.Win32.TaskScheduler;
using System.Security.Permissions;
using System.DirectoryServices;
using System.IO;
using System.Net;
using System.Management;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ComponentModel;

using TesterCore;

namespace ConnectionTester
{
    /// <summary>
    /// Holds only the printer chain and two fixed lookup tables as fields; everything a scan learns
    /// lives in locals of scan, so one instance can run several scans in turn.
    /// </summary>
    internal class ConnectionScanner
    {
        // *** Inner interfaces and classes ***

        public delegate void Printer(string text, int indent = 0, string color = "");
        /// <summary>
        /// Multicast delegate built in the constructor; each call fans out to every printer passed
        /// in, in argument order. At least one printer must be supplied, since the field stays null
        /// otherwise and scan invokes it directly.
        /// </summary>
        private Printer print;

        /// <summary>
        /// Impersonate ignores the returned int and instead judges the logon by whether phToken was
        /// filled with a non-zero handle.
        /// </summary>
        [DllImport("advapi32.dll")]
        public static extern int LogonUser(String lpszUserName,
            String lpszDomain,
            String lpszPassword,
            int dwLogonType,
            int dwLogonProvider,
            ref IntPtr phToken);

        [DllImport("advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto,
            SetLastError = true)]
        public static extern int DuplicateToken(IntPtr hToken,
          int impersonationLevel,
          ref IntPtr hNewToken);

        /// <summary>
        /// Called at the start of Impersonate to drop any impersonation already on the thread, and
        /// again in scan once the impersonation context has been disposed.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto,
            SetLastError = true)]
        public static extern bool RevertToSelf();

        /// <summary>
        /// Used only in Impersonate's failure branch to release token handles.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern bool CloseHandle(IntPtr handle);


        //used to connect to network share with different credentials
        [DllImport("mpr.dll")]
        private static extern int WNetAddConnection2(NetResource netResource, string password, string username, int flags);

        //used to retrieve username that is currently used to connect to network share
        [DllImport("mpr.dll")]
        private static extern int WNetGetUser(string lpName, string lpUserName, string lpnLength);

        //used to cancel existing network connection
        [DllImport("mpr.dll")]
        private static extern int WNetCancelConnection2(string name, int flags, bool force);

        /// <summary>
        /// Sequential layout lets the marshaller pass this class as a pointer to the native
        /// NETRESOURCE structure, so the field order here must match that structure; reordering or
        /// inserting fields would corrupt the call.
        /// </summary>
        [StructLayoutAttribute(LayoutKind.Sequential)]
        public class NetResource
        {
            public ResourceScope Scope;
            public ResourceType ResourceType;
            public ResourceDisplaytype DisplayType;
            /// <summary>
            /// Left at 0 by scan, as are Comment and Provider, so only scope, type, display type
            /// and the remote name are supplied.
            /// </summary>
            public int Usage;
            /// <summary>
            /// scan never sets this, so it stays null and WNetAddConnection2 makes a connection to
            /// the share without mapping a drive letter.
            /// </summary>
            public string LocalName;
            public string RemoteName;
            public string Comment;
            public string Provider;
        }

        /// <summary>
        /// Only Connected has an explicit value; the rest count up from it, giving GlobalNetwork 2,
        /// Remembered 3, Recent 4 and Context 5.
        /// </summary>
        public enum ResourceScope : int
        {
            Connected = 1,
            GlobalNetwork,
            Remembered,
            Recent,
            Context
        };

        public enum ResourceType : int
        {
            Any = 0,
            /// <summary>
            /// The C$ connection in scan uses this value.
            /// </summary>
            Disk = 1,
            Print = 2,
            Reserved = 8,
        }

        public enum ResourceDisplaytype : int
        {
            Generic = 0x0,
            Domain = 0x01,
            Server = 0x02,
            /// <summary>
            /// Display type scan sets for the C$ administrative share.
            /// </summary>
            Share = 0x03,
            File = 0x04,
            Group = 0x05,
            Network = 0x06,
            Root = 0x07,
            Shareadmin = 0x08,
            Directory = 0x09,
            Tree = 0x0a,
            Ndscontainer = 0x0b
        }

        public enum Errorcode : int
        {
            Error = -1
        };

        public enum Type : int
        {
            Send = 1,
            Receive = 2
        }


        // *** Private/Readonly variables ***

        private readonly Dictionary<int, string> ports = new Dictionary<int, string>{
            {135, "EPMAP"},
            {139, "NetBIOS Session Service"},
            {445, "SMB"},
         };

        /// <summary>
        /// Directory attributes requested for the target's computer object; scan passes the array
        /// as is and prints whatever key/value pairs come back.
        /// </summary>
        private readonly string[] adProperties = new string[] { "operatingSystem", "operatingSystemServicePack", "operatingSystemVersion" };


        // *** Constructor and methods ***

        public ConnectionScanner(params Printer[] printers)
        {
            // Combining with += keeps invocation order equal to argument order; with an empty
            // argument list the loop adds nothing.
            foreach (Printer printer in printers)
            {
                this.print += printer;
            }
        }

        public void scan(string hostname, System.Action scanFinished, string login, string password)
        {
            // Only try/finally: exceptions not caught by an individual step still leave the
            // method, but only after "Done." is printed and scanFinished has run.
            try
            {

                print(String.Concat("Ralvorix Connection Tester ", System.Reflection.Assembly.GetEntryAssembly().GetName().Version), 0, "");
                print("", 0, "");


                // Check if the Ralvorix Service is there, 
                print("Scanning Ralvorix Service (on this machine)..", 0, "");
                // Both flags are kept until the end of scan, where a missing service or version
                // produces the closing warning.
                bool serviceRunning;
                string status = ScanningMethods.detectLanswweperService(out serviceRunning);
                print("Status: " + status, 1, serviceRunning ? "green" : "red");
                bool versionFound;
                string version = ScanningMethods.detectLanswweperVersion(out versionFound);
                print("Version: " + version, 1, versionFound ? "" : "red");
                print("", 0, "");


                //Get PC name/IP
                string testIp = null;

                //Ping the target
                print("Pinging " + hostname, 0, "");
                // Three-second timeout. A failed ping is only reported; every later step still
                // runs.
                if (ScanningMethods.ping(hostname, 3000))
                {
                    print("Ping ok.", 1, "green");
                }
                else
                {
                    print("Ping failed.", 1, "red");
                }
                print("", 0, "");


                // Scan all desired TCP ports 
                print("Scanning TCP ports..", 0, "");
                // Probes all three keys of the ports table with a three-second timeout. Only port
                // 135 gets a color, because its result later decides whether the Kerberos event
                // log is searched.
                var results = ScanningMethods.checkAllPorts(hostname, ports.Keys.ToArray(), 3000);
                foreach (var kv in ports)
                {
                    // Ports absent from the result dictionary are silently skipped rather than
                    // printed as closed.
                    if (results.ContainsKey(kv.Key))
                    {
                        var col = "";
                        if (kv.Key == 135)
                        {
                            col = results[kv.Key] ? "green" : "red";
                        }
                        print(kv.Key + " " + (results[kv.Key] ? "open" : "closed") + " (" + kv.Value + ")", 1, col);
                    }
                }
                print("", 0, "");

                
                //Check DNS 
                print("Checking DNS..", 0, "");
                IPAddress[] ipAddresses = null;
                try
                {
                    ipAddresses = System.Net.Dns.GetHostAddresses(hostname);

                    if (ipAddresses.Count() == 0)
                    {
                        print("Could not resolve the DNS name (no results), please check for DNS problems.", 1, "red");
                    }
                    else if (ipAddresses.Count() == 1)
                    {
                        print(hostname + " resolved to: " + ipAddresses[0], 1);
                        print("If this is not correct, please check for DNS problems.", 1);
                        if (ipAddresses[0].AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork
                            && ipAddresses[0].GetAddressBytes()[0] != 127)
                        {
                            testIp = ipAddresses[0].ToString();
                        }
                    }
                    else
                    {
                        print(hostname + " resolved to:", 1);
                        foreach (IPAddress ipadr in ipAddresses)
                        {
                            var extratxt = "";
                            if (ipadr.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork
                                && ipadr.GetAddressBytes()[0] == 127)
                            {
                                extratxt += " (IPv4 loopback)";
                            }
                            if (ipadr.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                            {
                                if (ipadr.IsIPv6LinkLocal) extratxt += " (IPv6 link-local)";
                                if (ipadr.IsIPv6Multicast) extratxt += " (IPv6 multicast)";
                                if (ipadr.IsIPv6SiteLocal) extratxt += " (IPv6 site-local)";
                                if (ipadr.IsIPv6Teredo) extratxt += " (IPv6 Teredo tunnel)";

                                bool loopback = true;
                                byte[] b = ipadr.GetAddressBytes();
                                for (int i = 0; i < b.Count() - 1; i++)
                                {
                                    loopback &= b[i] == 0;
                                }
                                loopback &= b[b.Count() - 1] == 1;
                                if (loopback) extratxt += " (IPv6 loopback)";
                            }
                            if (extratxt == "")
                            {
                                testIp = ipadr.ToString();
                            }
                            // Tagged addresses are printed gray at indent 2; untagged ones get no
                            // color.
                            print(ipadr + extratxt, 2, (extratxt == "" ? "" : "gray"));
                        }

                        print("If this is not correct, please check for DNS problems.", 1);
                    }
                }
                catch (Exception e)
                {
                    // ipAddresses stays null when resolution throws, which is what makes the
                    // reverse-DNS block below skip itself.
                    print("Could not resolve the DNS name, please check for DNS problems.", 1, "red");
                    print(e.Message, 1, "red");
                }
                print("", 0, "");


                // Check the reverse DNS 
                if (ipAddresses != null)
                {
                    print("Checking reverse DNS..", 0, "");
                    // The try wraps the whole loop, so one address whose reverse lookup throws
                    // ends the lookups for all remaining addresses.
                    try
                    {
                        foreach (IPAddress ipaddr in ipAddresses)
                        {
                            print(ipaddr + ":", 1);
                            var hostEntry = System.Net.Dns.GetHostEntry(ipaddr);
                            var col = "";
                            // Green when the reverse name contains the given hostname
                            // case-insensitively, e.g. "pc01" against "PC01.corp.local". Red on a
                            // mismatch, unless the hostname was the address literal itself, in
                            // which case no color is given.
                            if (hostEntry.HostName.ToLowerInvariant().Contains(hostname.ToLowerInvariant()))
                            {
                                col = "green";
                            }
                            else if (hostname.ToLowerInvariant() != ipaddr.ToString().ToLowerInvariant())
                            {
                                col = "red";
                            }
                            print(hostEntry.HostName, 2, col);
                        }
                    }
                    catch (Exception e)
                    {
                        print("Could not resolve the reverse DNS, please check for DNS problems.", 1, "red");
                        print(e.Message, 1, "red");
                    }
                }


                // Try the netbios method 
                Dictionary<string, string> netbiosResults = null;

                // Runs only when DNS produced a usable testIp; otherwise netbiosResults stays null
                // and the directory step falls back to login and hostname.
                if (testIp != null)
                {
                    print("", 0, "");
                    print("Scanning netbios (UDP)..", 0, "");
                    netbiosResults = ScanningMethods.NetbiosProbe(testIp, 3000);
                    // A null result and an empty dictionary are both reported as failure.
                    if (netbiosResults != null && netbiosResults.Count > 0)
                    {
                        foreach (var kv in netbiosResults)
                        {
                            print(kv.Key + ": " + kv.Value, 1);
                        }
                    }
                    else
                    {
                        print("Could not scan netbios", 1, "red");
                    }
                }


                // Try the DirectoryService way 
                try
                {
                    // Domain comes from the NetBIOS "Domain" entry first, else from the text
                    // before the first backslash of login: "CORP\admin" gives "CORP", ".\admin"
                    // gives ".", and "admin" with no backslash gives "admin".
                    string adDomainName = null;
                    //from netbios
                    if(netbiosResults != null && netbiosResults.ContainsKey("Domain"))  {
                        adDomainName = netbiosResults["Domain"];
                    }
                    //from login
                    else if (!String.IsNullOrWhiteSpace(login))
                    {
                        adDomainName = login.Split('\\')[0];
                    }

                    string adComputerName = null;
                    //from netbios
                    if (netbiosResults != null && netbiosResults.ContainsKey("Computername"))
                    {
                        adComputerName = netbiosResults["Computername"];
                    }
                    //from DNS
                    else
                    {
                       // Falls back to the hostname exactly as typed, which may be a short name, a
                       // fully qualified name or an address.
                       adComputerName = hostname;
                    }




                    // "." marks an account local to the target, so no directory lookup is
                    // attempted for it, nor when either name is blank.
                    if (!String.IsNullOrWhiteSpace(adDomainName) && adDomainName != "." && !String.IsNullOrWhiteSpace(adComputerName))
                    {
                        print("", 0, "");
                        print("Scanning Active Directory..", 0, "");

                        // Last() keeps the part after the final backslash: "CORP\admin" and
                        // "admin" both become "admin". With no login the username stays null.
                        string adScanUsername = null;
                        if (!String.IsNullOrWhiteSpace(login))
                            adScanUsername = login.Split('\\').Last();   //remove domain part of login string

                        // Any exception from the lookup or from iterating its results is caught
                        // below and reported only by a generic line, without its message.
                        var adResults = ScanningMethods.scanActiveDirectory(adDomainName, adComputerName, adScanUsername, password, adProperties);

                        foreach (var kv in adResults)
                        {
                            print(kv.Key + ": " + kv.Value, 1);
                        }
                    }
                }
                catch (Exception)
                {
                    print("Could not scan Active Directory", 1, "red");
                }


                // Check WMI Service 

                DateTime errorSearchFrom = DateTime.Now.AddSeconds(-1);
                // Accumulated with |= over every WMI-based step, so a single RPC-unavailable or
                // access-denied result anywhere is enough to trigger the event-log search.
                bool rpcServerFailed = false;

                // Sets the Kerberos LogLevel on this machine to 1 so Kerberos failures caused by
                // the remote calls below are written to the event log. A negative return is
                // treated as failure; otherwise the returned number is what gets written back at
                // the end.
                int errNumber = ScanningMethods.setRegistryValue(@"SYSTEM\CurrentControlSet\Control\Lsa\Kerberos\Parameters", "LogLevel", 1);

                print("", 0, "");
                print("Scanning WMI..", 0, "");


                // If constructing the options throws, connectionOptions stays null and each scope
                // below is created with null options.
                ConnectionOptions connectionOptions = null;
                try
                {
                    connectionOptions = new ConnectionOptions();
                    // Credentials are applied only when both login and password are present;
                    // otherwise WMI connects as the current user.
                    if (login != null && password != null)
                    {
                        connectionOptions.Username = login;
                        connectionOptions.Password = password;
                    }
                }
                catch (Exception ex)
                {
                    // Without WMI on this machine (Mono) each WMI step below reports its own failure.
                    print(ex.Message, 1, "red");
                }

                //
                // -------- Root\CIMV2 Query --------
                //
                try
                {
                    // Every WMI step builds and connects its own scope, so one step's failure
                    // never leaves a half-connected scope for the next.
                    ManagementScope ms = new ManagementScope(@"\\" + hostname + @"\root\cimv2", connectionOptions);
                    try
                    {
                        ms.Connect();
                    }
                    catch (ManagementException ex)
                    {
                        // WMI rejects explicit credentials on a connection to the local machine;
                        // that specific error triggers a retry without connection options. Other
                        // ManagementException codes are not rethrown here; the query below then
                        // runs against the unconnected scope and any error it raises reaches the
                        // outer catch.
                        if (ex.ErrorCode == ManagementStatus.LocalCredentials)
                        {
                            ms = new ManagementScope(String.Format(@"\\{0}\ROOT\CIMV2", hostname));  // local connection
                            ms.Connect();
                        }
                    }
                    ManagementObjectSearcher mos = new ManagementObjectSearcher("select name from Win32_ComputerSystem");
                    // Forward-only, non-rewindable results are enough because each collection is
                    // enumerated exactly once.
                    mos.Options.ReturnImmediately = true;
                    mos.Options.Rewindable = false;
                    mos.Scope = ms;

                    ManagementObjectCollection moc = mos.Get();
                    var winNameList = new System.Collections.Generic.List<String>();
                    foreach (ManagementObject mo in moc)
                    {
                        winNameList.Add(mo["name"].ToString());
                    }
                    // Zero names is only a neutral note; this step never prints a green success
                    // line.
                    if (winNameList.Count == 0)
                    {
                        print("Could not get the computername from WMI.", 1, "");
                    }
                    else if (winNameList.Count == 1)
                    {
                        print("Computername: " + winNameList[0], 1);
                        print("If this is not correct, please check for DNS problems", 1);
                    }
                    else
                    {
                        print("Computername:", 1);
                        foreach (var winName in winNameList)
                        {
                            print(winName, 2);
                        }
                        print("If this is not correct, please check for DNS problems", 1);
                    }
                }
                catch (Exception ex)
                {
                    bool isRpcOrAccessDenied;
                    // handleWmiException prints the cause and reports whether it was an RPC or
                    // access problem.
                    handleWmiException(ex, out isRpcOrAccessDenied);
                    rpcServerFailed |= isRpcOrAccessDenied;
                }

                print("", 0, "");

                try
                {
                    ManagementScope ms = new ManagementScope(@"\\" + hostname + @"\root\cimv2", connectionOptions);
                    try
                    {
                        ms.Connect();
                    }
                    catch (ManagementException ex)
                    {
                        if (ex.ErrorCode == ManagementStatus.LocalCredentials)
                        {
                            ms = new ManagementScope(String.Format(@"\\{0}\ROOT\CIMV2", hostname));  // local connection
                            ms.Connect();
                        }
                    }
                    // Same connect-and-retry pattern as the previous step, now asking for the
                    // operating system caption and service pack.
                    ManagementObjectSearcher mos = new ManagementObjectSearcher("select caption, CSDversion from Win32_OperatingSystem");
                    mos.Options.ReturnImmediately = true;
                    mos.Options.Rewindable = false;
                    mos.Scope = ms;

                    ManagementObjectCollection moc = mos.Get();
                    var sysNameList = new System.Collections.Generic.List<String>();
                    foreach (ManagementObject mo in moc)
                    {
                        // String.Concat treats a null CSDversion as empty, so a system without a
                        // service pack yields just the caption, and the two parts are joined
                        // without a separator.
                        sysNameList.Add(String.Concat(mo["caption"], mo["CSDversion"]));
                    }
                    if (sysNameList.Count == 0)
                    {
                        print("Could not get the operating system from WMI.", 1, "red");
                    }
                    else if (sysNameList.Count == 1)
                    {
                        print("Operating system: " + sysNameList[0], 1);
                        // Reaching here with at least one row is what counts as a working remote
                        // WMI connection to root\cimv2.
                        print(@"\root\cimv2 Remote WMI access test OK", 1, "green");
                    }
                    else
                    {
                        print("Operating system:", 1);
                        foreach (var sysName in sysNameList)
                        {
                            print(sysName, 2);
                        }
                        print(@"\root\cimv2 Remote WMI access test OK", 1, "green");
                    }
                }
                catch (Exception ex)
                {
                    bool isRpcOrAccessDenied;
                    handleWmiException(ex, out isRpcOrAccessDenied);
                    rpcServerFailed |= isRpcOrAccessDenied;
                }


                print("", 0, "");
                // -------- Root\default Query --------
                //
                try
                {
                    // Reads the product name through the StdRegProv class in root\default, which
                    // tests a second namespace and the remote registry provider at once.
                    ManagementScope ms = new ManagementScope(@"\\" + hostname + @"\root\default", connectionOptions);
                    try
                    {
                        ms.Connect();
                    }
                    catch (ManagementException ex)
                    {
                        if (ex.ErrorCode == ManagementStatus.LocalCredentials)
                        {
                            ms = new ManagementScope(String.Format(@"\\{0}\ROOT\default", hostname));  // local connection
                            ms.Connect();
                        }
                    }

                    ManagementClass registry = new ManagementClass(ms, new ManagementPath("StdRegProv"), null);
                    var inParams = registry.GetMethodParameters("GetStringValue");
                    inParams["hDefKey"] = 0x80000002;   // HKEY_LOCAL_MACHINE            
                    inParams["sSubKeyName"] = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";
                    inParams["sValueName"] = "Productname";
                    // When the value cannot be read, sValue comes back null and the ToString below
                    // throws, which is reported through the catch like any other WMI failure.
                    var outParams = registry.InvokeMethod("GetStringValue", inParams, null);
                    var sysName = outParams["sValue"].ToString();
                    inParams["sValueName"] = "CSDVersion";
                    outParams = registry.InvokeMethod("GetStringValue", inParams, null);
                    // A null CSDVersion concatenates as an empty string, leaving a trailing space
                    // after the product name.
                    sysName = sysName + " " + outParams["sValue"];

                    print("Operating system: " + sysName, 1);
                    print(@"\root\default Remote WMI access test OK", 1, "green");


                }
                catch (Exception ex)
                {
                    bool isRpcOrAccessDenied;
                    handleWmiException(ex, out isRpcOrAccessDenied);
                    rpcServerFailed |= isRpcOrAccessDenied;
                }
                print("", 0, "");

                // Check DeployTest (C$ access and Task Schedule check) 

                string remoteRootPath = @"\\" + hostname + @"\C$";
                // A fixed file inside an LSDeployment folder on the target's C$ share; only the
                // file is removed afterwards, the folder is left in place.
                string deplTestPath = remoteRootPath + @"\LSDeployment\test.txt";

                // Starts at a non-zero value so the finally below disconnects only after
                // WNetAddConnection2 has actually succeeded.
                var conResult = -1;

                print("Checking C$ Access", 0, "");

                try
                {
                    NetResource myResource = new NetResource();
                    myResource.Scope = ResourceScope.GlobalNetwork;
                    myResource.ResourceType = ResourceType.Disk;
                    myResource.DisplayType = ResourceDisplaytype.Share;
                    myResource.RemoteName = remoteRootPath;

                    // Turns login into the name WNetAddConnection2 expects: "CORP\admin" stays
                    // "CORP\admin", ".\admin" becomes "<hostname>\admin", and "admin" stays
                    // "admin". A null login splits "" into one empty part, so personName and
                    // userName end up null and the connection uses the caller's default
                    // credentials.
                    var credParts = (login ?? "").Split('\\');
                    var domainName = credParts.Length > 1 ? credParts[0] : null;
                    var personName = credParts.Length > 1 ? credParts[1] : login;
                    if (domainName == ".") domainName = hostname;
                    var userName = domainName == null ? personName : domainName + "\\" + personName;

                    // Returns 0 on success and otherwise a Win32 error code, which FailErrorMsg
                    // turns into readable text.
                    conResult = WNetAddConnection2(myResource, password, userName, 0);
                    if (conResult == 0)
                    {
                        try
                        {
                            if (!Directory.Exists(remoteRootPath + "\\LSDeployment"))
                            {
                                Directory.CreateDirectory(remoteRootPath + "\\LSDeployment");
                            }


                            print("Deployment Folder: OK", 1, "green");
                        }
                        catch (Exception ex)
                        {
                            print("Deployment Folder: FAILURE", 1, "red");
                            print(ex.Message, 1);
                        }

                        try
                        {
                            // The stream from File.Create is disposed at once, so its handle is
                            // closed before the delete; creating and then deleting the file proves
                            // both write and delete rights on the share.
                            if (!File.Exists(deplTestPath))
                            {
                                using (File.Create(deplTestPath))
                                { }
                            }

                            if (File.Exists(deplTestPath))
                            { File.Delete(deplTestPath); }

                            print("Access Rights: OK", 1, "green");

                        }
                        catch (Exception ex)
                        {
                            print("Access Rights: FAILURE", 1, "red");
                            print(ex.Message, 2);
                        }
                    }
                    else
                    {
                        print("Connection Failure. Error: " + FailErrorMsg(conResult), 1, "red");
                    }
                }
                catch (Exception ex)
                {
                    print("Unexpected error. " + ex.Message, 1, "red");
                }
                finally
                {
                    // Cancels the C$ connection only if this step opened it, whether or not the
                    // folder and file tests succeeded.
                    if (conResult == 0) { Dispose(remoteRootPath); }
                }

                print("", 0, "");

                print("Checking Task Scheduler", 0, "");

                try
                {
                    // Reads SystemRoot from the target's registry, e.g. "C:\Windows"; it is used
                    // both for the task's output file and to build the share path for cleaning it
                    // up.
                    ManagementScope ms = new ManagementScope(@"\\" + hostname + @"\root\default", connectionOptions);
                    try
                    {
                        ms.Connect();
                    }
                    catch (ManagementException ex)
                    {
                        if (ex.ErrorCode == ManagementStatus.LocalCredentials)
                        {
                            ms = new ManagementScope(String.Format(@"\\{0}\ROOT\default", hostname));  // local connection
                            ms.Connect();
                        }
                    }

                    ManagementClass registry = new ManagementClass(ms, new ManagementPath("StdRegProv"), null);
                    var inParams = registry.GetMethodParameters("GetStringValue");
                    inParams["hDefKey"] = 0x80000002;   // HKEY_LOCAL_MACHINE            
                    inParams["sSubKeyName"] = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";
                    inParams["sValueName"] = "SystemRoot";
                    var outParams = registry.InvokeMethod("GetStringValue", inParams, null);
                    var rootPath = outParams["sValue"].ToString();

                    // Stays true unless the version query below returns a major version above 5,
                    // so an empty query result keeps the XP-style scheduler.
                    bool xpTask = true;
                    // Same parsing as the C$ step, except a bare "admin" leaves domainName null
                    // instead of producing a combined user name.
                    var credParts = (login ?? "").Split('\\');
                    string personName = credParts.Length > 1 ? credParts[1] : login;
                    string domainName = credParts.Length > 1 ? credParts[0] : null;
                    if (domainName == ".") domainName = hostname;

                    
                    //Authenticate to machine as admin
                    ms = new ManagementScope(@"\\" + hostname + @"\root\cimv2", connectionOptions);
                    try
                    {
                        ms.Connect();
                    }
                    catch (ManagementException ex)
                    {
                        if (ex.ErrorCode == ManagementStatus.LocalCredentials)
                        {
                            ms = new ManagementScope(String.Format(@"\\{0}\ROOT\CIMV2", hostname));  // local connection
                            ms.Connect();
                        }
                    }

                    //Get operating system version
                    ManagementObjectSearcher mos = new ManagementObjectSearcher("select version from Win32_OperatingSystem");
                    mos.Options.ReturnImmediately = true;
                    mos.Options.Rewindable = false;
                    mos.Scope = ms;


                    ManagementObjectCollection moc = mos.Get();
                    foreach (ManagementObject mo in moc)
                    {
                        //Set XP flag
                        int operMajorVer;
                        // The major version before the first dot is parsed, so "5.1.2600"
                        // gives 5 and keeps the XP-style scheduler, while "6.1.7601" gives 6 and
                        // turns it off.
                        if (Int32.TryParse(mo["version"].ToString().Split('.')[0], out operMajorVer) && operMajorVer > 5)
                        {
                            xpTask = false;
                        }
                    }


                    //impersonation to user
                    WindowsImpersonationContext impersonatedUser = Impersonate(personName, domainName, password);

                    if (impersonatedUser != null)
                    {
                        //Create task for impersonated user
                        using (impersonatedUser)
                        {

                            bool rundeploy = false;

                            // Opened with no explicit user or password, so the connection depends
                            // on the identity the thread holds while the impersonation context is
                            // active. The last argument selects the older scheduler interface when
                            // xpTask is true.
                            using (TaskService m_objTask = new TaskService(hostname, null, null, (string)null, xpTask))
                            {
                                TaskDefinition td = m_objTask.NewTask();
                                // Run level and on-demand start are only available from scheduler
                                // version 1.2 onward, so they are set only when the target
                                // supports that version.
                                var useUserTask = m_objTask.HighestSupportedVersion >= new Version(1, 2);

                                // The task appends the environment to a file under the target's
                                // SystemRoot. The file is then checked and deleted through the
                                // target's administrative share.
                                td.Actions.Add(new ExecAction("cmd", "/c set >> " + rootPath + "\\DeployTest.txt"));
                                // Clearing both battery flags lets the test task start and finish
                                // on a machine running on battery.
                                td.Settings.DisallowStartIfOnBatteries = false;
                                td.Settings.StopIfGoingOnBatteries = false;

                                if (useUserTask)
                                {
                                    td.Principal.RunLevel = TaskRunLevel.Highest;
                                    td.Settings.AllowDemandStart = true;
                                }
                                td.RegistrationInfo.Description = "Deployment Connectiontester";


                                try
                                {
                                    m_objTask.RootFolder.RegisterTaskDefinition("Deployment Connectiontester", td, TaskCreation.CreateOrUpdate,
                                        domainName == null ? personName : domainName + "\\" + personName, password,
                                        personName == null ? TaskLogonType.InteractiveToken : TaskLogonType.Password);

                                    // CreateOrUpdate means a task of the same name left behind
                                    // earlier is simply replaced.
                                    print("Successfully registered the task.", 1, "green");

                                    try
                                    {
                                        // A failure to start the task is swallowed; rundeploy
                                        // stays false and the run is reported as unsuccessful
                                        // further down.
                                        m_objTask.GetTask("Deployment Connectiontester").Run();
                                        rundeploy = true;
                                    }
                                    catch (Exception) { }
                                }
                                catch (Exception ex)
                                {
                                    print("Could not register task " + ex.Message, 1, "red");
                                }
                            }

                            if (rundeploy)
                            {
                                // A fresh TaskService is opened to check on and remove the task
                                // after the first one has been disposed.
                                using (TaskService m_objTask = new TaskService(hostname, null, null, (string)null, xpTask))
                                {
                                    if (m_objTask.RootFolder.Tasks.Exists("Deployment Connectiontester"))
                                    {
                                        // Waits a single second; whatever LastTaskResult holds
                                        // after that wait decides the success message.
                                        Thread.Sleep(1000);
                                        var testTask = m_objTask.GetTask("Deployment Connectiontester");
                                        // 0 is success; any other result code is passed to
                                        // FailErrorMsg, which formats it as Win32 error text.
                                        if (testTask.LastTaskResult == 0)
                                        { print("Task ran successfully", 1, "green"); }
                                        else
                                        { print("Task did not run successfully. Result: " + FailErrorMsg(testTask.LastTaskResult), 1, "red"); }

                                        try
                                        {
                                            // Turns the local SystemRoot into an
                                            // administrative-share path: "C:\Windows" becomes
                                            // "\\<hostname>\C$\Windows\DeployTest.txt". Failures
                                            // while deleting it are ignored.
                                            var remoteTestFile = @"\\" + hostname + @"\" + rootPath.Replace(':', '$') + "\\DeployTest.txt";
                                            if (File.Exists(remoteTestFile))
                                            { File.Delete(remoteTestFile); }
                                        }
                                        catch { }
                                        // Removing the task after the check keeps repeated scans
                                        // from leaving test tasks on the target.
                                        m_objTask.RootFolder.DeleteTask("Deployment Connectiontester", true);
                                        print("Task Deleted", 1, "green");
                                    }
                                    else
                                    { print("Task did not exist", 1, "red"); }
                                }
                            }
                            else
                            { print("Task did not run successfully.", 1, "red"); }
                        }

                        //stop impersonation
                        RevertToSelf();
                    }
                    else
                    {
                        print("Could not impersonate the given user", 1, "red");
                    }
                }
                catch (Exception ex)
                {

                    // Every failure in this step, including scheduler and impersonation errors,
                    // goes through the WMI handler, so an access-denied here also sets
                    // rpcServerFailed.
                    bool isRpcOrAccessDenied;
                    handleWmiException(ex, out isRpcOrAccessDenied);
                    rpcServerFailed |= isRpcOrAccessDenied;

                }
                print("", 0, "");


                // Together with errorSearchFrom, the window is widened by one second on each side
                // of the remote calls.
                DateTime errorSearchTo = DateTime.Now.AddSeconds(1);



                // The event log is searched only when port 135 answered yet some WMI-based step
                // failed with an RPC or access error.
                if (results[135] == true)
                {
                    if (rpcServerFailed)
                    {

                        // A negative value means LogLevel could not be raised, so no Kerberos
                        // entries would have been logged to look for.
                        if (errNumber < 0)
                        {
                            print("Could not edit Registry to scan Kerberos errors", 0, "red");
                            print("", 0, "");
                        }
                        else
                        {

                            // Each result is a set of key/value pairs for one event, printed as an
                            // indented block followed by a blank line.
                            var res = ScanningMethods.scanEventLogs(errorSearchFrom, errorSearchTo, "Microsoft-Windows-Security-Kerberos");
                            if (res != null && res.Count > 0)
                            {
                                print("Warning: " + res.Count + " Kerberos errors:", 0, "red");
                            }
                            else
                            {
                                print("No Kerberos Errors in eventlog.");
                            }
                            foreach (var eventResult in res)
                            {
                                foreach (var eventKeyValue in eventResult)
                                {
                                    print(eventKeyValue.Key + ": " + eventKeyValue.Value, 1);
                                }
                                print("", 0);
                            }

                        }
                    }
                }

                // This puts back the LogLevel value saved before the remote calls.
                if (errNumber >= 0)
                {
                    // Runs whenever the earlier registry change succeeded, whether or not the
                    // event-log search took place.
                    ScanningMethods.setRegistryValue(@"SYSTEM\CurrentControlSet\Control\Lsa\Kerberos\Parameters", "LogLevel", errNumber);
                }

                // Uses the two flags set at the start of the scan.
                if (!serviceRunning || !versionFound)
                {
                    print("Warning: Ralvorix service not found!", 0, "red");

                }


            }
            finally
            {
                // Printed before the callback so every printer has the final line by the time the
                // caller is notified.
                print("Done.");
                scanFinished();
            }
        }


        // *** Other methods ***




        private void handleWmiException(Exception ex, out bool isRpcOrAccessDenied)
        {
            // Defaults to false so only the two cases below flag the failure for the Kerberos
            // event-log search.
            isRpcOrAccessDenied = false;

            // A null exception prints nothing and leaves the flag false.
            if (ex == null) { return; }

            if (ex is System.Runtime.InteropServices.COMException)
            {
                var comEx = (System.Runtime.InteropServices.COMException)ex;
                // The code maps this HRESULT to the RPC-unavailable message and sets the flag; the
                // next one maps to the WMI-disabled message and leaves the flag false.
                if (comEx.ErrorCode == -2147023174)
                {
                    print("The RPC server is unavailable.", 1, "red");
                    isRpcOrAccessDenied = true;
                }
                else if (comEx.ErrorCode == -2147023838)
                {
                    print("The WMI service is disabled.", 1, "red");
                }
                else
                {
                    print(comEx.Message, 1, "red");
                }
            }
            else if (ex is System.UnauthorizedAccessException)
            {
                print("Access is denied, please check your credentials.", 1, "red");
                isRpcOrAccessDenied = true;
            }
            else
            {
                // Any other exception type is printed with its own message and does not set the
                // flag.
                print(ex.Message, 1, "red");
            }
        }

        /// <summary>
        /// First drops any current impersonation with RevertToSelf; if that fails, the method
        /// returns null. Otherwise it logs on with the given name, domain and password using a
        /// fixed logon type and provider. When LogonUser leaves the token handle zero, the current
        /// identity is impersonated instead, so a non-null context comes back either way; null
        /// results only from a failing RevertToSelf or an exception. The caller must dispose the
        /// returned context.
        /// </summary>
        public static WindowsImpersonationContext Impersonate(String UserName, String DomainName, String Password)
        {
            IntPtr tokenHandle = IntPtr.Zero;
            IntPtr dupeTokenHandle = IntPtr.Zero;

            try
            {

                if (RevertToSelf())
                {
                    LogonUser(UserName, DomainName, Password, 9, 3, ref tokenHandle);

                    WindowsIdentity newId = null;
                    if (tokenHandle != IntPtr.Zero)
                    {
                        newId = new WindowsIdentity(tokenHandle);
                    }
                    else
                    {
                        newId = WindowsIdentity.GetCurrent();
                    }

                    // The returned context is what scan wraps in a using block; disposing it ends
                    // the impersonation.
                    return newId.Impersonate();

                }
                else
                {

                    if (!(tokenHandle == IntPtr.Zero))
                        CloseHandle(tokenHandle);
                    if (!(dupeTokenHandle == IntPtr.Zero))
                        CloseHandle(dupeTokenHandle);

                }

            }
            catch (Exception)
            {
                // Any exception, for example from building the identity, is turned into a null
                // return instead of propagating.
                return null;
            }

            return null;
        }

        /// <summary>
        /// Static helper rather than an IDisposable implementation; it cancels the connection by
        /// its remote name with force set to true, so open files on the share do not block the
        /// disconnect.
        /// </summary>
        public static void Dispose(string networkName)
        {
            WNetCancelConnection2(networkName, 1, true);
        }

        /// <summary>
        /// Win32Exception looks up the system message text for the code, e.g. a WNetAddConnection2
        /// failure or a task's LastTaskResult; codes the system does not know produce a generic
        /// unknown-error message.
        /// </summary>
        public static string FailErrorMsg(int ErrorValue)
        {
            return new System.ComponentModel.Win32Exception(ErrorValue).Message;
        }
    }
}
