using System;

namespace ELLEDEX.Monitor.CloudManagement.Amazon.Types
{
    /// <summary>
    ///     <para>Represents an AWS region.
    ///     </para>
    /// </summary>
    public class Region : IEquatable<Region>
    {
        /// <summary>
        ///     <para>Creates an instance of the <see cref="Region"/> class.
        ///     </para>
        /// </summary>
        /// <param name="identifier">
        ///     <para>Network identifier.
        ///     </para>
        /// </param>
        public Region(string identifier)
        {
            // A region made from its identifier alone has a null name and endpoint. It still
            // equals a fully described region with the same identifier.
            Identifier = identifier;
        }

        /// <summary>
        ///     <para>Creates an instance of the <see cref="Region"/> class.
        ///     </para>
        /// </summary>
        /// <param name="name">
        ///     <para>Display name of the region.
        ///     </para>
        /// </param>
        /// <param name="identifier">
        ///     <para>Network identifier.
        ///     </para>
        /// </param>
        /// <param name="endpoint">
        ///     <para>Fully qualified domain name.
        ///     </para>
        /// </param>
        internal Region(string name, string identifier, string endpoint)
        {
            // This constructor is used when a region's full description is known. Name and
            // endpoint are for display and addressing only and take no part in equality.
            Name = name;
            Identifier = identifier;
            Endpoint = endpoint;
        }

        /// <summary>
        /// <para>Returns a string that represents the current instance.</para>
        /// </summary>
        /// <returns>
        /// <para>A string that represents the current instance.</para>
        /// </returns>
        public override string ToString()
        {
            // Each null field prints as "-empty-". A region built from an identifier alone
            // therefore shows Name=-empty- and Endpoint=-empty-.
            return string.Format("[Region]: Name={0}, Identifier={1}, Endpoint={2};", Name ?? "-empty-", Identifier ?? "-empty-", Endpoint ?? "-empty-");
        }

        /// <summary>
        ///     <para>Gets the display name of the region e.g. 'US East (N.virginia) region'.
        ///     </para>
        /// </summary>
        /// <value> 
        ///     <para>Display name of the region.
        ///     </para>
        /// </value>
        /// <seealso cref="T:ELLEDEX.Monitor.CloudManagement.Amazon.Types.Region"/>
        public string Name { get; internal set; }

        /// <summary>
        ///     <para>Gets the network identifier e.g. 'us-east-1' for the above region 'US East (N.virginia) region'.
        ///     </para>
        /// </summary>
        /// <value>
        ///     <para>Network identifier.
        ///     </para>
        /// </value>
        /// <seealso cref="T:ELLEDEX.Monitor.CloudManagement.Amazon.Types.Region"/>
        public string Identifier { get; internal set; }

        /// <summary>
        ///     <para>Gets the entry point from which AWS web service is accessed, for example 'ec2.us-east-1.amazonaws.com'.
        ///     </para>
        /// </summary>
        /// <value>
        ///     <para>Fully qualified domain name.
        ///     </para>
        /// </value>
        /// <seealso cref="T:ELLEDEX.Monitor.CloudManagement.Amazon.Types.Region"/>
        public string Endpoint { get; internal set; }

        /// <summary>
        ///     <para>Equals the specified instance.
        ///     </para>
        /// </summary>
        /// <param name="other">
        ///     <para>The other.
        ///     </para>
        /// </param>
        /// <returns>
        ///     <para><c>true</c> if the supplied <paramref name="other"/> is equal the current <see cref="Region"/> object; otherwise, <c>false</c>.
        ///     </para>
        /// </returns>
        public bool Equals(Region other)
        {
            // Equality rests only on Identifier, compared ordinally and case-sensitively.
            // Region("us-east-1") equals a region named "US East" with the same identifier,
            // whatever their endpoints. Null is never equal.
            return other != null && this.Identifier == other.Identifier;
        }

    }
}
