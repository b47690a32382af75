namespace ELLEDEX.Monitor.Service.Configuration
{
	/// <summary>
	/// The settings window's texts for import, export and Active Directory.
	/// </summary>
	public static class Resources
	{
		public const string Import_Title = "Import settings";
		public const string Import_Filter = "Settings files (*.xml)|*.xml|All files (*.*)|*.*";
		public const string Import_ReadingPanda = "Reading the settings file...";
		public const string Import_Success = "The settings were imported from ";
		public const string Export_Title = "Export settings";
		public const string Export_FileName = "settings.xml";
		public const string Export_ComputingData = "Collecting the settings...";
		public const string Export_Success = "The settings were exported to ";
		public const string Export_SaveConfigurationConfirm = "Save the current settings before exporting them?";
		public const string Export_SaveConfigurationTitle = "Save settings";
		public const string ActiveDirectory_DnSuffix = ".";
		public const string NotInDomainException = "This computer is not a member of a domain.";
		public const string PingMgrForm_CreateLdapManager_GettingActiveDirectory = "Reading the Active Directory domains...";
		public const string PingMgrForm_CreateLdapManager_Mode = " mode)";
	}
}
