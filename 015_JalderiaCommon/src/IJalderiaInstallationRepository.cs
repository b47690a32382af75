using System;

namespace Jalderia.Common
{
    /// <summary>
    /// The interface specifies functionality for client of installation service.
    /// </summary>
    public interface IJalderiaInstallationRepository
    {
        #region Interface IJalderiaInstallationRepository Members
        /// <summary>
        /// Add package to repository.
        /// </summary>
        /// <param name="filePath">Path to msi-file of package.</param>
        /// <param name="roleMask">Computer role.</param>
        /// <param name="productCode">Assigned product code of package.</param>
        void AddPackage(String filePath, JalderiaComputerRole roleMask, out String productCode);
        /// <summary>
        /// Remove package from repository.
        /// </summary>
        /// <param name="productCode">Product code of package.</param>
        void RemovePackage(String productCode);
        /// <summary>
        /// Query package data.
        /// </summary>
        /// <param name="productCode">Product code of package.</param>
        /// <param name="capacity">Desired capacity.</param>
        /// <param name="packageInfo">Package info.</param>
        /// <returns>Return true if package found, else return false.</returns>
        bool QueryPackage(String productCode, int capacity, out JalderiaInstallationPackageInfo packageInfo);
        /// <summary>
        /// Enum packages in repository.
        /// </summary>
        /// <param name="capacity">Desired packages capacity.</param>
        /// <param name="orderByDescendingInstallationOrder">Show products ordered by descending installation order.</param>
        /// <returns>Package list.</returns>
        JalderiaInstallationPackageInfo[] EnumPackages(int capacity, bool orderByDescendingInstallationOrder);
        /// <summary>
        /// Get package list by specified role.
        /// </summary>
        /// <param name="roleMask">Role mask.</param>
        /// <param name="capacity">Desired packages capacity.</param>
        /// <param name="orderByDescendingInstallationOrder">Show products ordered by descending installation order.</param>
        /// <returns>Package list for specified role.</returns>
        JalderiaInstallationPackageInfo[] GetProductsByRole(JalderiaComputerRole roleMask, int capacity, bool orderByDescendingInstallationOrder);
        /// <summary>
        /// Get useless products by specified role.
        /// </summary>
        /// <param name="roleMask">Role mask.</param>
        /// <param name="capacity">Desired packages capacity.</param>
        /// <param name="orderByDescendingInstallationOrder">Show products ordered by descending installation order.</param>
        /// <returns>Package list for specified role.</returns>
        JalderiaInstallationPackageInfo[] GetUselessProductsByRole(JalderiaComputerRole roleMask, int capacity, bool orderByDescendingInstallationOrder);
        /// <summary>
        /// Get role products.
        /// </summary>
        /// <param name="capacity">Desired packages capacity.</param>
        /// <param name="orderByDescendingInstallationOrder">Show products ordered by descending installation order.</param>
        /// <returns>Package list for specified role.</returns>
        JalderiaInstallationPackageInfo[] GetRoleProducts(int capacity, bool orderByDescendingInstallationOrder);
        #endregion
    }
}
