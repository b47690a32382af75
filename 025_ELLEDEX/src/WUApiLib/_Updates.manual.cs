/*
 * Declares local definitions for part of the Windows Update Agent COM API. Each interface carries
 * its interface GUID and TypeIdentifier, so the runtime treats it as equivalent to the matching
 * COM type. DispId values bind each member to its dispatch ID, and only a subset of each
 * interface's members is declared.
 */
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;

namespace WUApiLib {

    #region IUpdateSearcher

    [ComImport, Guid("8F45ABF1-F9AE-4B95-A933-F0F66E5056EA"),
	 TypeIdentifier]
	public interface IUpdateSearcher
	{
		/// <summary>
		/// Takes a WUA criteria string, such as the uninstalled-software query used in
		/// WindowsUpdates, and returns the matching updates.
		/// </summary>
		[DispId(1610743820)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ISearchResult Search([In, MarshalAs(UnmanagedType.BStr)] string criteria);
	}

    #endregion


    #region ISearchResult

    [ComImport, Guid("D40CFF62-E08C-4498-941A-01E25F0FD33C"),
	 TypeIdentifier]
	public interface ISearchResult
	{
		[DispId(1610743811)]
		[return: MarshalAs(UnmanagedType.Interface)]
		UpdateCollection Updates { get; }
    }

    #endregion ISearchResult


    #region IUpdate

    /// <summary>
    /// DefaultMember names Title, the member with dispatch ID 0.
    /// </summary>
    [ComImport, Guid("6A92B07A-D821-4682-B423-5C805022CC4D"),
	 DefaultMember("Title"), TypeIdentifier]
	public interface IUpdate
	{
		[DispId(0)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string Title { get; }

		[DispId(1610743816)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string Description { get; }

		[DispId(1610743817)]
		bool EulaAccepted { get; }

		[DispId(1610743820)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IUpdateIdentity Identity { get; }

		[DispId(1610743822)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IInstallationBehavior InstallationBehavior { get; }

		[DispId(1610743823)]
		bool IsBeta { get; }

		[DispId(1610743824)]
		bool IsDownloaded { get; }

		/// <summary>
		/// The only member here that also has a setter.
		/// </summary>
		[DispId(1610743825)]
		bool IsHidden { get; [param: In]set; }

		[DispId(1610743826)]
		bool IsInstalled { get; }

		[DispId(1610743827)]
		bool IsMandatory { get; }

		[DispId(1610743828)]
		bool IsUninstallable { get; }
		
		/// Critical or Important or Moderate or Low
		[DispId(1610743834)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string MsrcSeverity { get; }
		
		[DispId(1610743847)]
		void AcceptEula();
    }

    #endregion


    #region IUpdateIdentity

    [ComImport, Guid("46297823-9940-4C09-AED9-CD3EA6D05968"), TypeIdentifier]
	public interface IUpdateIdentity
	{
		[DispId(1610743810)]
		int RevisionNumber { get; }

		/// <summary>
		/// WindowsUpdates compares this string to match updates against its install filter.
		/// </summary>
		[DispId(1610743811)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string UpdateID { get; }
    }

    #endregion


    #region IInstallationBehavior

    [ComImport, Guid("D9A59339-E245-4DBD-9686-4D5763E39624"),
	 TypeIdentifier]
	public interface IInstallationBehavior
	{
		[DispId(1610743809)]
		bool CanRequestUserInput { get; }
    }

    #endregion


    #region DownloadPriority

    /// <summary>
    /// Enums are matched by the scope and name given to TypeIdentifier instead of a Guid attribute.
    /// </summary>
    [TypeIdentifier("b596cc9f-56e5-419e-a622-e01bb457431e", "WUApiLib.DownloadPriority")]
    public enum DownloadPriority : int
    {
        dpLow = 1,
        dpNormal = 2,
        /// <summary>
        /// DownloadUpdates requests this priority.
        /// </summary>
        dpHigh = 3,
    }

    #endregion

}
