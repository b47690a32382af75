/*
 * Carries one security group's identity, tags, inbound and outbound permission rules and source
 * region. ConvertSecurityGroups copies these from the SDK model, and ToString formats them on one
 * line.
 */
using System.Collections.Generic;
using System.Linq;

namespace ELLEDEX.Monitor.CloudManagement.Amazon.Types
{
    using ELLEDEX.Monitor.CloudManagement.Amazon.Utils;

    public class SecurityGroup
    {
        internal SecurityGroup() {}

        public string OwnerID { get; internal set; }

        public string VPCID { get; internal set; }

        public string GroupID { get; internal set; }

        public string GroupName { get; internal set; }

        public string GroupDescription { get; internal set; }

        public Dictionary<string, string> Tags { get; internal set; }

        /// <summary>
        /// Inbound rules; this is an empty list when the SDK group has none.
        /// </summary>
        public List<IPPermission> IPPermissions { get; internal set; }

        public List<IPPermission> IPPermissionsEgress { get; internal set; }

        public Region Region { get; internal set; }

        public override string ToString()
        {
            // The Tags overload of ToFormattedString accepts null, but Select needs both
            // permission lists to be non-null. ConvertSecurityGroups sets all three. A null Region
            // prints as No region.
            return string.Format("[SecurityGroup]: OwnerID={0}, VPCID={1}, GroupID={2}, GroupName={3}, GroupDescription={4}, Tags={5}, IPPermissions={6}, IPPermissionsEgress={7}, Region={8};",
                                 OwnerID,
                                 VPCID,
                                 GroupID,
                                 GroupName,
                                 GroupDescription,
                                 Tags.ToFormattedString(),
                                 IPPermissions.Select(i => i.ToString()).ToFormattedString(),
                                 IPPermissionsEgress.Select(i => i.ToString()).ToFormattedString(),
                                 (object)Region ?? "No region.");
        }
    }
}
