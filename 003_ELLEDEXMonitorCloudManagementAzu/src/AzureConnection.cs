/*
 * Gives callers a cached view of one Azure subscription's virtual machines through the Service
 * Management API and runs role commands on them. Each public read first checks its slot in
 * cacheStore and returns it while unexpired; otherwise it calls Azure through a new client from
 * GetConnection and stores the result with Update or a new Cache. The VM list cache is the shared
 * index: detail lookups and commands use it to find a machine's hosted service and deployment, and
 * fetch it once through ListVirtualMachineInstances if the name is missing. Detail lookups that
 * find the deployment, instance or role gone clear that list so the next call re-reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using ELLEDEX.Monitor.CloudManagement.Azure.API;
using ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM;
using ELLEDEX.Monitor.CloudManagement.Azure.Types;
using ELLEDEX.Monitor.CloudManagement.Azure.Types.Cache;
using ELLEDEX.Monitor.CloudManagement.Azure.Utils;
using DeploymentSlot = ELLEDEX.Monitor.CloudManagement.Azure.Types.DeploymentSlot;
using InputEndpoint = ELLEDEX.Monitor.CloudManagement.Azure.Types.InputEndpoint;
using InstanceEndpoint = ELLEDEX.Monitor.CloudManagement.Azure.Types.InstanceEndpoint;

namespace ELLEDEX.Monitor.CloudManagement.Azure
{
    public class AzureConnection
    {
        #region Attributes
        /// <summary>
        /// Read once per process when the class is first used; the AZURE_MANAGEMENT_URL environment
        /// variable overrides the built-in management endpoint, and later changes to the variable
        /// are ignored.
        /// </summary>
        private static readonly string SERVICE_URL = Environment.GetEnvironmentVariable("AZURE_MANAGEMENT_URL") ?? "https://management.core.windows.net";

        /// <summary>
        /// Per-connection cache slots; they start empty, are filled on first read and are not
        /// shared between AzureConnection objects.
        /// </summary>
        private readonly CacheStore cacheStore = new CacheStore();

        private AzureSettings settings;
		#endregion
        #region Properties

        /// <summary>
        /// Read on every call for SubscriptionID and ClientCertificate; replacing it does not clear
        /// cacheStore, so results cached under the earlier settings are returned until they expire.
        /// </summary>
        public AzureSettings Settings
        {
            get { return settings; }
            set { settings = value; }
        }

        #endregion
		#region Constructors

        public AzureConnection(AzureSettings settings)
        {
            Settings = settings;
        }

        #endregion
		#region Public
        
        /// <summary>
        /// Builds a summary whose VirtualMachines count comes from ListVirtualMachineInstances, so
        /// it may reuse that cached list rather than call Azure.
        /// </summary>
        public Overview GetOverview()
        {
            var cache = cacheStore.OverviewCache;

            // If not expired, returns cache item
            if (cache != null && !cache.IsExpired()) return cache.Item;

            var overview = new Overview();
            overview.SubscriptionId = Settings.SubscriptionID;

            // Any failure while listing becomes IsError plus the exception message instead of
            // propagating, and this error overview is cached like a successful one, so it is
            // returned until the overview cache expires.
            try
            {
                var ms = ListVirtualMachineInstances();
                overview.VirtualMachines = ms.Instances.Count;
            }
            catch(Exception e)
            {
                overview.IsError = true;
                overview.ErrorDescription = e.Message;
            }

            if (cache == null)
                cacheStore.OverviewCache = new Cache<Overview>(overview);
            else
                cache.Update(overview);

            return overview;
        }

        /// <summary>
        /// Walks every hosted service, then its deployments and instances, keeping only instances
        /// whose role is a PersistentVMRole; other role kinds, and instances with no matching role,
        /// are skipped.
        /// </summary>
        public VirtualMachineInstances ListVirtualMachineInstances()
        {
            var cache = cacheStore.VirtualMachinesCache;

            // If not expired, returns cache item
            if (cache != null && !cache.IsExpired()) return cache.Item;

            // Calls Azure to retrieve List
            var instances = new List<VirtualMachineInstance>();

            using (var client = GetConnection())
            {
                // One extra GetHostedServiceProperties call per service, so on a cache miss a
                // subscription with N services costs N + 1 requests.
                foreach (var hostedService in client.ListHostedServices(Settings.SubscriptionID))
                {
                    var service = client.GetHostedServiceProperties(Settings.SubscriptionID, hostedService.Name, true);
                    // Services without properties or deployments, and deployments without an
                    // instance list, add nothing instead of failing.
                    if (service == null || service.Deployments == null) continue;

                    foreach (var deployment in service.Deployments)
                    {
                        if (deployment.InstanceList == null) continue;

                        foreach (var instance in deployment.InstanceList)
                        {
                            // Instances link to roles by name: instance.RoleName must equal the
                            // role's Name, and that name becomes vm.Name, the key later used by
                            // the detail and command lookups.
                            var role = deployment.RoleList
                                                 .FirstOrDefault(r => r.Name == instance.RoleName);

                            if (role == null) continue;
                            if (!(role is PersistentVMRole)) continue;

                            var pvmrole = (PersistentVMRole) role;

                            var vm = new VirtualMachineInstance();

                            vm.Name = pvmrole.Name;
                            vm.Status = EnumConverter<VirtualMachineInstanceStatus>.Convert(instance.Status); // Translate the Azure hardcoded string to be our enum
                            vm.DeploymentName = deployment.Name;
                            // HostedServiceName and DeploymentName are stored so later calls can
                            // address the role without searching the subscription again.
                            vm.HostedServiceName = hostedService.Name;

                            instances.Add(vm);
                        }
                    }
                }
            }

            var cloudVMInstances = new VirtualMachineInstances(instances);

            // Cache and retrieve List
            if (cache == null)
                cacheStore.VirtualMachinesCache = new Cache<VirtualMachineInstances>(cloudVMInstances);
            else
                cache.Update(cloudVMInstances);
            return cloudVMInstances;
        }

        /// <summary>
        /// The cache slot holds one SubscriptionDetails regardless of instanceId, so a call with a
        /// different id within the expiry window returns the earlier result.
        /// </summary>
        public SubscriptionDetails GetSubscriptionDetails(string instanceId = null)
        {
            var cache = cacheStore.SubscriptionDetailsCache;

            // If not expired, returns cache item
            if (cache != null && !cache.IsExpired()) return cache.Item;

            using (var client = GetConnection())
            {
                // A null instanceId falls back to the configured subscription ID.
                var sub = client.GetSubscriptionDetails(instanceId ?? Settings.SubscriptionID);

                var details = new SubscriptionDetails();
                details.Id = sub.ID;
                details.Name = sub.Name;
                details.Status = EnumConverter<SubscriptionStatus>.Convert(sub.Status);
                details.AccountAdminEmail = sub.AccountAdminEmail;
                details.ServiceAdminEmail = sub.ServiceAdminEmail;
                details.MaxCoreCount = sub.MaxCoreCount;
                details.MaxStorageAccounts = sub.MaxStorageAccounts;
                details.MaxHostedServices = sub.MaxHostedServices;
                details.CurrentCoreCount = sub.CurrentCoreCount;
                details.CurrentStorageAccounts = sub.CurrentStorageAccounts;
                details.CurrentHostedServices = sub.CurrentHostedServices;

                // Cache and retrieve details
                if (cache == null)
                    cacheStore.SubscriptionDetailsCache = new Cache<SubscriptionDetails>(details);
                else
                    cache.Update(details);
                return details;
            }
        }

        /// <summary>
        /// Returns per-VM details, cached in a list searched by Name. The loop needs the VM's
        /// hosted service and deployment from the list cache and refreshes that list at most once,
        /// tracked by bList; a second miss throws.
        /// </summary>
        public VirtualMachineInstanceDetails GetVirtualMachineInstanceDetails(string virtualMachineName)
        {
            bool bList = false;
            Cache<VirtualMachineInstanceDetails> cache;
            VirtualMachineInstance cachedVM;
            while (true)
            {
                // Check if we have the VM instance in cache... if not yet, ask Azure for the info
                cache = cacheStore.VirtualMachineInstanceDetailsCacheList.FirstOrDefault(vm => vm.Item.Name == virtualMachineName);
                if (cache != null && !cache.IsExpired()) return cache.Item;

                // An empty or missing list is fetched once; if it is still empty afterwards the
                // name cannot be found and the method throws.
                if (cacheStore.VirtualMachinesCache == null ||
                    cacheStore.VirtualMachinesCache.Item == null ||
                    cacheStore.VirtualMachinesCache.Item.Instances == null ||
                    cacheStore.VirtualMachinesCache.Item.Instances.Count == 0)
                {
                    if (bList) throw new Exception($"GetVirtualMachineDetails - Virtual Machine {virtualMachineName} cannot be found.");
                    // ListVirtualMachineInstances reads Azure only when the list cache is missing
                    // or expired, so a machine created after an unexpired list was cached stays
                    // not found until that list expires.
                    ListVirtualMachineInstances();
                    bList = true;
                    continue;
                }

                cachedVM = cacheStore.VirtualMachinesCache.Item.Instances.FirstOrDefault(vm => vm.Name == virtualMachineName);
                if (cachedVM != null) break;
                if (bList) throw new Exception($"GetVirtualMachineDetails - Virtual Machine {virtualMachineName} cannot be found.");
                ListVirtualMachineInstances();
                bList = true;
            }

            // Now, call Azure to retrieve instance details
            using (var client = GetConnection())
            {
                // Only the VM's own hosted service is fetched, not the whole subscription.
                var hostedService = client.GetHostedServiceProperties(Settings.SubscriptionID, cachedVM.HostedServiceName, true);
				if (hostedService == null)
					throw new Exception($"GetVirtualMachineDetails - Azure did not find virtual machine {virtualMachineName}.");

				var deployment = hostedService.Deployments.FirstOrDefault(d => d.Name == cachedVM.DeploymentName);
				if (deployment == null) {
					// Clearing the list cache makes the next ListVirtualMachineInstances rebuild
					// it from Azure, so a retry of this call can find the machine's new
					// deployment.
					cacheStore.VirtualMachinesCache = null;
					throw new Exception($"GetVirtualMachineDetails - Virtual Machine {virtualMachineName} has changed deployment since last cache.");
				}

                // Instance and role are both matched by the VM name, since vm.Name was taken from
                // the role name when the list was built.
                var instanceDetails = deployment.InstanceList.FirstOrDefault(i => i.RoleName == virtualMachineName);
                if (instanceDetails == null) {
					cacheStore.VirtualMachinesCache = null;
                    throw new Exception($"GetVirtualMachineDetails - Instance {virtualMachineName} doesn't exist anymore.");
                }

                var role = deployment.RoleList.FirstOrDefault(r => r.Name == virtualMachineName);
                if (role == null) {
					cacheStore.VirtualMachinesCache = null;
                    throw new Exception($"GetVirtualMachineDetails - Role {virtualMachineName} doesn't exist anymore.");
                }

                // A same-named role that is not a PersistentVMRole throws without clearing the
                // list cache.
                if (!(role is PersistentVMRole)) throw new Exception($"GetVirtualMachineDetails - Got an invalid persistent vm role {virtualMachineName}.");

                var persistentVmRole = (PersistentVMRole)role;

                var details = new VirtualMachineInstanceDetails();
                details.Name = cachedVM.Name;
                details.Status = EnumConverter<VirtualMachineInstanceStatus>.Convert(instanceDetails.Status);
                // Status, size and slot strings from Azure are mapped to local enums by
                // EnumConverter.
                details.Size = EnumConverter<VirtualMachineInstanceSize>.Convert(instanceDetails.Size);
                details.IPAddress = instanceDetails.IPAddress;
                details.PowerState = instanceDetails.PowerState;
                details.Hostname = instanceDetails.HostName;
                details.AvailabilitySet = persistentVmRole.AvailabilitySet;
                details.DeploymentSlot = EnumConverter<DeploymentSlot>.Convert(deployment.Slot);

                // Loop data disks collections
                details.DataDisks = new List<VirtualMachineDisk>();
                // Disk labels arrive Base64-encoded and are decoded to text; data disks get no
                // source image, only the OS disk passes SourceImage.
                foreach (var disk in persistentVmRole.DataVirtualHardDisks)
                    details.DataDisks.Add(new VirtualMachineDisk(disk.Name, cachedVM, DecodeBase64(disk.Label), null));
                // Operating System Disk
                if (persistentVmRole.OSVirtualHardDisk != null)
                    details.OperatingSystemDisk = new VirtualMachineDisk(persistentVmRole.OSVirtualHardDisk.Name, cachedVM, DecodeBase64(persistentVmRole.OSVirtualHardDisk.Label), persistentVmRole.OSVirtualHardDisk.SourceImage);

                // Network
                details.InputEndpoints = new List<InputEndpoint>();
                // Only the first NetworkConfigurationSet among the configuration sets supplies
                // input endpoints; if there is none, or it has no endpoints, InputEndpoints stays
                // an empty list rather than null.
                var networkConfiguration = persistentVmRole.ConfigurationSets.OfType<NetworkConfigurationSet>().FirstOrDefault();
                if (networkConfiguration != null && networkConfiguration.InputEndpoints != null)
                {
                    if (networkConfiguration.InputEndpoints.Count > 0)
                    {
                        // Loop the Input Endpoints
                        foreach (var inputEndpoint in networkConfiguration.InputEndpoints)
                            details.InputEndpoints.Add(new InputEndpoint(
                                                            inputEndpoint.LocalPort, 
                                                            inputEndpoint.Name, 
                                                            inputEndpoint.Port, 
                                                            inputEndpoint.Protocol, 
                                                            inputEndpoint.VirtualIPAddress));
                    }
                }

                // Instance Endpoints
                details.InstanceEndpoints = new List<InstanceEndpoint>();
                // InstanceEndpoints is likewise always a list, empty when Azure reports none.
                if (instanceDetails.InstanceEndpoints != null)
                {
                    if (instanceDetails.InstanceEndpoints.Count > 0)
                    {
                        // Loop the Instance Endpoints
                        foreach (var instanceEndpoint in instanceDetails.InstanceEndpoints)
                            details.InstanceEndpoints.Add(new InstanceEndpoint(
                                                                instanceEndpoint.Name,
                                                                instanceEndpoint.VirtualIPAddress,
                                                                instanceEndpoint.PublicPort,
                                                                instanceEndpoint.LocalPort,
                                                                instanceEndpoint.Protocol));
                    }
                }

                // Cache
                if (cache == null)
                    cacheStore.VirtualMachineInstanceDetailsCacheList.Add(new Cache<VirtualMachineInstanceDetails>(details));
                else
                    cache.Update(details);
                return details;
            }
        }

        /// <summary>
        /// Same find-or-refresh-once loop as the detail lookup, but through
        /// LookupVirtualMachineInCache, which does not check expiry, so an expired list still
        /// answers if it holds the name.
        /// </summary>
        public void ExecuteVirtualMachineCommand(VirtualMachineInstanceCommand command, string virtualMachineName)
        {
            bool bList = false;
            VirtualMachineInstance vm;
            while (true)
            {
                vm = LookupVirtualMachineInCache(virtualMachineName);
                if (vm != null)
                    break;
                if (bList) throw new Exception($"ExecuteVirtualMachineCommand - Virtual Machine {virtualMachineName} cannot be found.");
                ListVirtualMachineInstances();
                bList = true;
            }
            
            using (var client = GetConnection())
            {
                // Each command targets the role by subscription, hosted service, deployment and VM
                // name taken from the cached entry; a command value outside the four cases does
                // nothing, and no cache is cleared afterwards.
                switch(command) {
                    case VirtualMachineInstanceCommand.START: client.StartRole(Settings.SubscriptionID, vm.HostedServiceName, vm.DeploymentName, vm.Name, new StartRoleOperation()); break;
                    case VirtualMachineInstanceCommand.SHUTDOWN: client.ShutdownRole(Settings.SubscriptionID, vm.HostedServiceName, vm.DeploymentName, vm.Name, new ShutdownRoleOperation()); break;
                    case VirtualMachineInstanceCommand.RESTART: client.RestartRole(Settings.SubscriptionID, vm.HostedServiceName, vm.DeploymentName, vm.Name, new RestartRoleOperation()); break;
                    case VirtualMachineInstanceCommand.DELETE: client.DeleteRole(Settings.SubscriptionID, vm.HostedServiceName, vm.DeploymentName, vm.Name); break;
                }
            }
        }

        #endregion
		#region Private
        /// <summary>
        /// Null maps to an empty string; otherwise the text is Base64-decoded and read as UTF-8,
        /// and malformed Base64 makes Convert.FromBase64String throw FormatException.
        /// </summary>
        private static string DecodeBase64(string encoded)
        {
            return encoded == null
                       ? string.Empty
                       : System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(encoded));
        }

        /// <summary>
        /// Returns null both when the list cache is empty or missing and when no instance has this
        /// exact, case-sensitive name.
        /// </summary>
        private VirtualMachineInstance LookupVirtualMachineInCache(string name)
        {
            // Try to look up in cache
            if (cacheStore.VirtualMachinesCache == null ||
                cacheStore.VirtualMachinesCache.Item == null ||
                cacheStore.VirtualMachinesCache.Item.Instances == null ||
                cacheStore.VirtualMachinesCache.Item.Instances.Count == 0) return null;

            return cacheStore.VirtualMachinesCache.Item.Instances.FirstOrDefault(vm => vm.Name == name);
        }

        /// <summary>
        /// A new client per operation, wrapped in using by each caller so it is disposed after the
        /// request; it is given Settings.ClientCertificate.
        /// </summary>
        private AzureServiceManagementClient GetConnection()
        {
            return new AzureServiceManagementClient(
                GetBinding(),
                new EndpointAddress(SERVICE_URL),
                Settings.ClientCertificate);
        }

        /// <summary>
        /// HTTPS transport security with a client certificate as the credential, matching the
        /// certificate handed to the client in GetConnection.
        /// </summary>
        private static WebHttpBinding GetBinding()
        {
            return new WebHttpBinding
            {
                Security = {
                               Mode = WebHttpSecurityMode.Transport,
                               Transport = { ClientCredentialType = HttpClientCredentialType.Certificate }
                           },
                Namespace = "http://schemas.microsoft.com/windowsazure"
            };
        }
        #endregion
    }
}
