/*
 * Serializable network record with an object id, a name and a type, all strings.
 */
using System;

namespace Jalderia.Common
{
    [Serializable]
    public struct JalderiaEsxNetwork
    {
        public string networkObjId;
        public string name;
        public string networkType;
    }
}
