using System;
using Microsoft.Win32;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
    // Exchange Server information type
    [Serializable]
    public struct JalderiaExchangeServerInfo
    {
        /// <summary>
        /// Plain strings as reported by the server, with no parsing applied here.
        /// </summary>
        public string name;             // server name
        public string version;          // server version
        public string edition;          // server edition
    };
}
