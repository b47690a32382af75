using System;
using System.Runtime.Remoting;
using Jalderia.Common;


namespace Jalderia.Common
{
    // Stands for a provider of IJalderiaTransportChannel interface.
    public interface IJalderiaTransportServerProvider : IJalderiaTransportProvider, IDisposable
    {
        /// <summary>
        /// Starts accepting inbound channels and hands them to the receiver.
        /// </summary>
        void Listen( ReceiveChannel receiver );
    }
}
