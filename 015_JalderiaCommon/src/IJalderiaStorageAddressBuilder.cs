using System;
using System.Collections.Generic;

namespace Jalderia.Common
{
    // Defines interface of storage address builder.
    public interface IJalderiaStorageAddressBuilder : IDisposable
    {
        // Enumerates storage path folders.
        List<JalderiaStorageFolderInfo> EnumFolders(string[] path);

        // Gets storage folder info.
        Boolean GetFolder(string[] path, out JalderiaStorageFolderInfo folderInfo);

        // Creates storage folder
        void CreateFolder(string[] path, out JalderiaStorageFolderInfo folderInfo);

        // Builds storage address.
        String BuildAddress(string[] path);
    }
}
