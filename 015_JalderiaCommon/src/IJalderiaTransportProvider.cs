using System;

namespace Jalderia.Common
{
    /// <summary>
    /// Transport provider identified by a unique Guid.
    /// </summary>
    public interface IJalderiaTransportProvider : IDisposable
    {
        // Gets the unique ID of the provider.
        Guid Id { get; }
     
        // Gets the description of the provider.
        string Description { get;  }
    }
}
