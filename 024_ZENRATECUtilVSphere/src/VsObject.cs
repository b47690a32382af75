/*
 * Common base for the vSphere wrappers, pairing a VsUtil helper with the managed object reference
 * it describes. Name, datastore list and host list come from VsUtil on first read and stay cached
 * for the object's lifetime. Equality compares only the Value strings of the references.
 */
using System.Collections.Generic;
using Vim25Api;

namespace ZENRATEC.Util.VSphere
{
	public abstract class VsObject
	{
		protected VsUtil _vsUtil;
		protected ManagedObjectReference _vimMor;
		protected string _name;
		protected List<VsDatastore> _dsList;
		protected List<VsHostSystem> _hsList;

		protected VsObject(VsUtil vsUtil, ManagedObjectReference vimMor)
		{
			_vsUtil = vsUtil;
			_vimMor = vimMor;
		}

		/// <summary>
		/// An overload, not an override of object.Equals; list lookups with a lambda call it
		/// directly.
		/// </summary>
		public bool Equals(VsObject vsObject)
		{
			return _vimMor.Value == vsObject.VimMor.Value;
		}

		public bool Equals(ManagedObjectReference vimMor)
		{
			return _vimMor.Value == vimMor.Value;
		}

		public bool EqualsEntryName(string entryName)
		{
			return Name == entryName;
		}

		public ManagedObjectReference VimMor
		{
			get { return _vimMor; }
		}

		public string Name
		{
			get
			{
				if (_name == null)
				{
					_name = _vsUtil.GetName(_vimMor);
				}
				return _name;
			}
		}

		public List<VsDatastore> DatastoreList
		{
			get
			{
				if (_dsList == null)
				{
					_dsList = _vsUtil.GetDatastoreList(_vimMor);
				}
				return  _dsList;
			}
		}

		public List<VsHostSystem> HostSystemList
		{
			get
			{
				if (_hsList == null)
				{
					// Fetched without passing this object's reference, unlike DatastoreList.
					_hsList = _vsUtil.GetHostSystemList();
				}
				return _hsList;
			}
		}
	}
}
