/*
 * Copies EC2 and CloudWatch SDK model objects into this library's own types, as extension methods
 * on the SDK collections. Each public converter returns a new empty list for null or empty input.
 * Otherwise it walks the items, builds one copy per item and stamps the caller's region on it.
 * Nested collections such as tags, permission rules, group pairs and alarm dimensions go through
 * private helpers that follow the same empty-in, empty-out rule. Two ToFormattedString overloads
 * turn string sequences and dictionaries into single-line text for the types' ToString methods.
 */
using System.Collections.Generic;
using System.Linq;
using ELLEDEX.Monitor.CloudManagement.Amazon.Types;
namespace ELLEDEX.Monitor.CloudManagement.Amazon.Utils
{
    internal static class ServerTypesConverter
    {
        /// <summary>
        /// Produces one SecurityGroup per SDK group, in input order. The region argument is
        /// optional and is stored as given, so it stays null when omitted.
        /// </summary>
        public static IEnumerable<SecurityGroup> ConvertSecurityGroups(this List<global::Amazon.EC2.Model.SecurityGroup> securityGroup, ELLEDEX.Monitor.CloudManagement.Amazon.Types.Region region = null)
        {
            var securityGroups = new List<SecurityGroup>();
            // Returning an empty list instead of null lets callers enumerate the result without
            // checking it first.
            if (securityGroup == null || securityGroup.Count == 0)
            {
                return securityGroups;
            }

            foreach (var awsSecurityGroup in securityGroup)
            {
                var securityGroupCopy = new SecurityGroup();

                securityGroupCopy.OwnerID = awsSecurityGroup.OwnerId;
                securityGroupCopy.VPCID = awsSecurityGroup.VpcId;
                securityGroupCopy.GroupID = awsSecurityGroup.GroupId;
                securityGroupCopy.GroupName = awsSecurityGroup.GroupName;
                securityGroupCopy.GroupDescription = awsSecurityGroup.Description;
                // The helpers return empty collections for missing tags or rules, so these three
                // properties are never null on a converted group.
                securityGroupCopy.Tags = ConvertTags(awsSecurityGroup.Tags);
                securityGroupCopy.IPPermissions = ConvertIPPermissions(awsSecurityGroup.IpPermissions);
                securityGroupCopy.IPPermissionsEgress = ConvertIPPermissions(awsSecurityGroup.IpPermissionsEgress);
                securityGroupCopy.Region = region;

                securityGroups.Add(securityGroupCopy);
            }

            return securityGroups;
        }

        /// <summary>
        /// Builds each Region from the SDK region's system name and endpoint. The display name
        /// comes from the SDK's RegionEndpoint lookup by that system name.
        /// </summary>
        public static List<Types.Region> ConvertRegions(this ICollection<global::Amazon.EC2.Model.Region> regions)
        {
            var regionsCopy = new List<Types.Region>();
            if (regions == null || regions.Count == 0)
            {
                return regionsCopy;
            }

            regionsCopy.AddRange(regions.Select(region => new Types.Region(global::Amazon.RegionEndpoint.GetBySystemName(region.RegionName).DisplayName, region.RegionName, region.Endpoint)));

            return regionsCopy;
        }

        /// <summary>
        /// Flattens reservations into a single list: each instance inside each reservation becomes
        /// one Instance that also carries its reservation's id, owner and requester. With two
        /// reservations holding 2 and 3 instances, the result has 5 items.
        /// </summary>
        public static IEnumerable<Instance> ConvertInstances(this List<global::Amazon.EC2.Model.Reservation> reservations, Types.Region region = null)
        {
            var instancesCopy = new List<Instance>();
            if (reservations == null || reservations.Count == 0)
            {
                return instancesCopy;
            }

            foreach (var reservation in reservations)
            {
                foreach (var awsInstance in reservation.Instances)
                {
                    var instanceCopy = new Instance();
                    // Only a Name tag with a non-empty value sets Name; a missing or blank tag
                    // leaves Name at its default.
                    var tagName = awsInstance.Tags.FirstOrDefault(i => i.Key == "Name");
                    if (tagName != null && !string.IsNullOrEmpty(tagName.Value))
                    {
                        instanceCopy.Name = tagName.Value;
                    }

                    instanceCopy.InstanceId = awsInstance.InstanceId;
                    instanceCopy.ReservationId = reservation.ReservationId;
                    instanceCopy.ReservationOwnerId = reservation.OwnerId;
                    instanceCopy.ReservationRequesterId = reservation.RequesterId;
                    instanceCopy.ImageId = awsInstance.ImageId;
                    instanceCopy.PrivateDNSName = awsInstance.PrivateDnsName;
                    instanceCopy.PublicDNSName = awsInstance.PublicDnsName;
                    instanceCopy.StateTransitionReason = awsInstance.StateTransitionReason;
                    instanceCopy.KeyName = awsInstance.KeyName;
                    // Launch index and launch time are stored as text through ToString, so their
                    // format follows each SDK type's default formatting.
                    instanceCopy.AmiLaunchIndex = awsInstance.AmiLaunchIndex.ToString();
                    instanceCopy.InstanceType = awsInstance.InstanceType;
                    instanceCopy.LaunchTime = awsInstance.LaunchTime.ToString();
                    instanceCopy.KernelId = awsInstance.KernelId;
                    instanceCopy.RamdiskId = awsInstance.RamdiskId;
                    instanceCopy.Platform = awsInstance.Platform;
                    instanceCopy.SubnetId = awsInstance.SubnetId;
                    instanceCopy.VpcId = awsInstance.VpcId;
                    instanceCopy.PrivateIPAddress = awsInstance.PrivateIpAddress;
                    instanceCopy.SourceDestCheck = awsInstance.SourceDestCheck;
                    instanceCopy.IPAddress = awsInstance.PublicIpAddress;
                    instanceCopy.Architecture = awsInstance.Architecture;
                    instanceCopy.RootDeviceName = awsInstance.RootDeviceName;
                    instanceCopy.RootDeviceType = awsInstance.RootDeviceType;
                    instanceCopy.InstanceLifeCycle = awsInstance.InstanceLifecycle;
                    instanceCopy.SpotInstanceRequestId = awsInstance.SpotInstanceRequestId;
                    instanceCopy.VirtualizationType = awsInstance.VirtualizationType;
                    instanceCopy.ClientToken = awsInstance.ClientToken;
                    instanceCopy.EbsOptimized = awsInstance.EbsOptimized;
                    instanceCopy.Region = region;
                    // Only the group names are kept, in the SDK's order.
                    instanceCopy.SecurityGroups = awsInstance.SecurityGroups.Select(g => g.GroupName).ToList();

                    // Placement, State and StateReason may be null on the SDK instance. When one
                    // is null, its fields keep their defaults and the conversion does not throw.
                    if (awsInstance.Placement != null)
                    {
                        instanceCopy.AvailabilityZone = awsInstance.Placement.AvailabilityZone;
                        instanceCopy.Tenancy = awsInstance.Placement.Tenancy;
                    }

                    if (awsInstance.State != null)
                    {
                        instanceCopy.StateCode = awsInstance.State.Code;
                        instanceCopy.StateDescription = awsInstance.State.Name;
                    }

                    if (awsInstance.StateReason != null)
                    {
                        instanceCopy.StateReasonCode = awsInstance.StateReason.Code;
                        instanceCopy.StateReasonMessage = awsInstance.StateReason.Message;
                    }

                    instancesCopy.Add(instanceCopy);
                }
            }

            return instancesCopy;
        }

        /// <summary>
        /// Maps each CloudWatch MetricAlarm field one to one onto an Alarm and stamps the given
        /// region. Timestamps, counts and the threshold keep their SDK values unchanged.
        /// </summary>
        public static List<Alarm> ConvertAlarms(this List<global::Amazon.CloudWatch.Model.MetricAlarm> alarms, ELLEDEX.Monitor.CloudManagement.Amazon.Types.Region region = null)
        {
            var alarmsCopy = new List<Alarm>();
            if (alarms == null || alarms.Count == 0)
            {
                return alarmsCopy;
            }

            foreach (var awsAlarm in alarms)
            {
                var alarmCopy = new Alarm();
                alarmCopy.Name = awsAlarm.AlarmName;
                alarmCopy.Arn = awsAlarm.AlarmArn;
                alarmCopy.Description = awsAlarm.AlarmDescription;
                alarmCopy.AlarmConfigurationLastUpdate = awsAlarm.AlarmConfigurationUpdatedTimestamp;
                alarmCopy.ActionsEnabled = awsAlarm.ActionsEnabled;
                // The three action lists are shared with the SDK object, not copied, so a change
                // to one shows in the other.
                alarmCopy.OKActions = awsAlarm.OKActions;
                alarmCopy.AlarmActions = awsAlarm.AlarmActions;
                alarmCopy.InsufficientDataActions = awsAlarm.InsufficientDataActions;
                alarmCopy.StateValue = awsAlarm.StateValue;
                alarmCopy.StateReason = awsAlarm.StateReason;
                alarmCopy.StateReasonData = awsAlarm.StateReasonData;
                alarmCopy.StateLastUpdate = awsAlarm.StateUpdatedTimestamp;
                alarmCopy.MetricName = awsAlarm.MetricName;
                alarmCopy.Namespace = awsAlarm.Namespace;
                alarmCopy.Statistic = awsAlarm.Statistic;
                // Dimensions become a name-to-value dictionary; ConvertDimensions throws on
                // duplicate names.
                alarmCopy.Dimensions = ConvertDimensions(awsAlarm.Dimensions);
                alarmCopy.Period = awsAlarm.Period;
                alarmCopy.Unit = awsAlarm.Unit;
                alarmCopy.EvaluationPeriods = awsAlarm.EvaluationPeriods;
                alarmCopy.Threshold = awsAlarm.Threshold;
                alarmCopy.ComparisionOperator = awsAlarm.ComparisonOperator;

                alarmCopy.Region = region;

                alarmsCopy.Add(alarmCopy);
            }

            return alarmsCopy;
        }

        /// <summary>
        /// Appends each string followed by a semicolon, starting from an empty string. The items a
        /// and b give a;b; and an empty sequence gives an empty string.
        /// </summary>
        public static string ToFormattedString(this IEnumerable<string> strings)
        {
            return strings.Aggregate("", (current, item) => current + (item + ";"));
        }

        /// <summary>
        /// Null gives an empty string. Each pair becomes [Name=key, Value=value] with no separator,
        /// so a pair Env/prod gives [Name=Env, Value=prod]. The order follows the dictionary's
        /// enumeration.
        /// </summary>
        public static string ToFormattedString(this Dictionary<string, string> tags)
        {
            if (tags == null)
            {
                return string.Empty;
            }

            return tags.Aggregate("", (current, pair) => current + string.Format("[Name={0}, Value={1}]", pair.Key, pair.Value));
        }

        /// <summary>
        /// Copies tags into a dictionary keyed by tag key. Dictionary.Add throws ArgumentException
        /// if two tags share a key, which aborts the whole security group conversion.
        /// </summary>
        private static Dictionary<string, string> ConvertTags(this ICollection<global::Amazon.EC2.Model.Tag> tags)
        {
            var tagsCopy = new Dictionary<string, string>();
            if (tags == null || tags.Count == 0)
            {
                return tagsCopy;
            }

            foreach (var tag in tags)
            {
                tagsCopy.Add(tag.Key, tag.Value);
            }

            return tagsCopy;
        }

        /// <summary>
        /// Copies each permission rule's protocol, port range, group pairs and IP ranges in input
        /// order; both port values are cast to int.
        /// </summary>
        private static List<IPPermission> ConvertIPPermissions(this ICollection<global::Amazon.EC2.Model.IpPermission> ipPermissions)
        {
            var permissions = new List<IPPermission>();
            if (ipPermissions == null || ipPermissions.Count == 0)
            {
                return permissions;
            }

            foreach (var ipPermission in ipPermissions)
            {
                var permission = new IPPermission();

                permission.IPProtocol = ipPermission.IpProtocol;
                permission.FromPort = (int)ipPermission.FromPort;
                permission.ToPort = (int)ipPermission.ToPort;
                permission.UserIDGroupPairs = ConvertUserIDGroupPairs(ipPermission.UserIdGroupPairs);
                // The SDK's IP range collection is assigned directly, not copied.
                permission.IPRange = ipPermission.IpRanges;
                permissions.Add(permission);
            }

            return permissions;
        }

        /// <summary>
        /// Keeps the user id, group id and group name of each pair, in input order.
        /// </summary>
        private static List<UserIDGroupPair> ConvertUserIDGroupPairs(this ICollection<global::Amazon.EC2.Model.UserIdGroupPair> idGroupPairs)
        {
            var pairs = new List<UserIDGroupPair>();
            if (idGroupPairs == null || idGroupPairs.Count == 0)
            {
                return pairs;
            }

            pairs.AddRange(idGroupPairs.Select(pair => new UserIDGroupPair(pair.UserId, pair.GroupId, pair.GroupName)));

            return pairs;
        }

        /// <summary>
        /// Works like ConvertTags: a duplicate dimension name makes Add throw ArgumentException,
        /// which aborts the alarm conversion.
        /// </summary>
        private static Dictionary<string, string> ConvertDimensions(this ICollection<global::Amazon.CloudWatch.Model.Dimension> dimensions)
        {
            var dimensionsCopy = new Dictionary<string, string>();
            if (dimensions == null || dimensions.Count == 0)
            {
                return dimensionsCopy;
            }

            foreach (var dimension in dimensions)
            {
                dimensionsCopy.Add(dimension.Name, dimension.Value);
            }

            return dimensionsCopy;
        } 
    }
}
