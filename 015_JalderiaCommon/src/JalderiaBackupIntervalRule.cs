using System;

namespace Jalderia.Common
{
    // Structure defines allowed backup interval in scheduled backup policy.
    [Serializable]
    public struct JalderiaBackupIntervalRule
    {
        // Minmial allowed interval between backup tasks.
        public TimeSpan minimalInterval;

        // Maximal allowed interval between backup tasks.
        public TimeSpan maximalInterval;
    }
}
