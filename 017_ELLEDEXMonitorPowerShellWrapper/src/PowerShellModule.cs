/*
 * Base for the PowerShell runners: it stores optional Windows credentials and lets subclasses wrap
 * each command in a logon-and-impersonate step. SetupImpersonation stores the credentials and
 * turns the flag on. Subclasses call BeginImpersonation just before invoking a pipeline and
 * EndImpersonation afterwards. The impersonation context is kept in a field between those two
 * calls.
 */
using System;
using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Security.Principal;
using System.Runtime.InteropServices;

namespace ELLEDEX.Monitor.PowerShellWrapper
{
	public abstract class PowerShellModule : IDisposable
	{
		/// <summary>
		/// Non-null only between BeginImpersonation and EndImpersonation; Undo on it restores the
		/// thread's earlier identity.
		/// </summary>
		private WindowsImpersonationContext _impersonateContext;
		protected bool impersonate = false;
		protected string impersonateDomain;
		protected string impersonateUsername;
		protected string impersonatePassword;
		/// <summary>
		/// After a successful logon this holds the token handle only briefly; it is closed and
		/// reset to zero before BeginImpersonation returns.
		/// </summary>
		IntPtr _token = IntPtr.Zero;

		protected PowerShellModule()
		{
		}

		public void SetupImpersonation(string domain, string username, string password)
		{
			impersonate = true;
			impersonateDomain = domain;
			impersonateUsername = username;
			impersonatePassword = password;
		}

		public void RemoveImpersonation()
		{
			// Only clears the flag; the stored credentials stay in their fields.
			impersonate = false;
		}

		protected void BeginImpersonation()
		{
			// Undoes any impersonation that is still active, so contexts never stack.
			EndImpersonation();

			if (impersonate)
			{
				bool returnValue = LogonUser(impersonateUsername, impersonateDomain, impersonatePassword, 2, 0, ref _token);
				if (!returnValue)
				{
					// GetLastWin32Error is meaningful here because the import declares
					// SetLastError.
					throw new Exception(string.Format("LogonUser failed with error code : {0}", Marshal.GetLastWin32Error()));
				}

				try
				{
					// The raw handle is closed in finally whether or not Impersonate succeeds.
					using (WindowsIdentity _newIdentity = new WindowsIdentity(_token))
					{
						_impersonateContext = _newIdentity.Impersonate();
					}
				}
				finally
				{
					CloseHandle(_token);
					_token = IntPtr.Zero;
				}
			}	
		}

		[DllImport("advapi32.dll", EntryPoint = "LogonUser", SetLastError = true)]
		public extern static bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, ref IntPtr phToken);

		[DllImport("kernel32.dll", SetLastError = true)]
		private extern static bool CloseHandle(IntPtr handle);
		protected void EndImpersonation()
		{
			if (_impersonateContext != null)
			{
				try
				{
					// Dispose and the reset to null run even if Undo throws, so a later call never
					// retries the same context.
					_impersonateContext.Undo();
				}
				finally
				{
					_impersonateContext.Dispose();
					_impersonateContext = null;
				}
			}			
		}

		public abstract Collection<PSObject> Execute(string commandText);

		/// <summary>
		/// Empty here; subclasses override it to release their runspace and call this first.
		/// </summary>
		public virtual void Dispose()
		{
		}
	}
}
