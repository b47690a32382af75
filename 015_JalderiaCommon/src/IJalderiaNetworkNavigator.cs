using System;

namespace Jalderia.Common
{
    /// <summary>
    /// Interface provides network navigation.
    /// </summary>
    public interface IJalderiaNetworkNavigator
    {
        /// <summary>
        /// Both results come back from one call, one array for containers and one for computers.
        /// </summary>
        void EnumNetwork(Guid container_id, out JalderiaNetworkContainerInfo[] containers, out JalderiaNetworkComputerInfo[] computers);
    }
}
