/*
 * Serializable server name and port pair for one connection.
 */
using System;

namespace Jalderia.Common
{
    [Serializable]
    public struct JalderiaEsxConnectionParams
    {
        public String server;
        public int port;
    }
}
