using System;

namespace Jalderia.Common
{
    // Structure provides backup item info
    [Serializable]
    public struct JalderiaBackupItemInfo
    {
        // Backup item name.
        public String name;

        // Backup item text.
        public String text;

        // Backup item tag.
        public Object tag;

        // Backup item subitem count.
        public int itemCount;
    }
}
