using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Collections.Generic;
using System.Net;
using Jalderia.Agent.Common;
using Jalderia.Common;
using Jalderia.VmwareEsx;
using Vim25Api;

namespace JalderiaExample
{
    /// <summary>
    /// The smallest component manager host: it serves its component mask and hands out no
    /// components (the Jalderia service that owns them is not part of this code).
    /// </summary>
    public class ExampleComponentManager : MarshalByRefObject, IJalderiaComponentManager
    {
        public IJalderiaComponent GetComponent(JalderiaComponentFlag componentFlag)
        {
            return null;
        }

        public JalderiaComponentFlag ComponentMask
        {
            get { return JalderiaComponentFlag.Directory | JalderiaComponentFlag.TaskManager; }
        }

        /// <summary>
        /// Hosts a component manager at tcp://127.0.0.1:port/componentManager.
        /// </summary>
        public static void Host(int port)
        {
            Hashtable props = new Hashtable();
            props["name"] = "JalderiaExampleHost";
            props["port"] = port;
            props["bindTo"] = "127.0.0.1";
            ChannelServices.RegisterChannel(new TcpServerChannel(props, null), false);
            RemotingServices.Marshal(new ExampleComponentManager(), "componentManager");
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "common")
            {
                Common(args.Length > 1 ? int.Parse(args[1]) : 9160);
                return 0;
            }
            if (args.Length > 3 && args[0] == "esx")
            {
                Esx(args[1], args[2], args[3]);
                return 0;
            }
            Console.WriteLine("usage: JalderiaExample common [port] | esx <server[:port]> <user> <password>");
            return 1;
        }

        static void Common(int port)
        {
            // task state machine: a task's life and a refused command
            JalderiaTaskState state = JalderiaTaskState.Created;
            foreach (JalderiaTaskCommand command in new[] { JalderiaTaskCommand.Submit, JalderiaTaskCommand.Run,
                JalderiaTaskCommand.Pause, JalderiaTaskCommand.Commit, JalderiaTaskCommand.Continue,
                JalderiaTaskCommand.Commit, JalderiaTaskCommand.Finish, JalderiaTaskCommand.Cancel })
            {
                JalderiaTaskState next;
                bool ok = JalderiaTaskStateMachine.StateTransit(state, command, out next);
                Console.WriteLine("task {0} + {1} -> {2} ({3})", state, command, ok ? next.ToString() : "refused",
                    ok ? "valid " + JalderiaTaskStateMachine.IsStateValid(next) : "stays");
                if (ok) state = next;
            }

            // policy masks and attributes
            Console.WriteLine("policy Backup mask: {0}", JalderiaPolicyInfo.GetPolicyComponentMask(JalderiaPolicyType.Backup));
            Console.WriteLine("policy Replication runs always: {0}", JalderiaPolicyInfo.IsRunAlwaysPolicy(JalderiaPolicyType.Replication));
            Console.WriteLine("policies for EsxAgent: {0}", string.Join(", ", JalderiaComponentMaskAttribute.GetComponentPolicies(JalderiaComponentFlag.EsxAgent)));
            Console.WriteLine("rule mask Schedule: {0}", JalderiaComponentMaskAttribute.GetComponentMask(
                new JalderiaPolicyRuleInfo { type = JalderiaPolicyRuleType.Schedule }));
            Console.WriteLine("rules of Backup policy: {0}", JalderiaPolicyAttribute.GetPolicyRules(JalderiaPolicyType.Backup).Length);

            // event message and exception
            Console.WriteLine(JalderiaInfrastructure.FormatMessage(JalderiaEventType.Warning, "disk {0} is {1}% full", "C:", 91));
            JalderiaException e = new JalderiaException(JalderiaErrorId.StorageNotFound);
            Console.WriteLine("exception {0}: {1}", e.ErrorId, e.Message);

            // component manager over TCP remoting
            ExampleComponentManager.Host(port);
            JalderiaInfrastructure infrastructure = new JalderiaInfrastructure("127.0.0.1", port);
            Console.WriteLine("component manager at tcp://127.0.0.1:{0}/componentManager, mask {1}", port, infrastructure.ComponentManager.ComponentMask);
            infrastructure.Register2Sponsor((MarshalByRefObject)infrastructure.ComponentManager);
            infrastructure.ClearSponsor();
            try
            {
                Console.WriteLine(infrastructure.TaskManager);
            }
            catch (ApplicationException ex)
            {
                Console.WriteLine("task manager: {0}", ex.Message);
            }
        }

        static void Print(IJalderiaBackupItem item, string indent)
        {
            Console.WriteLine("{0}{1} [{2}] {3}", indent, item.Name, item.ItemCount, item.Text);
            foreach (IJalderiaBackupItem child in item.Items)
            {
                Print(child, indent + "  ");
            }
        }

        static void Esx(string server, string user, string password)
        {
            // connect (log in) and walk the inventory: server -> VM -> snapshots -> disks
            JalderiaEsxServer esx = new JalderiaEsxServer(new JalderiaEsxServerParams(server, user, password));
            Console.WriteLine("connected to {0} ({1})", server, esx.GetAppType());
            esx.EnumerateEsxObjects();
            Print(esx, "");

            JalderiaEsxVirtualMachine vm = esx.GetVMByIndex(0);
            string disk = vm.GetCurrentConfigDisk(0).Name;
            Console.WriteLine("find: vm {0} = {1}, disk {2} in {3}, handle {4} = {5}", vm.Name, esx.FindVirtualMachineByName(vm.Name) == vm,
                disk, esx.FindMachineByDiskName(disk).Name, vm.GetVmMorTag(), esx.FindMachineByHandleName(vm.GetVmMorTag()).Name);
            Console.WriteLine("vm {0}: power {1}, pool {2} ({3} pools), datacenter {4}, compute {5}", vm.Name, vm.GetPowerState(),
                vm.GetResourcePoolName(0), vm.GetNumberOfResourcePools(), vm.GetDatacenterName(), vm.GetComputerNameE());

            // backup snapshot by disk name, its disk, changed areas, then delete by disk name
            Console.WriteLine("enable CBT: {0}", vm.EnableCBT());
            string snapDisk = esx.CreateSnapshitAndGetDiskName(disk, "jalderia-backup");
            JalderiaEsxVirtualDisk sd = esx.FindDiskByName(snapDisk);
            Console.WriteLine("snapshot disk {0}: {1} KB, unit {2}, bus {3}, IDE {4}", snapDisk, sd.GetDiskSize(), sd.GetDiskUnitNumber(),
                sd.GetDiskBusNumber(), sd.IsDiskIDE());
            JalderiaEsxVirtualMachineSnapshot snap = vm.FindSnapshotByName("jalderia-backup");
            Console.WriteLine("changed areas since '*': {0}", snap.RetriveCBTChanges(sd._key, 0, "*"));
            Print(vm, "");
            Console.WriteLine("delete snapshot by disk name: {0}", esx.DeleteSnapshotByDiskName(snapDisk));

            // per-VM snapshot create / revert / delete, and a snapshot under it deleted
            Console.WriteLine("create snapshot: {0}, one under it: {1}", vm.CreateSnapshot("before-update", "example"), vm.CreateSnapshot("nested", "example"));
            vm.RefreshVMAfterSnapshot("nested");
            snap = vm.FindSnapshotByName("before-update");
            Console.WriteLine("revert: {0}, delete nested: {1}, delete: {2}", vm.RevertToSnapshot(snap), vm.FindSnapshotByName("nested").DeleteSnapshot(), snap.DeleteSnapshot());

            // new virtual disk and new VMs with each controller type
            Console.WriteLine("virtual disk: {0}", esx.CreateVirtualDiskFromScratch("[datastore1] scratch/scratch.vmdk", "lsiLogic", "thin", 1024));
            Console.WriteLine("CreateNewVM: {0}", esx.CreateNewVM("ha-datacenter", null, "new-vm", "datastore1", 1024, "example", 256, 1, "otherGuest", null));
            Console.WriteLine("CreateNewVMEx: {0}", esx.CreateNewVMEx("ha-datacenter", null, "new-vm-ex", "datastore1", new[] { 1024, 2048 }, "example", 256, 1, "otherGuest", "Resources"));
            foreach (JalderiaEsxServer.EsxDiskControllerType type in Enum.GetValues(typeof(JalderiaEsxServer.EsxDiskControllerType)))
            {
                Console.WriteLine("CreateNewVMEx2 {0}: {1}", type, esx.CreateNewVMEx2("ha-datacenter", "esx01.local", "vm-" + type, "datastore1", type,
                    new[] { 1024, 1024 }, "example", 256, 1, "otherGuest", null));
            }
            esx.EnumerateEsxObjects(true);
            Console.WriteLine("VMs now: {0}", esx.NumberOfVMs());
            JalderiaEsxVirtualDisk ide = esx.FindVirtualMachineByName("vm-EsxIDE").GetCurrentConfigDisk(1);
            Console.WriteLine("vm-EsxIDE {0}: IDE {1}, bus {2}, unit {3}", ide.Name, ide.IsDiskIDE(), ide.GetDiskBusNumber(), ide.GetDiskUnitNumber());

            // unregister, unregister and destroy, destroy
            Console.WriteLine("unregister new-vm: {0}", esx.FindVirtualMachineByName("new-vm").UnregisterVM());
            Console.WriteLine("unregister and destroy new-vm-ex: {0}", esx.FindVirtualMachineByName("new-vm-ex").UnregisterVM2());
            Console.WriteLine("destroy vm-EsxIDE: {0}", esx.FindVirtualMachineByName("vm-EsxIDE").DeleteVM());
            esx.Disconnect();

            // wrap a service the caller already connected
            VimService service = new VimService();
            service.Url = "https://" + server + "/sdk";
            service.CookieContainer = new CookieContainer();
            ManagedObjectReference si = new ManagedObjectReference();
            si.type = "ServiceInstance";
            si.Value = "ServiceInstance";
            ServiceContent sc = service.RetrieveServiceContent(si);
            service.Login(sc.sessionManager, user, password, null);
            JalderiaEsxServer wrapped = new JalderiaEsxServer(service, sc);
            wrapped.EnumerateEsxObjects();
            Console.WriteLine("wrapped session sees {0} VMs", wrapped.NumberOfVMs());
            wrapped.Disconnect();
        }
    }
}