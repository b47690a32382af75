using System;
using System.Linq;
using ZENRATEC.RemoteAPI.Nas;

// Runs 018's jobs against a NAS: NasExample <port> <user> <password> <job> [args]
// jobs: features | nfs <share> <pool> | groups | lun-on <group> <lun> | lun-off <group> <lun> | adapters
//       | targets | add-group <name> | remove-group <name> | add-target <group> <wwpn>
//       | create-lun <name> <pool> | map <lun> <group> | unmap <lun> <group> | acl <lun> <wwpn> | wait <lunIndex>
class Program
{
    static int Main(string[] a)
    {
        NasCGI cgi = NasCGI.CreateInstance(new NAS.StructConnectionInfo() { server = "127.0.0.1", port = int.Parse(a[0]), protocolType = NasCGI.CONNECTION_TYPE.HTTP });
        if (cgi == null) { Console.WriteLine("NAS does not answer"); return 1; }
        Console.WriteLine("Client: " + cgi.GetType().Name);
        if (cgi.Login(a[1], a[2]) == null) { Console.WriteLine("Login: {0} {1}", cgi.GetResultCode(), cgi.GetResultMessage()); return 1; }
        switch (a[3])
        {
            case "features":
                NAS.StructFeatureSet f = cgi.GetFeatureSet();
                Console.WriteLine("fileBasedIscsiLun={0} alua={1} dedupLun={2} QoS={3} maxIscsiLun={4}", f.fileBasedIscsiLun, f.alua, f.dedupLun, f.isSupportQoS, f.maxIscsiLun);
                break;
            case "nfs": cgi.CreateNfsShareOnPool(a[4], "10", a[5], 1, 0, 1, "off", "random"); break;
            case "groups":
                foreach (var g in cgi.GetFcGroupList() ?? new System.Collections.Generic.List<NAS.FcGroupInfo>())
                    Console.WriteLine("group {0} '{1}' targets [{2}] luns [{3}]", g.index, g.name, string.Join(",", g.targetList.Select(t => t.wwpn)), string.Join(",", g.lunList));
                break;
            case "lun-on": cgi.EditFcLunStatus(a[4], a[5], true); break;
            case "lun-off": cgi.EditFcLunStatus(a[4], a[5], false); break;
            case "adapters":
                foreach (var p in cgi.GetFcAdapterList() ?? new System.Collections.Generic.List<NAS.FcAdapterPortInfo>())
                    Console.WriteLine("hba {0} port {1} status {2} wwpn {3} fabric [{4}]", p.Hba, p.Port, p.Status, p.Wwpn, string.Join(",", p.ConnectedWwpns));
                break;
            case "targets":
                foreach (var t in cgi.GetFcTargetPortList() ?? new System.Collections.Generic.List<NAS.FcTargetPortInfo>())
                    Console.WriteLine("target port {0} {1}", t.Index, t.Wwpn);
                break;
            case "add-group": cgi.CreateFcPortGroup(a[4]); break;
            case "remove-group": cgi.RemoveFcPortGroup(a[4]); break;
            case "add-target": cgi.AddFcTargetToGroup(a[4], a[5]); break;
            case "create-lun": Console.WriteLine("LUN index " + cgi.CreateBlockBasedLun(1, a[4], 20, a[5], "512", 0, 0, 0)); break;
            case "map": cgi.MapLunToFcGroup(a[4], a[5]); break;
            case "unmap": cgi.UnmapLunFromFcGroup(a[5], a[4]); break;
            case "acl": cgi.AddLunFcAcl(a[4], a[5]); break;
            case "wait": Console.WriteLine("mapped: " + cgi.WaitLunMapped(int.Parse(a[4]))); break;
        }
        Console.WriteLine("Result: {0} {1}", cgi.GetResultCode(), cgi.GetResultMessage());
        return cgi.GetResultCode() < 0 ? 1 : 0;
    }
}
