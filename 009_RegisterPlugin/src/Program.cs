/*
 * Connects to a server's SDK endpoint with the host, user name and password from the command line,
 * then prints the server's version. It reads the extension manager's list to learn whether the
 * plugin key is registered. With seven arguments it builds an extension record and either
 * registers it or updates the existing entry, but only if the server version meets a minimum. With
 * exactly three arguments it unregisters the plugin if present. Output and errors are written as
 * "Qmsg:" lines, and any failing server call prints its message and ends the run.
 */
using System;
using AppUtil;

namespace RegisterPlugin
{
    class Program
    {
        static void Main(string[] args)
        {
            // args[0] is the host, and args[1] and args[2] supply the credentials, so every run
            // needs at least three arguments.
            string url = "https://" + args[0] + "/sdk";
            string applicationName = "QLogin";
            ExtendedAppUtil cb =
               ExtendedAppUtil.initialize(applicationName,
                           new[] { "--url", url,
                                   "--username", args[1],
                                   "--password", args[2]});
            
            try
            {
                // If connecting throws, the catch below prints the message and returns before any
                // extension work.
                cb.connectWithoutException();

                // The tag and value are printed with no separator, so version 6.7.0 prints
                // "Qmsg:vcenter_version6.7.0".
                Console.WriteLine("Qmsg:vcenter_version{0}", 
                    cb.getServiceConnectionV25().ServiceContent.about.version);
            }
            catch (Exception e)
            {
                Console.WriteLine("Qmsg:error_msg{0}", e.Message);
                return;
            }
            
            /*
             * As extension registration is a privileged operation you must 
             * log in as a user with the appropriate privileges.
             * 
             * The extension manager managed object is only visible to privileged 
             * connections.
             */
            Vim25Api.ManagedObjectReference extMgr;

            // Used as a flag: 1 only when the plugin key is found in the list below.
            int isRegistered = 0;

            //check whether qvwcplugin plugin is registered
            Vim25Api.Extension[] list;
            try
            {
                extMgr =
                   cb.getServiceConnectionV25().ServiceContent.extensionManager;
                // The extension manager reference kept here is reused by the register, update and
                // unregister calls further down.
                list = (Vim25Api.Extension[])
                cb.getServiceUtilV25().GetDynamicProperty(extMgr, "extensionList");
            }
            catch (Exception e)
            {
                Console.WriteLine("Qmsg:error_msg{0}", e.Message);
                return;
            }
            
            foreach (var extension in list)
            {
                if (extension.key == "com.zenratec.vwcp.qvwcplugin")
                {
                    isRegistered = 1;
                    break;
                }
            }
            
            // Seven arguments mean registration: args[3] is the plugin host, args[4] the
            // thumbprint, args[5] the plugin version, and args[6] the minimum server version. Any
            // count other than three or seven only prints the version.
            if (args.Length == 7)
            {
                String vCenterAtLeastVer = args[6];

                // An unsupported server version ends the run with no message.
                if (!isSupported(cb.getServiceConnectionV25().ServiceContent.about.version,
                    vCenterAtLeastVer))
                    return;

                Vim25Api.Description description = new Vim25Api.Description();
                description.label = "ZENRATEC vSphere Web Client Plugin";
                description.summary = "ZENRATEC vSphere Web Client Plugin";
                // Create an extension object.
                Vim25Api.Extension info = new Vim25Api.Extension();
                info.description = description;
                info.key = "com.zenratec.vwcp.qvwcplugin";
                info.company = "ZENRATEC System, Inc.";
                info.version = args[5];

                info.lastHeartbeatTime = DateTime.Now;

                // Create the extension client info data object and add to extension object.
                Vim25Api.ExtensionClientInfo clientInfo =
                    new Vim25Api.ExtensionClientInfo();
                clientInfo.company = "ZENRATEC System, Inc.";
                clientInfo.description = description;
                clientInfo.type = "vsphere-client-serenity";
                // The client and server entries both point at the same bundle URL on port 11168.
                clientInfo.url = "https://" + args[3] + ":11168/qvwcplugin_bundle";
                clientInfo.version = args[5];

                // Create the extension server info data object
                // and add to extension object.
                Vim25Api.ExtensionServerInfo serverInfo =
                   new Vim25Api.ExtensionServerInfo();
                serverInfo.adminEmail = new String[] { "root@localhost" };
                serverInfo.company = "ZENRATEC System, Inc.";
                serverInfo.description = description;
                serverInfo.serverThumbprint = args[4];
                serverInfo.type = "vsphere-client-serenity";
                serverInfo.url = "https://" + args[3] + ":11168/qvwcplugin_bundle";

                info.client = new Vim25Api.ExtensionClientInfo[] { clientInfo };
                info.server = new Vim25Api.ExtensionServerInfo[] { serverInfo };
                try
                {
                    // The flag picks the call, so running again with seven arguments replaces the
                    // existing entry through an update instead of failing on a duplicate
                    // registration.
                    if (isRegistered == 0)
                    {
                         cb.getServiceConnectionV25().Service.RegisterExtension(extMgr, info);
                    }
                    else
                    {
                        cb.getServiceConnectionV25().Service.UpdateExtension(extMgr, info);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("Qmsg:error_msg{0}", e.Message);
                    return;
                }            
            }
            // Three arguments carry only the credentials and mean removal. If the plugin is not
            // registered, nothing is done.
            if (args.Length == 3 && isRegistered == 1)
            {
                try
                {
                    cb.getServiceConnectionV25().Service.UnregisterExtension(extMgr, 
                        "com.zenratec.vwcp.qvwcplugin");
                }
                catch (Exception e)
                {
                    Console.WriteLine("Qmsg:error_msg{0}", e.Message);
                    return;
                } 
            }
        }

        /// <summary>
        /// Returns true only when both strings parse as a Version and the current version is at
        /// least the required one. Null, empty or unparsable input returns false. For example, "6"
        /// alone has too few components, throws, and yields false.
        /// </summary>
        static private bool isSupported(string currentVCenterVer, string vCenterAtLeastVer)
        {
            if (currentVCenterVer == null ||
                vCenterAtLeastVer == null)
            {
                return false;
            }

            if (currentVCenterVer.Length == 0 ||
                vCenterAtLeastVer.Length == 0)
            {
                return false;
            }

            try
            {
                Version nowVer = new Version(currentVCenterVer);
                Version supportVer = new Version(vCenterAtLeastVer);

                // Missing components compare lower. Current "6.7.0" against "6.5" gives true, but
                // current "6.5" against "6.5.0" gives false.
                if (nowVer.CompareTo(supportVer) >= 0)
                {
                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
