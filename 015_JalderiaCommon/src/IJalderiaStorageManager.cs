using System;
using System.Collections.Generic;

namespace Jalderia.Common
{
    // Defines interface of storage manager component.
    public interface IJalderiaStorageManager
    {
        // Adds storage
        void AddStorage(ref JalderiaStorageInfo storageInfo);
               
        // Updates storage properties
        bool    UpdateStorage(ref JalderiaStorageInfo storageInfo);

        // Gets storage properties.
        bool    GetStorage(ref JalderiaStorageInfo storageInfo);

        // Removes storage.
        void    RemoveStorage(Guid storageId);

        // Enumerates storage.
        JalderiaStorageInfo[] EnumStorages();

        /// <summary>
        /// Filtered and ordered form of EnumStorages; unlike the parameterless form it returns a
        /// List.
        /// </summary>
        List<JalderiaStorageInfo> EnumStorages(string filters, string orders);

        // Enumerates computer storage
        List<JalderiaStorageInfo> EnumComputerStorages(Guid computerId);
    }
}
