/*
 * Folder wrapper whose RegisterVM starts a task registering the VM file at path as a non-template
 * VM in this folder.
 */
using Vim25Api;

namespace ZENRATEC.Util.VSphere
{
	public abstract class VsFolder : VsObject
	{
		protected VsFolder(VsUtil vsUtil, ManagedObjectReference vimMor) : base(vsUtil, vimMor)
		{
		}

		public void RegisterVM(string path, string name, VsHostSystem host, VsResourcePool resourcePool)
		{
			_vsUtil.VimSvc.RegisterVM_Task(VimMor, path, name, false, resourcePool.VimMor, host.VimMor);
		}
	}
}
