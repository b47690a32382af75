/*
 * Wraps a backup item so it can be used in foreach or LINQ as a sequence of backup items. Both
 * enumerator methods hand back the wrapped item's own enumerator.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Collections;

using Jalderia;
using Jalderia.Agent.Common;
using Jalderia.Common;
using Jalderia.VMware.vSphereWebServicesSDK;

// Ignore Spelling: Jalderia Esx onEnter onRemove

namespace Jalderia.VmwareEsx
{
    public class JalderiaEsxEnumerable : IEnumerable<IJalderiaBackupItem>
    {
        internal IJalderiaBackupItemEsx _baseitem;

        public JalderiaEsxEnumerable(IJalderiaBackupItemEsx _base)
        {
            // The item is stored as given and is first used only when enumeration starts.
            _baseitem = _base;
        }

        public IEnumerator<IJalderiaBackupItem> GetEnumerator()
        {
            return _baseitem.GetEnumerator();
        }

        /// <summary>
        /// Non-generic version required by IEnumerable&lt;T&gt;, backed by the same source.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _baseitem.GetEnumerator();
        }
    }
}
