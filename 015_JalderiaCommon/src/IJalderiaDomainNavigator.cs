/*
 * Declares Active Directory browsing: listing the containers, computers and users under a
 * container given by Guid, fetching one container's details, and searching each object kind by
 * name.
 */
using System;

namespace Jalderia.Common
{
    /// <summary>
    /// Interface provides Active Directory navigation.
    /// </summary>
    public interface IJalderiaDomainNavigator
    {
        JalderiaADContainerInfo[] EnumContainers(Guid container_id);
        JalderiaADComputerInfo[] EnumComputers(Guid container_id);
        JalderiaADUserInfo[] EnumUsers(Guid container_id);
        /// <summary>
        /// Uses the bool-plus-out pattern, so the result tells the caller whether container_info
        /// was filled.
        /// </summary>
        bool GetContainerInfo(Guid container_id, out JalderiaADContainerInfo container_info);
        JalderiaADContainerInfo[] SearchContainers(string container_name);
        JalderiaADComputerInfo[] SearchComputers(string computer_name);
        JalderiaADUserInfo[] SearchUsers(string user_name);
    }
}
