using System;
using System.Linq;
using System.Threading;
using ZENRATEC.Agent.Database;
using ZENRATEC.RemoteAPI.Nas;
using ZENRATEC.SnapAgent;
using ZENRATEC.SnapAgent.Util;
using Agent = ZENRATEC.SnapAgent.SnapAgent;

// Does the NAS's part against the Snapshot Agent: SnapAgentExample <nasPort> <vcServer:port> <agentType Windows|VMware> <job> [arg]
// jobs: register | update | info | take <naa> | revert <naa> | luns | reload | unregister
// The agent's database is the file SNAPAGENT_DATABASE names (else AgentDatabase.xml beside the program).
class Program
{
    static int Main(string[] a)
    {
        AgentDatabase db = AgentDatabase.GetInstance();
        SnapAgentType type = (SnapAgentType)Enum.Parse(typeof(SnapAgentType), a[2]);
        NasData nas = db.NasDataList.FirstOrDefault();
        if (nas == null)
        {
            // What the Snapshot Agent Manager stores when a NAS is added: the NAS and vCenter logins.
            nas = new NasData() { NasId = "nas1", Model = "TS-1685", Firmware = "4.5.0", SerialNumber = "Q0000001", Username = "admin", Password = "admin" };
            nas.AvailablePortList.Add(new NasPort() { IPv4 = "127.0.0.1", Port = int.Parse(a[0]), ConnectionType = NasCGI.CONNECTION_TYPE.HTTP, IsMaster = true });
            db.NasDataList.Add(nas);
            db.VMwareSettings = new VMwareSettings() { VcServer = a[1], VcUsername = "root", VcPassword = "vmware" };
            db.WriteToDatabase();
        }
        if (a[3] == "register")
        {
            // The Manager's part: register the agent on the NAS (the NAS keeps the security key).
            Console.WriteLine("RegisterNas: " + Agent.GetInstance().RegisterNas(nas, (Agent.SnapAgentType)type));
            db.WriteToDatabase();
            return 0;
        }

        SimpleNas registered = db.AgentList.Where(x => x.AgentType == type).SelectMany(x => x.SimpleNasList).FirstOrDefault(n => n.SerialNumber == nas.SerialNumber);
        if (registered == null)
        {
            Console.WriteLine("No {0} agent is registered on NAS {1}: run the register job first.", type, nas.SerialNumber);
            return 1;
        }
        if (a[3] == "update")
        {
            // The Manager's part: tell the NAS the registered agents' id and version.
            Agent.GetInstance().UpdateAgentInfo(nas);
            Console.WriteLine("UpdateAgentInfo: for Windows agent {0}, for VMware agent {1}", nas.ForSnapAgentWindows, nas.ForSnapAgentVMware);
            db.WriteToDatabase();
            return 0;
        }
        string ip = "127.0.0.1", key = registered.SecurityKey;
        SaRPC rpc = SaRPC.GetInstance();
        switch (a[3])
        {
            case "info":
                var basic = rpc.GetBasicInfo();
                Console.WriteLine("agent {0} version {1} on {2}", basic.agentId, basic.agentVersion, basic.windowsVersion);
                var sys = rpc.GetSystemInfo(ip, key);
                Console.WriteLine("heartbeat: status {0} osType {1} os {2} result {3} {4}", sys.agentStatus, sys.osType, sys.osVersion, rpc.GetResultCode(), rpc.GetResultMessage());
                foreach (var s in sys.shareList ?? new System.Collections.Generic.List<SaData.StructShareInfo>())
                    Console.WriteLine("  share {0} type {1} on {2} mounted {3}", s.identity, s.type, s.volumeName, s.isMounted);
                break;
            case "take":
            case "revert":
                string taskId = Guid.NewGuid().ToString();
                if (a[3] == "take") rpc.AsyncTakeSnapshot(ip, key, taskId, a[4]); else rpc.AsyncRevertSnapshot(ip, key, taskId, a[4]);
                Console.WriteLine("{0} started: {1} {2}", a[3], rpc.GetResultCode(), rpc.GetResultMessage());
                if (rpc.GetResultCode() != 0) return 1;
                TaskManager.TaskStatus status;
                do
                {
                    Thread.Sleep(1000);
                    status = rpc.GetSnapshotTaskStatus(ip, key, taskId);
                    Console.WriteLine("  task {0}: state {1} progress {2}% result {3} {4}", taskId, (TaskManager.TaskState)status.State, status.Progress, status.ResultCode, status.ResultMessage);
                } while (status.State == (int)TaskManager.TaskState.Running);
                break;
            case "luns":
                foreach (var l in Agent.GetInstance().GetNasAllLunType(nas)) Console.WriteLine("lun {0} type {1} name {2}", l.Key, l.Value, Agent.GetInstance().GetLunName(nas, l.Key));
                foreach (var g in Agent.GetInstance().GetFcGroupList(nas)) Console.WriteLine("fc group {0} luns {1}", g.name, string.Join(",", g.lunList));
                Console.WriteLine("lun 0 mapped to target " + Agent.GetInstance().GetLunInfo(0, nas).MappedTargetIndex);
                Console.WriteLine("NAS status ok: " + Agent.GetInstance().checkNasStatus(nas));
                break;
            case "reload": rpc.ReloadDatabase(); Console.WriteLine("reloaded, NAS count " + db.NasDataList.Count); break;
            case "unregister":
                Console.WriteLine("UnregisterNas: " + Agent.GetInstance().UnregisterNas(nas, (Agent.SnapAgentType)type));
                db.WriteToDatabase();
                break;
        }
        return 0;
    }
}
