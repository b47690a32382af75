/*
 * Serializable record of one application: its kind, its name and an integer version.
 */
using System;

namespace Jalderia.Common
{
    [Serializable]
    public struct JalderiaApplicationInfo
    {
        public JalderiaAgentApplicationType type;
        public String name;
        public int version;
    }
}
