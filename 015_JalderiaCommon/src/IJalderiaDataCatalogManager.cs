using System;
using System.Collections.Generic;

namespace Jalderia.Common
{
    /// <summary>
    /// Interface to access to catalog management functionality.
    /// </summary>
    public interface IJalderiaDataCatalogManager
    {
        /// <summary>
        /// Create catalog.
        /// </summary>
        /// <param name="catalogInfo">Information about catalog.</param>
        void CreateCatalog(ref JalderiaDataCatalogInfo catalogInfo);

        /// <summary>
        /// Update catalog properties.
        /// </summary>
        /// <param name="catalogInfo">Information about catalog.</param>
        bool UpdateCatalog(ref JalderiaDataCatalogInfo catalogInfo);

        /// <summary>
        /// Delete catalog.
        /// </summary>
        /// <param name="catalogId">Identifier of catalog being deleted.</param>
        void DeleteCatalog(Guid catalogId);

        /// <summary>
        /// Retrieve catalog properties.
        /// </summary>
        /// <param name="catalogInfo">Information about catalog.</param>
        /// <returns>True on success, false if NOT FOUND.</returns>
        bool GetCatalog(ref JalderiaDataCatalogInfo catalogInfo);

        /// <summary>
        /// Return set of catalogs.
        /// </summary>
        /// <returns>List of JalderiaDataCatalogInfo instances.</returns>
        List<JalderiaDataCatalogInfo> EnumCatalogs();
    }
}
