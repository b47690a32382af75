using System;
using System.Runtime.CompilerServices;

namespace Rebex.Net
{
    /// <summary>
    /// Represents global and default settings of <see cref="Ssh"/> object operations.
    /// </summary>
    [Serializable()]
    public class SshSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SshSettings"/> class.
        /// </summary>
        public SshSettings()
        {
            // Created here so a new settings object never starts with null parameters. The
            // property setter still accepts null.
            SshParameters = new SshParameters();
        }

        /// <summary>
        /// Creates a shallow copy of the <see cref="SshSettings"/> object.
        /// </summary>
        /// <returns>
        /// A shallow copy of the <see cref="SshSettings"/> object.
        /// </returns>
        public SshSettings Clone()
        {
            // MemberwiseClone is shallow, so the clone shares the same SshParameters instance.
            // Changing its members affects both objects, but assigning a new instance to either
            // property does not.
            return (SshSettings)MemberwiseClone();
        }

        /// <summary>
        /// Gets or sets object for negotiating SSH2 protocol connections.
        /// </summary>
        /// <value>
        /// Instance of an <see cref="SshParameters"/> class. The default parameters are given by the constructor.
        /// </value>
        public SshParameters SshParameters { get; set; }

        /// <summary>
        /// Gets or sets a value whether all the (thread-sensitive) events based on a completed operation should be
        /// raised from the user code thread by default.
        /// </summary>
        /// <value>
        ///   <see langword="true"/> if the events should be raised from the thread which initiated the
        ///   operation; otherwise, <see langword="false"/> which means they could be raised from any thread. Default value is <see langword="false"/>.
        /// </value>
        public bool RaiseEventsFromCurrentThread { get; set; }

    }
}
