/*
 * Serializable data file parameters, holding only a 64-bit size.
 */
using System;

namespace Jalderia.Common
{
    [Serializable]
    public struct JalderiaDataFileParams
    {
        public UInt64   size;
    }
}
