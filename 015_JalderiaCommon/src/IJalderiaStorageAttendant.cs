using System;
using System.Collections;

namespace Jalderia.Common
{
    // Defines interface of storage manager component.
    public interface IJalderiaStorageAttendant
    {
        // Gets storage object.
        IJalderiaStorage GetStorage(Guid storageId);

        /// <summary>
        /// Selects the address builder matching the medium type and properties; per JalderiaErrorId, no
        /// match or several matches are errors.
        /// </summary>
        IJalderiaStorageAddressBuilder GetStorageAddressBuilder(JalderiaStorageMediumType type, Hashtable properties);        
    }
}
