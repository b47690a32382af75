using System;

namespace Jalderia.Common
{
    // Defines interface of a channel transmitting Agent<->AdminServer messages.
    public interface IJalderiaTransportChannel : IDisposable
    {
        // Sends or Recieves a message.
        int Transmit(JalderiaTransmitType ttype, IntPtr buf, int size);

        // Checks the channel for inbound messages.
        int Poll(ref int bytes);       
    }
}
