/*
 * Attribute holding a type name string given at construction; ToString returns it unchanged, so a
 * null argument yields null.
 */
#pragma warning disable 1591
using System;

namespace Jalderia.Common {
    [Serializable]
    public class JalderiaAddonTypenameAttribute : Attribute
    {
        String typename;
        public JalderiaAddonTypenameAttribute(String typename)
        {
            this.typename = typename;
        }

        public override String ToString()
        {
            return this.typename;
        }
    }
}
