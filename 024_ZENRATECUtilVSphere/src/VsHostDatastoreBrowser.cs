/*
 * Abstract datastore browser wrapper; subclasses implement a datastore search returning a string
 * list and a search over subfolders.
 */
using System.Collections.Generic;
using Vim25Api;

namespace ZENRATEC.Util.VSphere
{
	public abstract class VsHostDatastoreBrowser : VsObject
	{
		protected VsHostDatastoreBrowser(VsUtil vsUtil, ManagedObjectReference vimMor) : base(vsUtil, vimMor)
		{
		}

		public abstract List<string> SearchDatastore_Task(string datastore);
		public abstract void SearchDatastoreSubFolders_Task(string datastore);
	}
}
