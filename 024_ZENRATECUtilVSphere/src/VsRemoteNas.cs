/*
 * Plain data holders for the remote storage behind a datastore. The base keeps status and remote
 * host, and NFS adds the export path. The VMFS branch adds adapter, NAA and target IQN; iSCSI
 * extends it with port and initiator IQN, and Fibre Channel with wwpn and wwnn.
 */
using System;

namespace ZENRATEC.Util.VSphere
{
	public class VsRemoteNas
	{
		public enum StatusType
		{
			OK,
			Disable,
			Dead,
			Unknow,
		}

		public VsRemoteNas()
		{

		}

		public StatusType Status
		{
			get;
			set;
		}

		public string RemoteHost
		{
			get;
			set;
		}
	}

	public class VsRemoteNfs : VsRemoteNas
	{
		public VsRemoteNfs()
		{
		}

		public string RemotePath
		{
			get;
			set;
		}

		public string RemoteShareName
		{
			get
			{
				// Returns the text after the last slash, e.g. "/vol/share1" gives "share1"; with
				// no slash LastIndexOf returns -1, so the whole path comes back.
				return RemotePath.Substring(RemotePath.LastIndexOf("/") + 1);
			}
		}
	}

	public class VsRemoteVMFS : VsRemoteNas
	{
		public VsRemoteVMFS() : base()
		{
		}

		public string Adapter
		{
			get;
			set;
		}

		public string Naa
		{
			get;
			set;
		}

		public string TargetIQN
		{
			get;
			set;
		}
	}

	public class VsRemoteFc : VsRemoteVMFS
	{
		public VsRemoteFc() : base()
		{
		}

		public string wwpn
		{
			get;
			set;
		}

		public string wwnn
		{
			get;
			set;
		}
	}

	public class VsRemoteIscsi : VsRemoteVMFS
	{
		public VsRemoteIscsi()
			: base()
		{
		}

		public int RemotePort
		{
			get;
			set;
		}

		public string InitiatorIQN
		{
			get;
			set;
		}
	}
}
