/*
 * Serializable mail settings: client host, port, sender and authentication flag, plus message
 * recipients string and subject.
 */
using System;
using System.Linq;
using Microsoft.Win32;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	[Serializable]
	public struct JalderiaMailClientParams
	{
		public string host;
		public int port;
		public string from;
		public bool authenticationRequired;
	};

	[Serializable]
	public struct JalderiaMailMessageRule
	{
		public string mailRecipients;
		public string subject;
	};

}
