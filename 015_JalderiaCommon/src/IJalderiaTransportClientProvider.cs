using System;
using System.Runtime.Remoting;
using Jalderia.Common;
using System.Collections;

namespace Jalderia.Common
{
    // Stands for a provider of IJalderiaTransportChannel interface.
    public interface IJalderiaTransportClientProvider : IJalderiaTransportProvider, IDisposable
    {
        // Opens a channel connecting pre-defined Admin Server with a user-defined Agent.
        // Parameters:
        //     address - connection/binding string.
        IJalderiaTransportChannel CreateChannel( Hashtable address );
    }
}
