using System.Collections.Generic;
using System.Linq;
using ELLEDEX.Monitor.CloudManagement.Amazon.Utils;

namespace ELLEDEX.Monitor.CloudManagement.Amazon.Types
{
    /// <summary>
    /// Represents an Amazon IP permission. 
    /// </summary>
    public class IPPermission
    {
        /// <summary>
        /// Only code in this library creates permissions; both lists start null until they are
        /// assigned.
        /// </summary>
        internal IPPermission() {}

        /// <summary>
        ///     <para>Gets the Protocol.</para>
        /// </summary>
        public string IPProtocol { get; internal set; }

        /// <summary>
        ///     <para>Gets the bottom of the range of TCP/UDP ports.</para>
        /// </summary>
        public int FromPort { get; internal set; }

        /// <summary>
        ///     <para>Gets the top of the range of Protocol port numbers.</para>
        /// </summary>
        public int ToPort { get; internal set; }

        /// <summary>
        /// <para>Gets the list of security group and AWS account ID pairs.</para>
        /// </summary>
        public List<UserIDGroupPair> UserIDGroupPairs { get; internal set; }

        /// <summary>
        ///     <para>Gets the IP ranges.</para>
        /// </summary>
        public List<string> IPRange { get; internal set; }

        /// <summary>
        /// <para>Returns a string that represents the current instance.</para>
        /// </summary>
        /// <returns>
        /// <para>A string that represents the current object.</para>
        /// </returns>
        public override string ToString()
        {
            // Both UserIDGroupPairs and IPRange must be set before this is called, because Select
            // on a null list throws. FromPort and ToPort are ints, so they print as 0 when unset.
            return string.Format("[IPPermission]: IPProtocol={0}, FromPort={1}, ToPort={2}, UserIDGroupPairs={3}, IPRange={4};", IPProtocol, FromPort, ToPort, ServerTypesConverter.ToFormattedString(UserIDGroupPairs.Select(u => u.ToString())), ServerTypesConverter.ToFormattedString(IPRange));
        }
    }
}
