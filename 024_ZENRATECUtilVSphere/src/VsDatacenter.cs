/*
 * Datacenter wrapper whose VM folder is loaded lazily through the abstract GetVmFolder on first
 * read of VmFolder.
 */
using System.Collections.Generic;
using Vim25Api;

namespace ZENRATEC.Util.VSphere
{
	public abstract class VsDatacenter : VsObject
	{
		protected VsFolder _vmFolder;
		public List<VsHostSystem> hostList;

		protected VsDatacenter(VsUtil vsUtil, ManagedObjectReference vimMor) : base(vsUtil, vimMor)
		{
		}

		public VsFolder VmFolder
		{
			get
			{
				// If GetVmFolder leaves the field null, every later read tries the fetch again.
				if (_vmFolder == null)
				{
					GetVmFolder();
				}
				return _vmFolder;
			}
		}

		public abstract bool GetVmFolder();
	}
}
