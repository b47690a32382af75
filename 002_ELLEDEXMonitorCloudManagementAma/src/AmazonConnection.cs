/*
 * Wraps the AWS EC2 and CloudWatch SDK clients behind calls that either target one region or, when
 * no region is given, loop over every region found by ListRegions. Each call gets a fresh client
 * from the shared factory and disposes of it, then maps SDK responses into the library's own types
 * through ServerTypesConverter. The region list is cached per connection, so only the first
 * successful ListRegions call queries AWS. Error handling differs between calls: some put errors
 * on the result, some collect them, and some throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Amazon;
using Amazon.CloudWatch;
using Amazon.CloudWatch.Model;
using Amazon.EC2;
using Amazon.EC2.Model;
using ELLEDEX.Monitor.CloudManagement.Amazon.Types;
using ELLEDEX.Monitor.CloudManagement.Amazon.Utils;
using Region = ELLEDEX.Monitor.CloudManagement.Amazon.Types.Region;
using Instance = ELLEDEX.Monitor.CloudManagement.Amazon.Types.Instance;

namespace ELLEDEX.Monitor.CloudManagement.Amazon
{
    public class AmazonConnection
    {
        /// <summary>
        /// Builds EC2 and CloudWatch clients per region from the current settings; the Settings
        /// property reads and replaces the settings held here.
        /// </summary>
        private readonly AmazonClientFactory factory;
        /// <summary>
        /// Per-instance cache, so the region list is shared by every call made through this
        /// connection object but not across connections.
        /// </summary>
        private readonly CacheStore cacheStore = new CacheStore();

        public AmazonConnection(string accessKey, string secretKey)
        {
            factory = new AmazonClientFactory(new AmazonSettings(accessKey, secretKey));
        }

        public AmazonConnection(AmazonSettings settings)
        {
            factory = new AmazonClientFactory(settings);
        }

        public AmazonSettings Settings
        {
            get { return factory.Settings; }
            set { factory.Settings = value; }
        }

        /// <summary>
        /// Returns the cached region list if there is one; otherwise it asks EC2 for regions and
        /// stores the result only when the call succeeded, so a failed lookup is retried next time.
        /// </summary>
        public Regions ListRegions()
        {
            var cachedItem = cacheStore.LookupRegions();
            if (cachedItem != null) return cachedItem;
            
            var result = new Regions(null);
            try
            {
                // Regions are discovered through a fixed Tokyo (ap-northeast-1) endpoint; the
                // response lists regions in general, not just that one.
                using (var client = factory.GetEC2Client(RegionEndpoint.APNortheast1))
                {
                    var response = client.DescribeRegions(new DescribeRegionsRequest());
                    var output = ServerTypesConverter.ConvertRegions(response.DescribeRegionsResult.Regions);
                    result.Items = output;
                }
                cacheStore.SetRegions(result);
            }
            catch (Exception ex)
            {
                // A failure is reported on the result rather than thrown, so callers must check
                // IsError or the Items emptiness.
                result.IsError = true;
                result.ErrorDescription = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Counts instances and security groups, across all regions when region is null, and turns
        /// any thrown exception into IsError and ErrorDescription. If instance listing throws,
        /// SecurityGroups stays unset.
        /// </summary>
        public Overview GetOverview(Region region = null)
        {
            var result = new Overview {Region = region};
            try
            {
                result.VirtualMachineInstances = ListInstances(region).Items.Count;
                result.SecurityGroups = ListSecurityGroups(region).Groups.Count;
            }
            catch (Exception ex)
            {
                result.IsError = true;
                result.ErrorDescription = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// With no region, a failing region is recorded in Exceptions and the loop moves on, so
        /// partial results are returned; with a region given, SDK exceptions propagate to the
        /// caller.
        /// </summary>
        public SecurityGroups ListSecurityGroups(Region region = null)
        {
            var result = new SecurityGroups(null, null);
            if (region == null)
            {
                var regions = ListRegions();
                // An empty or failed region lookup yields an empty result with no recorded
                // exception.
                if (regions == null || regions.Items == null || regions.Items.Count == 0) return result;
                foreach (var reg in regions.Items)
                {
                    try
                    {
                        using (var client = factory.GetEC2Client(reg.Identifier))
                        {
                            var response =
                                client.DescribeSecurityGroups(new DescribeSecurityGroupsRequest());
                            if (response != null && response.DescribeSecurityGroupsResult != null)
                            {
                                // A new Region is built from each listed region so converted
                                // groups carry their own region rather than the shared list entry.
                                result.Groups.AddRange(ServerTypesConverter.ConvertSecurityGroups(response.DescribeSecurityGroupsResult.SecurityGroups, new Region(reg.Name, reg.Identifier, reg.Endpoint)));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        result.Exceptions.Add(new AmazonCommunicationException(ex.Message, ex, null));
                    }
                }
            }
            else
            {
                using (var client = factory.GetEC2Client(region.Identifier))
                {
                    var response = client.DescribeSecurityGroups(new DescribeSecurityGroupsRequest());
                    if (response != null && response.DescribeSecurityGroupsResult != null)
                    {
                        result.Groups.AddRange(ServerTypesConverter.ConvertSecurityGroups(response.DescribeSecurityGroupsResult.SecurityGroups, region));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Unlike ListSecurityGroups, the all-regions path stops at the first failing region and
        /// rethrows it wrapped in AmazonCommunicationException, discarding instances already
        /// gathered.
        /// </summary>
        public Instances ListInstances(Region region = null)
        {
            var result = new Instances(null);
            if (region == null)
            {
                var regions = ListRegions();
                if (regions == null || regions.Items == null || regions.Items.Count == 0) return result;
                foreach (var reg in regions.Items)
                {
                    try
                    {
                        using (var client = factory.GetEC2Client(reg.Identifier))
                        {
                            var response =
                                client.DescribeInstances(new DescribeInstancesRequest());
                            // Regions with no reservations are skipped, so the conversion only
                            // runs when there is something to convert.
                            if (response != null && response.DescribeInstancesResult != null &&
                                response.DescribeInstancesResult.Reservations.Count > 0)
                            {
                                result.Items.AddRange(ServerTypesConverter.ConvertInstances(response.DescribeInstancesResult.Reservations, new Region(reg.Name, reg.Identifier, reg.Endpoint)));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new AmazonCommunicationException(ex.Message, ex, null);
                    }
                }
            }
            else
            {
                using (var client = factory.GetEC2Client(region.Identifier))
                {
                    var response = client.DescribeInstances(new DescribeInstancesRequest());
                    if (response != null && response.DescribeInstancesResult != null &&
                        response.DescribeInstancesResult.Reservations.Count > 0)
                    {
                        result.Items.AddRange(ServerTypesConverter.ConvertInstances(
                            response.DescribeInstancesResult.Reservations, region));
                    }
                }
            }
            return result;
        }

        public void ExecuteInstanceCommand(InstanceCommand command, string instanceId, Region region = null, bool force = false)
        {
            ExecuteInstanceCommand(command, GetInstance(instanceId, region), force);
        }

        /// <summary>
        /// Sends one EC2 request for the given instance in that instance's own region;
        /// InstanceCommand values not handled below send nothing.
        /// </summary>
        public void ExecuteInstanceCommand(InstanceCommand command, Instance instance, bool force = false)
        {
            // Guards the case where GetInstance found no match for the id.
            if (instance == null) throw new Exception("Invalid instance at execute command request.");
            using (var client = factory.GetEC2Client(instance.Region.Identifier))
            {
                switch (command)
                {
                    case InstanceCommand.Stop:
                        var stopRequest = new StopInstancesRequest();
                        stopRequest.InstanceIds.Add(instance.InstanceId);
                        stopRequest.Force = force;
                        client.StopInstances(stopRequest);
                        break;
                    case InstanceCommand.Reboot:
                        var rebootRequest = new RebootInstancesRequest();
                        rebootRequest.InstanceIds.Add(instance.InstanceId);
                        client.RebootInstances(rebootRequest);
                        break;
                    // Run launches one new instance by copying image, type, private IP, key,
                    // kernel and security groups from the given instance, rather than starting the
                    // existing one.
                    case InstanceCommand.Run:
                        var runRequest = new RunInstancesRequest();
                        runRequest.MinCount = 1;
                        runRequest.MaxCount = 1;
                        runRequest.ImageId = instance.ImageId;
                        runRequest.InstanceType = instance.InstanceType;
                        runRequest.PrivateIpAddress = instance.PrivateIPAddress;
                        runRequest.KeyName = instance.KeyName;
                        runRequest.KernelId = instance.KernelId;
                        runRequest.SecurityGroups.AddRange(instance.SecurityGroups);
                        client.RunInstances(runRequest);
                        break;
                    case InstanceCommand.Unmonitor:
                        var unmonitorRequest = new UnmonitorInstancesRequest();
                        unmonitorRequest.InstanceIds.Add(instance.InstanceId);
                        client.UnmonitorInstances(unmonitorRequest);
                        break;
                    case InstanceCommand.Monitor:
                        var monitorRequest = new MonitorInstancesRequest();
                        monitorRequest.InstanceIds.Add(instance.InstanceId);
                        client.MonitorInstances(monitorRequest);
                        break;
                    case InstanceCommand.Terminate:
                        var terminateRequest = new TerminateInstancesRequest();
                        terminateRequest.InstanceIds.Add(instance.InstanceId);
                        client.TerminateInstances(terminateRequest);
                        break;
                    case InstanceCommand.Start:
                        var startRequest = new StartInstancesRequest();
                        startRequest.InstanceIds.Add(instance.InstanceId);
                        client.StartInstances(startRequest);
                        break;
                }
            }
        }

        /// <summary>
        /// Filters DescribeInstances by instance id. With no region it searches regions in list
        /// order and returns the first region that has any reservation for that id; null means no
        /// region matched.
        /// </summary>
        public Instance GetInstance(string instanceId, Region region = null)
        {
            var request = new DescribeInstancesRequest();
            request.Filters.Add(new Filter("instance-id", new List<string> { instanceId }));
            if (region != null)
            {
                using (var client = factory.GetEC2Client(region.Identifier))
                {
                    var response = client.DescribeInstances(request);
                    if (response != null && response.DescribeInstancesResult != null &&
                        response.DescribeInstancesResult.Reservations.Count > 0)
                    {
                        var regionalInstance =
                            ServerTypesConverter.ConvertInstances(response.DescribeInstancesResult.Reservations,
                                                                  region).FirstOrDefault();
                        return regionalInstance;
                    }
                }
            }
            else
            {
                var regions = ListRegions();
                foreach (var reg in regions.Items)
                {
                    using (var client = factory.GetEC2Client(reg.Identifier))
                    {
                        var response = client.DescribeInstances(request);
                        if (response == null || response.DescribeInstancesResult == null ||
                            response.DescribeInstancesResult.Reservations.Count == 0) continue;
                        var regionalInstance =
                            ServerTypesConverter.ConvertInstances(response.DescribeInstancesResult.Reservations,
                                                                  new Region(reg.Name, reg.Identifier, reg.Endpoint)).
                                FirstOrDefault();
                        return regionalInstance;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Lists alarms currently in the ALARM state, newest state change first, capped at maxItems
        /// across the searched regions.
        /// </summary>
        public Alarms ListLastTriggeredAlarms(Region region = null, int maxItems = 100)
        {
            if (maxItems < 1) throw new ArgumentOutOfRangeException("maxItems", "Max items but be a positive number.");
            var result = ListAlarms(region, maxItems, true);
            // OrderBy then Reverse gives descending order; for example updates at 09:00, 11:00,
            // 10:00 come out as 11:00, 10:00, 09:00.
            result.Items = result.Items.OrderBy(a => a.StateLastUpdate).Reverse().ToList();
            return result;
        }

        public Alarms ListLastAlarms(Region region = null, int maxItems = 100)
        {
            if (maxItems < 1) throw new ArgumentOutOfRangeException("maxItems", "Max items but be a positive number.");
            var result = ListAlarms(region, maxItems, false);
            result.Items = result.Items.OrderBy(a => a.StateLastUpdate).Reverse().ToList();
            return result;
        }

        /// <summary>
        /// With no region, each region is asked only for the remaining quota: with maxItems 100, if
        /// the first region returns 30 the next is asked for 70, and the loop stops once 100 are
        /// gathered.
        /// </summary>
        private Alarms ListAlarms(Region region = null, int maxItems = 100, bool triggeredOnly = false)
        {
            if (maxItems < 1) throw new ArgumentOutOfRangeException("maxItems", "Max items but be a positive number.");
            var result = new Alarms();
            result.Region = region;
            if (region != null)
            {
                result.Items = GetAlarms(region, maxItems, triggeredOnly);
            }
            else
            {
                var regions = ListRegions();
                foreach (var r in regions.Items)
                {
                    result.Items.AddRange(GetAlarms(new Region(r.Identifier), maxItems - result.Items.Count,
                                                    triggeredOnly));
                    if (result.Items.Count == maxItems) break;
                }
            }
            return result;
        }

        /// <summary>
        /// Pages through DescribeAlarms until maxItems alarms are collected or no NextToken
        /// remains.
        /// </summary>
        private List<Alarm> GetAlarms(Region region, int maxItems, bool triggeredOnly)
        {
            var request = new DescribeAlarmsRequest();
            // Each page is limited to 100 records; for maxItems 250 this fetches pages of up to
            // 100 and returns once the 250th alarm is added.
            request.MaxRecords = maxItems > 100 ? 100 : maxItems;
            // Restricts the query to alarms whose state is ALARM.
            if (triggeredOnly) request.StateValue = "ALARM";
            var result = new List<Alarm>();
            
            using (var client = factory.GetCloudWatchClient(region.Identifier))
            {
                while (true)
                {
                    var response = client.DescribeAlarms(request);
                    if (response == null || response.DescribeAlarmsResult == null) break;
                    var items = ServerTypesConverter.ConvertAlarms(response.DescribeAlarmsResult.MetricAlarms, region);
                    foreach (var i in items)
                    {
                        // Stops mid-page so the result never exceeds maxItems.
                        if (result.Count == maxItems) return result;
                        result.Add(i);
                    }
                    if (result.Count == maxItems) return result;
                    if (string.IsNullOrEmpty(response.DescribeAlarmsResult.NextToken)) break;
                    // Reusing the same request with the returned token fetches the next page.
                    request.NextToken = response.DescribeAlarmsResult.NextToken;
                }
            }
            return result;
        }

        /// <summary>
        /// Looks an alarm up by exact name; with no region it returns the first region whose
        /// response contains it, and null if none does.
        /// </summary>
        public Alarm GetAlarm(string alarmName, Region region = null)
        {
            var request = new DescribeAlarmsRequest();
            request.AlarmNames.Add(alarmName);
            request.MaxRecords = 1;
            if (region != null)
            {
                using (var client = factory.GetCloudWatchClient(region.Identifier))
                {
                    var response = client.DescribeAlarms(request);

                    // In the single-region path an empty MetricAlarms list still reaches
                    // FirstOrDefault, which returns null.
                    if (response != null && response.DescribeAlarmsResult != null)
                    {
                        var regionalAlarm =
                            ServerTypesConverter.ConvertAlarms(response.DescribeAlarmsResult.MetricAlarms, region)
                                                .FirstOrDefault();
                        return regionalAlarm;
                    }
                }
            }
            else
            {
                var regions = ListRegions();
                foreach (var reg in regions.Items)
                {
                    using (var client = factory.GetCloudWatchClient(reg.Identifier))
                    {
                        var response = client.DescribeAlarms(request);
                        if (response == null || response.DescribeAlarmsResult == null ||
                            response.DescribeAlarmsResult.MetricAlarms.Count == 0) continue;
                        var regionalAlarm =
                            ServerTypesConverter.ConvertAlarms(response.DescribeAlarmsResult.MetricAlarms,
                                                               new Region(reg.Name, reg.Identifier, reg.Endpoint))
                                                .FirstOrDefault();
                        return regionalAlarm;
                    }
                }
            }
            return null;
        }
    }
}
