/*
 * Virtual network adapter models with explicit values from 0 to 3.
 */
using System;

namespace Jalderia.Common
{
    [Serializable]
    public enum JalderiaEsxNetworkCardType
    {
        E1000 = 0,
        Vmxnet2 = 1,
        Vmxnet3 = 2,
        PCNet32 = 3
    };
}
