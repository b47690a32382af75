namespace Jalderia.Common
{
    /// <summary>
    /// A storage location, with its info, options and statistics, plus a registry of add-ons keyed
    /// by add-on type.
    /// </summary>
    public interface IJalderiaStorage
    {
        // Gets storage information
        JalderiaStorageInfo StorageInfo { get;}
        
        // Gets storage options
        JalderiaStorageOptions StorageOptions {get;}

        // Gets storage statistics
        void GetStorageStatistics(out JalderiaStorageStatistics statistics);

        // Gets Storage Attendant object
        IJalderiaStorageAttendant StorageAttendant { get;}
      
        /// <summary>
        /// Returns the add-on registered for addonType; per JalderiaErrorId an unregistered, null, proxy
        /// or duplicate add-on is an error case.
        /// </summary>
        IJalderiaStorageAddon    GetStorageAddon( JalderiaStorageAddonType addonType);

        /// <summary>
        /// Per JalderiaErrorId, registering a null add-on, a transparent proxy, or a type already
        /// registered is reported as an error.
        /// </summary>
        void RegisterStorageAddon(JalderiaStorageAddonType addonType, IJalderiaStorageAddon addon);
    }
}
