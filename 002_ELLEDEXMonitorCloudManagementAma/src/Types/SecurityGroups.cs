using System.Collections.Generic;
using System.Linq;
using ELLEDEX.Monitor.CloudManagement.Amazon.Utils;

namespace ELLEDEX.Monitor.CloudManagement.Amazon.Types
{
    /// <summary>
    /// Represents a collection of security group class.
    /// </summary>
    public class SecurityGroups
    {
        /// <summary>
        /// Both lists are replaced with empty ones when null, so Groups and Exceptions are never
        /// null after construction. A partial result can carry groups and failures together.
        /// </summary>
        internal SecurityGroups(List<SecurityGroup> groups = null, List<AmazonCommunicationException> exceptions = null)
        {
            this.Groups = groups ?? new List<SecurityGroup>();
            Exceptions = exceptions ?? new List<AmazonCommunicationException>();
        }

        /// <summary>
        /// <para>Returns a string that represents the current instance.</para>
        /// </summary>
        /// <returns>
        /// <para>A string that represents the current object.</para>
        /// </returns>
        public override string ToString()
        {
            // This relies on Groups and Exceptions being non-null. The constructor guarantees
            // that, but a later internal assignment of null would make this throw.
            return string.Format("[SecurityGroups]: Groups={0}, Exceptions={1};", ServerTypesConverter.ToFormattedString(Groups.Select(g => g.ToString())), ServerTypesConverter.ToFormattedString(Exceptions.Select(e => e.ToString())));
        }

        /// <summary>
        /// <para>Gets the list of the security group.</para>
        /// </summary>
        public List<SecurityGroup> Groups { get;internal set; }

        /// <summary>
        /// <para>Gets the list of the exceptions.</para>
        /// </summary>
        public List<AmazonCommunicationException> Exceptions { get;internal set; }
    }
}
