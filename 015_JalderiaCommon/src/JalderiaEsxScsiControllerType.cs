/*
 * Virtual SCSI controller models with explicit values from 0 to 3.
 */
using System;

namespace Jalderia.Common
{
    [Serializable]
    public enum JalderiaEsxScsiControllerType
    {
        LsiLogicSAS = 0,
        LsiLogic = 1,
        ParaVirtual = 2,
        BusLogic = 3
    };
}
