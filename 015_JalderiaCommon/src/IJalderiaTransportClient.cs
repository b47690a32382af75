using System;
using System.Runtime.Remoting;
using Jalderia.Common;

namespace Jalderia.Common
{
    // Stands for a provider of IJalderiaTransportChannel interface.
    public interface IJalderiaTransportClient
    {
        /// <summary>
        /// Opens a read/write channel to the given computer; the meaning of obj is set by the
        /// implementation.
        /// </summary>
        IJalderiaRW GetDataRW(  Guid computerId, object obj );
    }
}
