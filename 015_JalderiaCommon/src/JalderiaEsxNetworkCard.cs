/*
 * Serializable virtual network card: adapter type, MAC address and the network it attaches to.
 */
using System;

namespace Jalderia.Common
{
    [Serializable]
    public struct JalderiaEsxNetworkCard
    {
        public JalderiaEsxNetworkCardType cardType;
        public string macAddress;
        public string network;
    }
}
