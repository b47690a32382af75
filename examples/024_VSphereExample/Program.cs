using System;
using System.Linq;
using System.Net;
using Vim25Api;
using ZENRATEC.Util.VSphere;

// Runs 024's jobs: VSphereExample <url> <user> <password> <job> [args]
// jobs: connect | list | storage | nfs-add <name> <host> <path> | ds-remove <name> | vmfs-unmount <name> | vmfs-mount <name>
//       | vmfs-create <name> <targetIqn> | iscsi-add <host> <port> <targetIqn> | iscsi-remove <host> <targetIqn>
//       | datastore <name> | vm <name> <poweroff|shutdown|snap-create|snap-list|snap-revert|snap-remove|unregister|register>
//       | ext-register <key> | ext-find <key> | ext-unregister <key>
class Program
{
    static VsUtil util;
    static VsHostSystem Host { get { return util.GetHostSystemList()[0]; } }
    static VsDatastore Ds(string name) { return util.GetDatastoreList().First(d => d.Name == name); }

    static int Main(string[] a)
    {
        util = VsUtil.CreateInstance(a[0], a[1], a[2]);
        if (util == null) { Console.WriteLine("Connect refused"); return 1; }
        Console.WriteLine("{0} {1} {2} living={3}", util.GetType().Name, util.ApiType, util.ApiVersion, util.IsLivingSession);
        switch (a[3])
        {
            case "connect":
                Cookie cookie = util.VimSvc.CookieContainer.GetCookies(new Uri(a[0]))[0];
                VsUtil again = VsUtil.CreateInstance(a[0], cookie);
                Console.WriteLine("by cookie {0}: living={1}", cookie.Name, again != null && again.IsLivingSession);
                break;
            case "list":
                foreach (var dc in util.GetDataCenter()) Console.WriteLine("datacenter " + dc.Name);
                foreach (var h in util.GetHostSystemList()) Console.WriteLine("host {0} {1} connected={2} ips={3}", h.Name, h.Version, h.isConnected, string.Join(",", h.IpList));
                foreach (var d in util.GetDatastoreList()) Console.WriteLine("datastore {0} {1}", d.Name, VsUtil.ConvertToDatastoreTypeString(d.Type));
                break;
            case "storage":
                foreach (var hba in Host.IscsiHbaList) Console.WriteLine("iscsi hba {0} {1} targets {2}", hba.device, hba.iScsiName, (hba.configuredStaticTarget ?? new HostInternetScsiHbaStaticTarget[0]).Length);
                foreach (var hba in Host.FcHbaList) Console.WriteLine("fc hba {0} {1}", hba.device, hba.portWorldWideName);
                foreach (var d in util.GetDatastoreList().Where(d => d.Type == VsUtil.DsType.VMFS))
                    foreach (var naa in d.ScsiDiskNames)
                        foreach (var r in Host.GetRemoteIscsiByNaa(naa)) Console.WriteLine("lun {0} on {1} -> {2}", naa, d.Name, r.RemoteHost);
                Host.RescanFirstIscsiHba(); Host.RescanVmfs(); Console.WriteLine("rescanned");
                break;
            case "nfs-add": Console.WriteLine("created " + (Host.CreateNfsDatastore(a[4], a[5], a[6]) != null)); break;
            case "ds-remove": Host.RemoveDatastore(Ds(a[4])); Console.WriteLine("removed"); break;
            case "vmfs-unmount": Host.UnmountVmfsVolume(Ds(a[4])); Console.WriteLine("mounted=" + Ds(a[4]).IsMounted); break;
            case "vmfs-mount": Host.MountVmfsVolume(Ds(a[4])); Console.WriteLine("mounted=" + Ds(a[4]).IsMounted); break;
            case "vmfs-create": Console.WriteLine("created " + (Host.CreateIscsiDatastore(a[4], a[5]) != null)); break;
            case "iscsi-add": Host.AddInternetScsiStaticTargets(a[4], int.Parse(a[5]), a[6], Host.FirstIscsiHba.iScsiName); Console.WriteLine("added"); break;
            case "iscsi-remove": Host.RemoveInternetScsiStaticTargets(Host.FirstIscsiHba, a[4], a[5]); Console.WriteLine("removed"); break;
            case "datastore":
                var ds = Ds(a[4]);
                Console.WriteLine("{0} uid={1} type={2} capacity={3} free={4} mounted={5} hosts={6}", ds.Name, ds.UID, ds.Type, ds.TotalCapacity, ds.FreeCapacity, ds.IsMounted, ds.MountedHostList.Count);
                foreach (var n in ds.RemoteNasList) Console.WriteLine("remote nas " + n.RemoteHost);
                foreach (var vm in ds.ConnectedVirtualMachineList) Console.WriteLine("vm " + vm.VmName);
                break;
            case "vm":
                var v = util.GetDatastoreList().SelectMany(d => d.ConnectedVirtualMachineList).First(x => x.VmName == a[4]);
                switch (a[5])
                {
                    case "poweroff": Console.WriteLine("off " + v.PowerOff()); break;
                    case "shutdown": Console.WriteLine("shutdown " + v.Shutdown()); break;
                    case "snap-create": Console.WriteLine("snapshot " + (v.CreateSnapshot("s1", "by example", false, false) != null)); break;
                    case "snap-list": foreach (var s in v.GetAllSnapshots()) Console.WriteLine("snapshot " + s.Value); break;
                    case "snap-revert": Console.WriteLine("revert " + v.RevertToSnapshot("s1", true)); break;
                    case "snap-remove": Console.WriteLine("remove " + v.RemoveSnapshots("s1")); break;
                    case "unregister": string vmx = v.VmxPath; var folder = v.VmFolder; var pool = v.ResourcePool; var host = v.HostSystem;
                        Console.WriteLine("unregister " + v.Unregister(true));
                        folder.RegisterVM(vmx, a[4], host, pool); Console.WriteLine("registered again " + vmx); break;
                }
                break;
            case "ext-register": util.RegisterExtension(new Extension() { key = a[4], version = "1.0", description = new Description() { label = a[4], summary = "example" }, lastHeartbeatTime = DateTime.Now }); Console.WriteLine("found " + (util.FindExtension(a[4]) != null)); break;
            case "ext-find": Console.WriteLine("found " + (util.FindExtension(a[4]) != null)); break;
            case "ext-unregister": util.UnregisterExtension(a[4]); Console.WriteLine("found " + (util.FindExtension(a[4]) != null)); break;
        }
        return 0;
    }
}
