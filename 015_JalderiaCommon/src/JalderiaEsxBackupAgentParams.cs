/*
 * Serializable agent parameters that hold an array of server connection entries.
 */
using System;

namespace Jalderia.Common
{
    [Serializable]
    public struct JalderiaEsxBackupAgentParams
    {
        public JalderiaEsxConnectionParams[] connectionParams;
    }
}
