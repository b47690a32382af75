using System.Collections.Generic;
using System.Linq;
using ELLEDEX.Monitor.CloudManagement.Amazon.Utils;

namespace ELLEDEX.Monitor.CloudManagement.Amazon.Types
{
    /// <summary>Represents a collection of AWS regions class.
    /// </summary>
    public class Regions
    {
        /// <summary>
        /// A null list becomes an empty one. CacheStore skips a Regions object whose Items is null,
        /// so this keeps a default-built object cacheable.
        /// </summary>
        internal Regions(List<Region> list = null)
        {
            Items = list ?? new List<Region>();
        }

        /// <summary>
        /// <para>Returns a string that represents the current instance.</para>
        /// </summary>
        /// <returns>
        /// <para>A string that represents the current object.</para>
        /// </returns>
        public override string ToString()
        {
            // IsError and ErrorDescription are independent of Items. A failed fetch can still
            // carry an empty, non-null Items list and be cached by CacheStore.
            return string.Format("[Regions]: IsError={0}, ErrorDescription={1}, Items={2}", IsError ? "Yes" : "No", ErrorDescription ?? "-empty-", ServerTypesConverter.ToFormattedString(Items.Select(i => i.ToString())));
        }

        /// <summary>
        ///     <para>Gets a value indicating whether an error occured.
        ///     </para>
        /// </summary>
        /// <value>
        /// <c>true</c> if [is error]; otherwise, <c>false</c>.
        /// </value>
        public bool IsError { get;internal set; }

        /// <summary>
        ///     <para>Gets the error description.
        ///     </para>
        /// </summary>
        /// <value>The error occured description.
        /// </value>
        public string ErrorDescription { get;internal set; }

        /// <summary>Gets the list of Amazon Resource instance AWS region.
        /// </summary>
        /// <value>The list of Amazon Resource instance AWS region.</value>
        public List<Region> Items { get;internal set; }
    }
}
