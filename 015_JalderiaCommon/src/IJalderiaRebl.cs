using System;
using System.Runtime.Remoting;

namespace Jalderia.Common
{
    // Defines interface of Remote Boot Environment component.
    public interface IJalderiaRebl
    {
        // Gets Remote Boot Environment parameters.
        JalderiaReblParams GetReblParams();
    }
}
