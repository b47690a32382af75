/*
 * Supplies empty child collections and placeholder backup items for an ESX inventory tree. An
 * enumerator that never yields anything, and an enumerable that wraps it, serve as the Items of
 * every item type here, so each node behaves as a leaf. Most properties return null or zero. Only
 * the server node differs: it reports a fixed name and takes its count from the wrapped server
 * object.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Jalderia.Agent.Common;
using Jalderia.Common;

namespace Jalderia.VmwareEsx
{
    /// <summary>
    /// Enumerates an always-empty sequence; the first MoveNext already returns false, so a foreach
    /// over it ends at once.
    /// </summary>
    public class JalderiaBackupNoItemsEnumerator : IEnumerator<IJalderiaBackupItem>
    {
        public JalderiaBackupNoItemsEnumerator()
        {
        }

        /// <summary>
        /// Always false, so normal enumeration never reaches Current.
        /// </summary>
        public bool MoveNext()
        {
            return false;
        }

        /// <summary>
        /// Nothing to rewind, since there is no position state.
        /// </summary>
        public void Reset()
        {
        }

        /// <summary>
        /// Reading Current throws InvalidOperationException, the same as any enumerator that is not
        /// positioned on an element.
        /// </summary>
        public object Current
        {
            get { throw new InvalidOperationException(); }
        }

        /// <summary>
        /// The typed Current behaves exactly like the non-generic one.
        /// </summary>
        IJalderiaBackupItem IEnumerator<IJalderiaBackupItem>.Current
        {
            get { throw new InvalidOperationException(); }
        }

        public void Dispose()
        {
        }
    }
    
    /// <summary>
    /// Each GetEnumerator call, generic or not, returns a new empty enumerator, so no state is
    /// shared between loops.
    /// </summary>
    public class JalderiaBackupNoItems : IEnumerable<IJalderiaBackupItem>
    {
        public JalderiaBackupNoItems()
        {
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new JalderiaBackupNoItemsEnumerator();
        }

        IEnumerator<IJalderiaBackupItem> IEnumerable<IJalderiaBackupItem>.GetEnumerator()
        {
            return new JalderiaBackupNoItemsEnumerator();
        }
    }

    /// <summary>
    /// Root placeholder with no parent, name, text, tag or children and a count of zero.
    /// </summary>
    public class JalderiaVmwareEsx : IJalderiaBackupItem
    {
        #region IJalderiaBackupItem Members

        /// <summary>
        /// Returns a new empty collection on every read.
        /// </summary>
        public IEnumerable<IJalderiaBackupItem> Items
        {
            get 
            {
                return new JalderiaBackupNoItems(); 
            }
        }

        public IJalderiaBackupItem Parent
        {
            get { return null; }
        }

        public string Name
    	{
    		get { return null; }
    	}

    	public string Text
    	{
    		get { return null; }
    	}

    	public object Tag
    	{
    		get { return null; }
    	}

        public int ItemCount
        {
            get { return 0;  }
        }

        #endregion
    }

    public class JalderiaVmwareEsxServer : IJalderiaBackupItem
    {
        /// <summary>
        /// Server queried for the VM count; stored as given at construction.
        /// </summary>
        JalderiaEsxServer _server;

        public JalderiaVmwareEsxServer(JalderiaEsxServer server)
        {
            _server = server;
        }

        #region IJalderiaBackupItem Members

        public IEnumerable<IJalderiaBackupItem> Items
        {
            get 
            {
                return new JalderiaBackupNoItems(); 
            }
        }

        public IJalderiaBackupItem Parent
        {
            get { return null; }
        }
        
    	public string Name
    	{
    		get { return "ESX Server"; }
    	}

    	public string Text
    	{
    		get { return null; }
    	}

    	public object Tag
    	{
    		get { return null; }
    	}

        /// <summary>
        /// Calls NumberOfVMs on the server each time it is read; nothing is cached here.
        /// </summary>
        public int ItemCount
        {
            get { return _server.NumberOfVMs();  }
        }

        #endregion
    }

    /// <summary>
    /// Virtual machine node whose members are all placeholders returning null, zero or an empty
    /// child list.
    /// </summary>
    public class JalderiaVmwareEsxVm : IJalderiaBackupItem
    {
        #region IJalderiaBackupItem Members

        public IEnumerable<IJalderiaBackupItem> Items
        {
            get 
            {
                return new JalderiaBackupNoItems(); 
            }
        }

        public IJalderiaBackupItem Parent
        {
            get { return null; }
        }

        public string Name
    	{
    		get { return null; }
    	}

    	public string Text
    	{
    		get { return null; }
    	}

    	public object Tag
    	{
    		get { return null; }
    	}

        public int ItemCount
        {
            get { return 0;  }
        }

        #endregion
    }
    
    /// <summary>
    /// Disk node with the same placeholder members as the virtual machine node.
    /// </summary>
    public class JalderiaVmwareEsxVmDisk : IJalderiaBackupItem
    {
        #region IJalderiaBackupItem Members

        public IEnumerable<IJalderiaBackupItem> Items
        {
            get 
            {
                return new JalderiaBackupNoItems(); 
            }
        }

        public IJalderiaBackupItem Parent
        {
            get { return null; }
        }

        public string Name
    	{
    		get { return null; }
    	}

    	public string Text
    	{
    		get { return null; }
    	}

    	public object Tag
    	{
    		get { return null; }
    	}

        public int ItemCount
        {
            get { return 0;  }
        }

        #endregion
    }
}
