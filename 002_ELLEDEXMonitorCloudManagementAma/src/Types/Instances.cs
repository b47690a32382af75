using System.Collections.Generic;
using System.Linq;
using ELLEDEX.Monitor.CloudManagement.Amazon.Utils;

namespace ELLEDEX.Monitor.CloudManagement.Amazon.Types
{
    /// <summary>
    ///    Represents a collection of Amazon resource instance class.
    /// </summary>
    public class Instances
    {
        /// <summary>
        /// A null list becomes an empty one, so Items is never null after construction.
        /// </summary>
        internal Instances(List<Instance> list = null)
        {
            Items = list ?? new List<Instance>();
        }

        /// <summary>
        /// <para>Returns a string that represents the current instance.</para>
        /// </summary>
        /// <returns>
        /// <para>A string that represents the current object.</para>
        /// </returns>
        public override string ToString()
        {
            // Each instance renders through its own ToString, so null ids print as "-empty-"
            // inside the list.
            return string.Format("[Instances]: Items={0};", ServerTypesConverter.ToFormattedString(Items.Select(i => i.ToString())));
        }

        /// <summary>
        /// <para>Gets the list of Amazon resource instance.</para>
        /// </summary>
        public List<Instance> Items { get;internal set; }
    }
}
