/*
 * Serializable network descriptors: an interface with name, IP address and speed, and two
 * same-shaped computer and container records.
 */
using System;
using System.Net;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	[Serializable]
	public struct JalderiaNetworkInfo
	{
		public string Name;
		public IPAddress Ip;
		public UInt64 Speed;
	};

	/// <summary>
	/// Holds a Guid, a RESOURCE_DISPLAYTYPE value and local, remote and comment strings, exactly
	/// like the container struct below.
	/// </summary>
	[Serializable]
	public struct JalderiaNetworkComputerInfo
	{
		public Guid id;
		public RESOURCE_DISPLAYTYPE dt;
		public string LocalName;
		public string RemoteName;
		public string Comment;
	};

	[Serializable]
	public struct JalderiaNetworkContainerInfo
	{
		public Guid id;
		public RESOURCE_DISPLAYTYPE dt;
		public string LocalName;
		public string RemoteName;
		public string Comment;
	};


}
