-- Schema of the "ralvorix" database, in its plainest form: the tables and columns that the
-- database tools (004_CompactToServer, 005_DatabaseMaintenance) and the web console
-- (010_GARTATRO) use. An .sdf (SQL Server Compact stand-in: an SQLite file) is made from it with
--   sqlite3 ralvorixdb.sdf < sql/ralvorix.sql

CREATE TABLE TsysConfig (
  Schemaversion int NOT NULL,
  MassEditInfo int NULL,
  Actionpath nvarchar(4000) NULL,
  assetdashboard bit NULL,
  assetstate nvarchar(4000) NULL,
  Config nvarchar(4000) NULL,
  CredSNMPLogin nvarchar(4000) NULL,
  CredSNMPPassword nvarchar(4000) NULL,
  CredSSHLogin nvarchar(4000) NULL,
  CredSSHPassword nvarchar(4000) NULL,
  CredVMWareLogin nvarchar(4000) NULL,
  CredVMWarePassword nvarchar(4000) NULL,
  CredWindowsLogin nvarchar(4000) NULL,
  CredWindowsPassword nvarchar(4000) NULL,
  DefaultPackageShare nvarchar(4000) NULL,
  DefaultSharePassword nvarchar(4000) NULL,
  DefaultShareUsername nvarchar(4000) NULL,
  DeploymentRunMode nvarchar(4000) NULL,
  DoNotShrinkLogFiles nvarchar(4000) NULL,
  Firstrun bit NULL,
  ForceHttps bit NULL,
  LastUpdateCheck datetime NULL,
  Licensekey nvarchar(4000) NULL,
  Qrcodehostname nvarchar(4000) NULL,
  Reportrefresh int NULL,
  Trialdateto nvarchar(4000) NULL,
  Trialmode bit NULL,
  updatecheck bit NULL,
  Wolcommand nvarchar(4000) NULL,
  wolport nvarchar(4000) NULL
);

CREATE TABLE tsysDBobjects (
  DBobjName nvarchar(250) NOT NULL PRIMARY KEY,
  query ntext NULL
);

CREATE TABLE tblNtlogMessage (
  MessageID INTEGER PRIMARY KEY,
  Message ntext NULL
);

CREATE TABLE tblNtlog (
  EventlogID INTEGER PRIMARY KEY,
  AssetID int NOT NULL,
  MessageID int NOT NULL,
  SourcenameID int NULL,
  Eventcode int NULL,
  Eventtype int NULL,
  TimeGenerated datetime NULL,
  LogfileID int NULL,
  LoguserID int NULL,
  CONSTRAINT FK_tblntlog_tblntlogmessage FOREIGN KEY (MessageID) REFERENCES tblNtlogMessage (MessageID)
);

-- The web console's (010_GARTATRO) other tables.

CREATE TABLE tblADComputers (
  AssetID int NULL,
  OU nvarchar(4000) NULL
);

CREATE TABLE tblADGroups (
  ADObjectID int NULL,
  Description nvarchar(4000) NULL,
  name nvarchar(4000) NULL
);

CREATE TABLE tblADMembership (
  ChildAdObjectID int NULL,
  ParentAdObjectID int NULL
);

CREATE TABLE tblADObjects (
  ADObjectID INTEGER PRIMARY KEY,
  LastScanned datetime NULL,
  sAMAccountName nvarchar(4000) NULL
);

CREATE TABLE tblADusers (
  ADObjectID int NULL,
  Displayname nvarchar(4000) NULL,
  ManagerADObjectId int NULL,
  Name nvarchar(4000) NULL,
  Picture image NULL,
  Userdomain nvarchar(4000) NULL,
  Username nvarchar(4000) NULL,
  Lastchanged datetime NULL
);

CREATE TABLE tblAssetComments (
  CommentID INTEGER PRIMARY KEY,
  Added datetime NULL,
  AddedBy nvarchar(4000) NULL,
  assetid int NULL,
  Comment nvarchar(4000) NULL
);

CREATE TABLE tblAssetCustom (
  AssetID int NULL REFERENCES tblAssets (AssetID) ON DELETE CASCADE,
  BarCode nvarchar(4000) NULL,
  Branchoffice nvarchar(4000) NULL,
  Building nvarchar(4000) NULL,
  Comments nvarchar(4000) NULL,
  Contact nvarchar(4000) NULL,
  ContactLock nvarchar(4000) NULL,
  CustID int NULL,
  Custom nvarchar(4000) NULL,
  Custom1 nvarchar(4000) NULL,
  Custom10 nvarchar(4000) NULL,
  Custom11 nvarchar(4000) NULL,
  Custom12 nvarchar(4000) NULL,
  Custom13 nvarchar(4000) NULL,
  Custom14 nvarchar(4000) NULL,
  Custom15 nvarchar(4000) NULL,
  Custom16 nvarchar(4000) NULL,
  Custom17 nvarchar(4000) NULL,
  Custom18 nvarchar(4000) NULL,
  Custom19 nvarchar(4000) NULL,
  Custom2 nvarchar(4000) NULL,
  Custom20 nvarchar(4000) NULL,
  Custom3 nvarchar(4000) NULL,
  Custom4 nvarchar(4000) NULL,
  Custom5 nvarchar(4000) NULL,
  Custom6 nvarchar(4000) NULL,
  Custom7 nvarchar(4000) NULL,
  Custom8 nvarchar(4000) NULL,
  Custom9 nvarchar(4000) NULL,
  Department nvarchar(4000) NULL,
  DNSName nvarchar(4000) NULL,
  FTPheader nvarchar(4000) NULL,
  HttpServer nvarchar(4000) NULL,
  HttpsServer nvarchar(4000) NULL,
  HTTPTitle nvarchar(4000) NULL,
  Lastchanged datetime NULL,
  LastFullbackup nvarchar(4000) NULL,
  LastFullimage nvarchar(4000) NULL,
  LastPatched nvarchar(4000) NULL,
  Location nvarchar(4000) NULL,
  LocationLock nvarchar(4000) NULL,
  LockSystemSKU nvarchar(4000) NULL,
  Manufacturer nvarchar(4000) NULL,
  ManufacturerLock nvarchar(4000) NULL,
  Model nvarchar(4000) NULL,
  ModelLock nvarchar(4000) NULL,
  OrderNumber nvarchar(4000) NULL,
  PreventCleanup nvarchar(4000) NULL,
  Printedpages nvarchar(4000) NULL,
  Printerstatus nvarchar(4000) NULL,
  PurchaseDate datetime NULL,
  PurchaseDateLock nvarchar(4000) NULL,
  Serialnumber nvarchar(4000) NULL,
  SerialnumberLock nvarchar(4000) NULL,
  SMTPheader nvarchar(4000) NULL,
  SnmpOID int NULL,
  SSHServer nvarchar(4000) NULL,
  State int NULL,
  SystemSKU nvarchar(4000) NULL,
  WarrantyDate datetime NULL,
  WarrantyDateLock nvarchar(4000) NULL
);

CREATE TABLE tblAssetDocs (
  AddedBy nvarchar(4000) NULL,
  assetid int NULL,
  Docguid nvarchar(4000) NULL,
  Docname nvarchar(4000) NULL
);

CREATE TABLE tblAssetGroupLink (
  AssetGroupLinkID INTEGER PRIMARY KEY,
  AssetGroupID int NULL,
  AssetID int NULL REFERENCES tblAssets (AssetID) ON DELETE CASCADE
);

CREATE TABLE tblAssetGroups (
  AssetGroupID INTEGER PRIMARY KEY,
  AssetGroup nvarchar(4000) NULL UNIQUE,
  AssetID int NULL,
  Builtin nvarchar(4000) NULL,
  Dynamic bit NULL,
  servername nvarchar(4000) NULL
);

CREATE TABLE tblAssetMacAddress (
  AssetID int NULL,
  Mac nvarchar(4000) NULL
);

CREATE TABLE tblAssetMergeLinks (
  NewAssetID int NULL,
  OldAssetID int NULL
);

CREATE TABLE tblAssetRelations (
  RelationID INTEGER PRIMARY KEY,
  ChildAssetID int NULL,
  Comments nvarchar(4000) NULL,
  ParentAssetID int NULL,
  posX nvarchar(4000) NULL,
  posY nvarchar(4000) NULL,
  StartDate datetime NULL,
  Type int NULL
);

CREATE TABLE tblAssets (
  AssetID INTEGER PRIMARY KEY,
  AssetName nvarchar(4000) NULL,
  AssetNameLock bit NULL,
  AssetType int NULL,
  AssetTypeLock bit NULL,
  AssetUnique nvarchar(4000) NULL,
  Description nvarchar(4000) NULL,
  DescriptionLock bit NULL,
  Domain nvarchar(4000) NULL,
  Firstseen datetime NULL,
  FQDN nvarchar(4000) NULL,
  IPAddress nvarchar(4000) NULL,
  IPNumeric bigint NULL,
  LastSaved nvarchar(4000) NULL,
  Lastseen datetime NULL,
  Lasttried datetime NULL,
  Mac nvarchar(4000) NULL,
  Memory nvarchar(4000) NULL,
  NrProcessors int NULL,
  OScode nvarchar(4000) NULL,
  Processor nvarchar(4000) NULL,
  Scanserver nvarchar(4000) NULL,
  SiteID int NULL,
  SP nvarchar(4000) NULL,
  Uptime bigint NULL,
  Userdomain nvarchar(4000) NULL,
  Username nvarchar(4000) NULL
);

CREATE TABLE tblAssetUserRelations (
  RelationID INTEGER PRIMARY KEY,
  AssetID int NULL,
  Comments nvarchar(4000) NULL,
  StartDate datetime NULL,
  Type int NULL,
  Userdomain nvarchar(4000) NULL,
  Username nvarchar(4000) NULL
);

CREATE TABLE tblComputersystem (
  AssetID int NULL,
  Domainrole int NULL,
  SystemType nvarchar(4000) NULL
);

CREATE TABLE tblCPlogoninfo (
  AssetID int NULL,
  Domain nvarchar(4000) NULL,
  Username nvarchar(4000) NULL
);

CREATE TABLE tblcustdevprinter (
  assetid int NULL,
  tonernr nvarchar(4000) NULL
);

CREATE TABLE tblDomainroles (
  Domainrole int NULL,
  Domainrolename nvarchar(4000) NULL
);

CREATE TABLE tblLicenses (
  Comments nvarchar(4000) NULL,
  LicenseContact nvarchar(4000) NULL,
  LicenseContract nvarchar(4000) NULL,
  LicenseExpiration nvarchar(4000) NULL,
  LicenseidID INTEGER PRIMARY KEY,
  LicenseOwner nvarchar(4000) NULL,
  LicenseType nvarchar(4000) NULL,
  LicenseTypeComments nvarchar(4000) NULL,
  Priceperlicense nvarchar(4000) NULL,
  softwareName nvarchar(4000) NULL
);

CREATE TABLE tblLinuxNetworkDetection (
  AssetID int NULL,
  Ipv4 nvarchar(4000) NULL,
  Ipv6 nvarchar(4000) NULL,
  Mac nvarchar(4000) NULL,
  Name nvarchar(4000) NULL,
  Subnetmask nvarchar(4000) NULL
);

CREATE TABLE tblLinuxSystem (
  AssetID int NULL,
  OSRelease nvarchar(4000) NULL
);

CREATE TABLE tblMacNetwork (
  AssetID int NULL,
  Gateway nvarchar(4000) NULL,
  Ipv4 nvarchar(4000) NULL,
  Ipv4Mask nvarchar(4000) NULL,
  Mac nvarchar(4000) NULL,
  Name nvarchar(4000) NULL
);

CREATE TABLE tblMacOSInfo (
  AssetID int NULL,
  SystemVersion nvarchar(4000) NULL
);

CREATE TABLE tblMacPartitions (
  assetid int NULL
);

CREATE TABLE tblNtlogFile (
  LogfileID INTEGER PRIMARY KEY,
  Logfile nvarchar(250) NULL
);

CREATE TABLE tblNtlogSource (
  Sourcename nvarchar(4000) NULL,
  SourcenameID int NULL
);

CREATE TABLE tblNtlogUser (
  LoguserID INTEGER PRIMARY KEY,
  Loguser nvarchar(4000) NULL
);

CREATE TABLE tblOperatingsystem (
  AssetID int NULL,
  Caption nvarchar(4000) NULL,
  OSLanguage nvarchar(100) NULL
);

CREATE TABLE tblBIOS (
  AssetID int NULL,
  ReleaseDate datetime NULL
);

CREATE TABLE tblOsLicenses (
  Comments nvarchar(4000) NULL,
  LicenseContact nvarchar(4000) NULL,
  LicenseOwner nvarchar(4000) NULL,
  OS nvarchar(4000) NULL,
  OSLicenseidID INTEGER PRIMARY KEY,
  Priceperlicense nvarchar(4000) NULL
);

CREATE TABLE tblOSSublicenseDocs (
  Comments nvarchar(4000) NULL,
  Doclink nvarchar(4000) NULL,
  Docname nvarchar(4000) NULL,
  OSLicenseidID int NULL
);

CREATE TABLE tblOssubLicenses (
  OS nvarchar(4000) NULL,
  OSLicenseidID int NULL,
  OSLicensesubid INTEGER PRIMARY KEY
);

CREATE TABLE tblOSSublicensesOrders (
  Comments nvarchar(4000) NULL,
  Licensekey nvarchar(4000) NULL,
  Nrlicenses int NULL,
  Orderdate datetime NULL,
  Ordernumber nvarchar(4000) NULL,
  OSLicenseidID int NULL,
  OsLicensesuborderid INTEGER PRIMARY KEY,
  Priceperlicense nvarchar(4000) NULL
);

CREATE TABLE tblSafeguids (
  guid nvarchar(4000) NULL,
  Remark nvarchar(4000) NULL
);

CREATE TABLE tblSNMPAssetMac (
  AssetID int NULL,
  AssetMacAddress nvarchar(4000) NULL,
  IfIndex nvarchar(4000) NULL,
  LastSeen datetime NULL
);

CREATE TABLE tblSNMPIfTypes (
  IfType nvarchar(4000) NULL,
  IfTypename nvarchar(4000) NULL
);

CREATE TABLE tblSNMPInfo (
  AssetID int NULL,
  IfAdminstatus nvarchar(4000) NULL,
  ifAlias nvarchar(4000) NULL,
  IfDescription nvarchar(4000) NULL,
  IfIndex nvarchar(4000) NULL,
  IfIPAddress nvarchar(4000) NULL,
  IfMacaddress nvarchar(4000) NULL,
  IfMask nvarchar(4000) NULL,
  IfMTU nvarchar(4000) NULL,
  ifName nvarchar(4000) NULL,
  IfOperstatus nvarchar(4000) NULL,
  IfSpeed nvarchar(4000) NULL,
  IfType nvarchar(4000) NULL,
  Portname nvarchar(4000) NULL,
  Uplink nvarchar(4000) NULL,
  Vlan nvarchar(4000) NULL
);

CREATE TABLE tblSoftware (
  AssetID int NULL,
  softID int NULL,
  softwareVersion nvarchar(4000) NULL,
  MSI nvarchar(4000) NULL
);

CREATE TABLE tblSoftwareUni (
  Added datetime NULL,
  Approved nvarchar(4000) NULL,
  OSType nvarchar(4000) NULL,
  SoftID int NULL,
  softwareName nvarchar(4000) NULL,
  SoftwarePublisher nvarchar(4000) NULL
);

CREATE TABLE tblSqlDatabases (
  dataFilesSizeKb nvarchar(4000) NULL,
  logFilesSizeKb nvarchar(4000) NULL,
  logFilesUsedSizeKb nvarchar(4000) NULL,
  name nvarchar(4000) NULL,
  sqlServerId int NULL
);

CREATE TABLE tblSqlLicenseDocs (
  Comments nvarchar(4000) NULL,
  Doclink nvarchar(4000) NULL,
  Docname nvarchar(4000) NULL,
  LicenseID int NULL
);

CREATE TABLE tblSqlLicenses (
  LicenseID INTEGER PRIMARY KEY,
  Comments nvarchar(4000) NULL,
  LicenseContact nvarchar(4000) NULL,
  LicenseExpiration nvarchar(4000) NULL,
  LicenseOwner nvarchar(4000) NULL,
  LicenseType nvarchar(4000) NULL,
  LicenseTypeComments nvarchar(4000) NULL,
  Name nvarchar(4000) NULL,
  NrOfTerms int NULL,
  PricePerServer nvarchar(4000) NULL,
  PricePerTerm nvarchar(4000) NULL,
  SharedCAL nvarchar(4000) NULL
);

CREATE TABLE tblSqlLicensesOrders (
  LicenseID int NULL,
  Licenseorderid INTEGER PRIMARY KEY
);

CREATE TABLE tblSqlLicensesServerOrders (
  LicenseID int NULL,
  Licenseorderid INTEGER PRIMARY KEY
);

CREATE TABLE tblSqlServers (
  sqlServerId INTEGER PRIMARY KEY,
  AssetID int NULL,
  dataPath nvarchar(4000) NULL,
  displayVersion nvarchar(4000) NULL,
  fileVersion nvarchar(4000) NULL,
  installPath nvarchar(4000) NULL,
  isWow64 nvarchar(4000) NULL,
  language nvarchar(4000) NULL,
  serviceName nvarchar(4000) NULL,
  skuName nvarchar(4000) NULL,
  spLevel nvarchar(4000) NULL,
  version nvarchar(4000) NULL
);

CREATE TABLE tblSqlSubServers (
  SubServerID INTEGER PRIMARY KEY,
  AssetName nvarchar(4000) NULL,
  LicenseID int NULL,
  Name nvarchar(4000) NULL
);

CREATE TABLE tblState (
  State int NULL,
  Statename nvarchar(4000) NULL
);

CREATE TABLE tblSublicenseDocs (
  Comments nvarchar(4000) NULL,
  Doclink nvarchar(4000) NULL,
  Docname nvarchar(4000) NULL,
  LicenseidID int NULL
);

CREATE TABLE tblSublicenses (
  LicenseidID int NULL,
  LicensesubID INTEGER PRIMARY KEY,
  softwareName nvarchar(4000) NULL,
  softwareVersion nvarchar(4000) NULL
);

CREATE TABLE tblSublicensesOrders (
  Comments nvarchar(4000) NULL,
  LicenseidID int NULL,
  Licensekey nvarchar(4000) NULL,
  LicensesuborderID INTEGER PRIMARY KEY,
  Nrlicenses int NULL,
  Orderdate datetime NULL,
  Ordernumber nvarchar(4000) NULL,
  Priceperlicense nvarchar(4000) NULL
);

CREATE TABLE tblUps (
  AgentSoftwareVersion nvarchar(4000) NULL,
  AlarmsPresent nvarchar(4000) NULL,
  AssetId int NULL,
  BatteryCurrent nvarchar(4000) NULL,
  BatteryStatus nvarchar(4000) NULL,
  BatteryTemperature nvarchar(4000) NULL,
  BatteryVoltage nvarchar(4000) NULL,
  EstimatedChargeRemaining nvarchar(4000) NULL,
  EstimatedMinutesRemaining nvarchar(4000) NULL,
  SecondsOnBattery nvarchar(4000) NULL,
  UpsSoftwareVersion nvarchar(4000) NULL
);

CREATE TABLE tblUptime (
  AssetId int NULL,
  EventTime datetime NULL,
  EventType nvarchar(4000) NULL
);

CREATE TABLE tblvmwaredisk (
  assetid int NULL
);

CREATE TABLE tblVmwareGuest (
  GuestID INTEGER PRIMARY KEY,
  AssetID int NULL,
  IsRunning nvarchar(4000) NULL,
  Memory nvarchar(4000) NULL,
  Name nvarchar(4000) NULL,
  ToolsRunningStatus nvarchar(4000) NULL,
  ToolsStatus nvarchar(4000) NULL,
  ToolsVersion nvarchar(4000) NULL,
  ToolsVersionStatus nvarchar(4000) NULL
);

CREATE TABLE tblVmwareGuestNetwork (
  GuestID int NULL,
  MacAddress nvarchar(4000) NULL
);

CREATE TABLE tblvmwareinfo (
  assetid int NULL
);

CREATE TABLE tblVmwareNetwork (
  AssetID int NULL,
  IPAddress nvarchar(4000) NULL,
  MAC nvarchar(4000) NULL,
  Name nvarchar(4000) NULL,
  Subnet nvarchar(4000) NULL
);

CREATE TABLE tblVproAMT (
  assetid int NULL,
  DefaultTTL nvarchar(4000) NULL,
  HTTPS bit NULL,
  HTTPVersion nvarchar(4000) NULL,
  RMCPPingStatus nvarchar(4000) NULL,
  RMCPPingVersion nvarchar(4000) NULL
);

CREATE TABLE tblWarranty (
  WarrantyId INTEGER PRIMARY KEY,
  AssetId int NULL,
  LastWarrantySuccess nvarchar(4000) NULL,
  PurchaseCountry nvarchar(4000) NULL,
  ShipDate datetime NULL
);

CREATE TABLE tblWarrantyDetails (
  ServiceType nvarchar(4000) NULL,
  WarrantyEndDate datetime NULL,
  WarrantyId int NULL,
  WarrantyStartDate datetime NULL
);

CREATE TABLE tsysactions (
  Action nvarchar(4000) NULL,
  Advanced bit NULL,
  Confirmation bit NULL,
  Description nvarchar(4000) NULL,
  enabled bit NULL,
  Icon nvarchar(4000) NULL,
  ishyperlink bit NULL,
  sortorder int NULL
);

CREATE TABLE tsysadmins (
  AdminName nvarchar(4000) NULL,
  Domain nvarchar(4000) NULL,
  ID INTEGER PRIMARY KEY
);

CREATE TABLE tsysAdsischedule (
  ScheduleID INTEGER PRIMARY KEY,
  Day1 bit NULL,
  Day1time datetime NULL,
  Day2 bit NULL,
  Day2time datetime NULL,
  Day3 bit NULL,
  Day3time datetime NULL,
  Day4 bit NULL,
  Day4time datetime NULL,
  Day5 bit NULL,
  Day5time datetime NULL,
  Day6 bit NULL,
  Day6time datetime NULL,
  Day7 bit NULL,
  Day7time datetime NULL,
  Enabled bit NULL,
  LastScanned datetime NULL,
  Netbiosdomain nvarchar(4000) NULL,
  ScanNow bit NULL,
  Scantarget nvarchar(4000) NULL,
  Scantype nvarchar(4000) NULL,
  Servername nvarchar(4000) NULL
);

CREATE TABLE tsysantivirus (
  Software nvarchar(4000) NULL UNIQUE
);

CREATE TABLE tsysASDomains (
  Domainname nvarchar(4000) NULL,
  Netbiosname nvarchar(4000) NULL,
  Servername nvarchar(4000) NULL,
  UNIQUE (Servername, Domainname)
);

CREATE TABLE tsysASOU (
  OU nvarchar(4000) NULL,
  Servername nvarchar(4000) NULL
);

CREATE TABLE tsysASServers (
  activescanning bit NULL,
  AssetGroupsScannow nvarchar(4000) NULL,
  ClearQueue nvarchar(4000) NULL,
  Computerscanned nvarchar(4000) NULL,
  ConcurrentThreads int NULL,
  Day1rep bit NULL,
  Day1timerep datetime NULL,
  Day2rep bit NULL,
  Day2timerep datetime NULL,
  Day3rep bit NULL,
  Day3timerep datetime NULL,
  Day4rep bit NULL,
  Day4timerep datetime NULL,
  Day5rep bit NULL,
  Day5timerep datetime NULL,
  Day6rep bit NULL,
  Day6timerep datetime NULL,
  Day7rep bit NULL,
  Day7timerep datetime NULL,
  DELCOMP bit NULL,
  DELCOMPDAYS int NULL,
  DELEVENTDAYS int NULL,
  DELHIST bit NULL,
  DELHISTDAYS int NULL,
  DELLOGONINFO int NULL,
  DELSYSLOGDAYS int NULL,
  enableProxy bit NULL,
  enableProxyAuth bit NULL,
  enableWarrantyScanning bit NULL,
  EndIP nvarchar(4000) NULL,
  EVfailure bit NULL,
  EVinfo bit NULL,
  EVsuccess bit NULL,
  EVwarning bit NULL,
  IPscannow nvarchar(4000) NULL,
  IPscanThreads int NULL,
  Lastseen datetime NULL,
  Listenport int NULL,
  Mailnow nvarchar(4000) NULL,
  MAKEACTIVE bit NULL,
  NAADCOMP bit NULL,
  NACOMP bit NULL,
  NACOMPDAYS int NULL,
  NADICOMP bit NULL,
  proxyDomain nvarchar(4000) NULL,
  proxyLogin nvarchar(4000) NULL,
  proxyName nvarchar(4000) NULL,
  proxyPassword nvarchar(4000) NULL,
  proxyPort int NULL,
  REFRADCOMP bit NULL,
  REFRADUSERS bit NULL,
  RMADCOMP bit NULL,
  RMADUSER bit NULL,
  RMDICOMP bit NULL,
  RMDIUSER bit NULL,
  SendAlertreports bit NULL,
  SendEventalerts bit NULL,
  ServerName nvarchar(4000) NULL UNIQUE,
  Servicelastpolled datetime NULL,
  Servicestarted datetime NULL,
  SMTPAuthenticate bit NULL,
  SMTPFROM nvarchar(4000) NULL,
  SMTPFROMDISPLAY nvarchar(4000) NULL,
  SMTPPassword nvarchar(4000) NULL,
  SMTPport nvarchar(4000) NULL,
  SMTPserver nvarchar(4000) NULL,
  SMTPUsername nvarchar(4000) NULL,
  SMTPUseSSL bit NULL,
  StartIP nvarchar(4000) NULL,
  Version nvarchar(4000) NULL,
  workgroupscanning bit NULL,
  DNSName nvarchar(250) NULL,
  DomainName nvarchar(250) NULL,
  IsDomain bit NULL,
  Currentuser nvarchar(250) NULL,
  DELDEPLOYMENTLOGDAYS int NULL,
  DELUptimeDays int NULL,
  MaxDeploymentThreads int NULL,
  ScanHistoryDays int NULL,
  renamedComputerDetection bit NULL
);

CREATE TABLE tsysAssetGroupFilter (
  FilterID INTEGER PRIMARY KEY,
  AssetGroupID int NULL,
  Compare int NULL,
  CompareValue nvarchar(4000) NULL,
  Operator int NULL,
  versioncomparevalue nvarchar(4000) NULL
);

CREATE TABLE tsysAssetGroupScan (
  AssetGroupScanID INTEGER PRIMARY KEY,
  AssetGroupID int NULL,
  AssetType int NULL,
  Day1 bit NULL,
  Day1time datetime NULL,
  Day2 bit NULL,
  Day2time datetime NULL,
  Day3 bit NULL,
  Day3time datetime NULL,
  Day4 bit NULL,
  Day4time datetime NULL,
  Day5 bit NULL,
  Day5time datetime NULL,
  Day6 bit NULL,
  Day6time datetime NULL,
  Day7 bit NULL,
  Day7time datetime NULL,
  DNS nvarchar(4000) NULL,
  Enabled bit NULL,
  LastAssetTypescan datetime NULL,
  Minutes bit NULL,
  Recurring bit NULL,
  report nvarchar(4000) NULL,
  ScanNow bit NULL,
  Servername nvarchar(4000) NULL,
  Type int NULL,
  Waittime int NULL
);

CREATE TABLE tsysassetlinks (
  Assetlink nvarchar(4000) NULL,
  Vendor nvarchar(4000) NULL
);

CREATE TABLE tsysAssetRelationTypes (
  RelationTypeID INTEGER PRIMARY KEY,
  Name nvarchar(4000) NULL,
  RelationTypeIcon10 nvarchar(4000) NULL,
  RelationTypeIcon16 nvarchar(4000) NULL,
  RelationTypeIcon48 nvarchar(4000) NULL,
  ReverseName nvarchar(4000) NULL,
  Standard nvarchar(4000) NULL
);

CREATE TABLE tsysAssetTypeExclude (
  AssetType int NULL,
  ServerName nvarchar(4000) NULL
);

CREATE TABLE tsysAssetTypes (
  AssetType int NULL,
  AssetTypeIcon10 nvarchar(4000) NULL,
  AssetTypeIcon16 nvarchar(4000) NULL,
  AssetTypeIcon48 nvarchar(4000) NULL,
  AssetTypeName nvarchar(4000) NULL
);

CREATE TABLE tsysASSites (
  Domainname nvarchar(4000) NULL,
  NetbiosName nvarchar(4000) NULL,
  Servername nvarchar(4000) NULL,
  Sitename nvarchar(4000) NULL
);

CREATE TABLE tsysASWorkgroups (
  Servername nvarchar(4000) NULL,
  Workgroup nvarchar(4000) NULL
);

CREATE TABLE tsysChassisTypes (
  chassisname nvarchar(4000) NULL,
  ChassisType nvarchar(4000) NULL
);

CREATE TABLE tsysCredentials (
  CredID INTEGER PRIMARY KEY,
  Blank bit NULL,
  Credname nvarchar(4000) NULL UNIQUE,
  CredType int NULL,
  Flags int NULL,
  GlobalKey bit NOT NULL DEFAULT 0,
  Password nvarchar(4000) NULL,
  Password2 nvarchar(4000) NULL,
  Username nvarchar(4000) NULL
);

CREATE TABLE tsysCurrentScans (
  scanid INTEGER PRIMARY KEY,
  priority bit NULL,
  Scanserver nvarchar(4000) NULL,
  ScanType nvarchar(4000) NULL,
  target nvarchar(4000) NULL
);

CREATE TABLE tsysCustomNames (
  Customname nvarchar(4000) NULL,
  DisplayName nvarchar(4000) NULL,
  Info nvarchar(4000) NULL,
  Type int NULL,
  [Values] nvarchar(4000) NULL
);

CREATE TABLE tsysDomainCredentials (
  CredID int NULL,
  DomainName nvarchar(4000) NULL,
  IsWorkgroup bit NULL,
  Priority bit NULL
);

CREATE TABLE tsysDomainExclude (
  DomainName nvarchar(4000) NULL,
  Servername nvarchar(4000) NULL
);

CREATE TABLE TsysDonotscan (
  Assetname nvarchar(4000) NULL,
  Comment nvarchar(4000) NULL,
  Servername nvarchar(4000) NULL
);

CREATE TABLE tsysEventAlerts (
  AlertID INTEGER PRIMARY KEY,
  Alertname nvarchar(4000) NULL,
  enabled bit NULL,
  Mailgroup nvarchar(4000) NULL
);

CREATE TABLE tsysEventfilter (
  FilterID INTEGER PRIMARY KEY,
  AlertID int NULL,
  Compare nvarchar(4000) NULL,
  Comparevalue nvarchar(4000) NULL,
  Operator nvarchar(4000) NULL
);

CREATE TABLE tsyseventignore (
  IgnoreID INTEGER PRIMARY KEY,
  Eventcode nvarchar(4000) NULL,
  Sourcename nvarchar(4000) NULL
);

CREATE TABLE TsysFiles (
  Enabled bit NULL,
  Searchfile nvarchar(4000) NULL,
  VersionID INTEGER PRIMARY KEY
);

CREATE TABLE tsysIPExclude (
  IPaddress nvarchar(4000) NULL,
  Servername nvarchar(4000) NULL
);

CREATE TABLE tsysIPLocations (
  EndIP nvarchar(4000) NULL,
  IPLocation nvarchar(4000) NULL,
  PackageShare nvarchar(4000) NULL,
  Realend nvarchar(4000) NULL,
  Realstart nvarchar(4000) NULL,
  SharePassword nvarchar(4000) NULL,
  ShareUsername nvarchar(4000) NULL,
  StartIP nvarchar(4000) NULL
);

CREATE TABLE tsysIPRangeCredentials (
  CredID int NULL,
  IPrangeID int NULL,
  Priority bit NULL
);

CREATE TABLE tsysIPScanRanges (
  Day1 bit NULL,
  Day1time datetime NULL,
  Day2 bit NULL,
  Day2time datetime NULL,
  Day3 bit NULL,
  Day3time datetime NULL,
  Day4 bit NULL,
  Day4time datetime NULL,
  Day5 bit NULL,
  Day5time datetime NULL,
  Day6 bit NULL,
  Day6time datetime NULL,
  Day7 bit NULL,
  Day7time datetime NULL,
  Description nvarchar(4000) NULL,
  DontPing nvarchar(4000) NULL,
  Enabled bit NULL,
  Ipend nvarchar(4000) NULL,
  IPIgnoreKnownWindows nvarchar(4000) NULL,
  IPIgnoreWindows nvarchar(4000) NULL,
  IPrangeID INTEGER PRIMARY KEY,
  Ipstart nvarchar(4000) NULL,
  Minutes bit NULL,
  NoSSH nvarchar(4000) NULL,
  PingTimeout nvarchar(4000) NULL,
  Recurring bit NULL,
  SavePingedIP nvarchar(4000) NULL,
  Servername nvarchar(4000) NULL,
  SIPport nvarchar(4000) NULL,
  SSHport nvarchar(4000) NULL,
  Waittime int NULL,
  UNIQUE (Servername, Ipstart, Ipend)
);

CREATE TABLE TsysLastscan (
  AssetID int NULL,
  CFGcode nvarchar(4000) NULL,
  Lasttime datetime NULL
);

CREATE TABLE tsyslicensetype (
  LicenseType nvarchar(4000) NULL
);

CREATE TABLE tsyslogschedule (
  ScheduleID INTEGER PRIMARY KEY,
  Enabled bit NULL,
  EveryX nvarchar(4000) NULL,
  EveryXvalue nvarchar(4000) NULL,
  Netbiosdomain nvarchar(4000) NULL,
  Scantarget nvarchar(4000) NULL,
  Scantype nvarchar(4000) NULL,
  Servername nvarchar(4000) NULL
);

CREATE TABLE tsysMailgroups (
  Mailgroup nvarchar(4000) NULL UNIQUE,
  Members nvarchar(4000) NULL
);

CREATE TABLE tsysOIDlookup (
  Itemtype nvarchar(4000) NULL,
  Model nvarchar(4000) NULL,
  OID nvarchar(4000) PRIMARY KEY
);

CREATE TABLE tsysOS (
  OScode nvarchar(4000) NULL,
  OSname nvarchar(4000) NULL
);

CREATE TABLE tsysPackageExecution (
  LastRun datetime NULL,
  PackageScheduleID int NULL,
  ScanServer nvarchar(4000) NULL
);

CREATE TABLE tsysPackages (
  PackageID INTEGER PRIMARY KEY,
  Changedby nvarchar(4000) NULL,
  Createdby nvarchar(4000) NULL,
  Description nvarchar(4000) NULL,
  Enabled bit NULL,
  Lastchanged datetime NULL,
  PackageName nvarchar(4000) NULL,
  Rescan bit NULL,
  RunMode int NULL,
  ShutdownOption int NULL,
  ShutdownTime int NULL,
  Timeout int NULL
);

CREATE TABLE tsysPackageSchedule (
  PackageScheduleID INTEGER PRIMARY KEY,
  AssetGroupID int NULL,
  CreationDate datetime NULL,
  Creator nvarchar(4000) NULL,
  DeployAfterScan nvarchar(4000) NULL,
  Enabled bit NULL,
  Executor nvarchar(4000) NULL,
  Filters nvarchar(4000) NULL,
  HasChanged nvarchar(4000) NULL,
  LinkType nvarchar(4000) NULL,
  ModificationDate datetime NULL,
  Modifier nvarchar(4000) NULL,
  PackageID int NULL,
  ReportParams nvarchar(4000) NULL,
  Reportquery nvarchar(4000) NULL,
  RetryDate datetime NULL,
  RetryTime int NULL,
  RunMode nvarchar(4000) NULL,
  RunNow nvarchar(4000) NULL,
  ScheduleID int NULL,
  Visible nvarchar(4000) NULL,
  WOL nvarchar(4000) NULL,
  WOLTime int NULL
);

CREATE TABLE tsysPackageScheduleAsset (
  AssetID INTEGER PRIMARY KEY,
  ScheduleID int NULL
);

CREATE TABLE tsysPackageStepConditions (
  ConditionID INTEGER PRIMARY KEY,
  ConditionNameID int NULL,
  ConditionTypeID int NULL,
  PackageStepID int NULL,
  SpecificationOne nvarchar(4000) NULL,
  SpecificationTwo nvarchar(4000) NULL,
  Value nvarchar(4000) NULL
);

CREATE TABLE tsysPackageSteps (
  PackageStepID INTEGER PRIMARY KEY,
  Commandline nvarchar(4000) NULL,
  EditMode bit NULL,
  Exitcodes nvarchar(4000) NULL,
  MSIName nvarchar(4000) NULL,
  MSIParameters nvarchar(4000) NULL,
  MSIVersion nvarchar(4000) NULL,
  OnFailure int NULL,
  OnSuccess int NULL,
  PackageID int NULL,
  Parameters nvarchar(4000) NULL,
  Path nvarchar(4000) NULL,
  StepName nvarchar(4000) NULL,
  stepNr int NULL,
  StepType int NULL
);

CREATE TABLE tsysPackageStepTypes (
  StepType int NULL,
  StepTypeName nvarchar(4000) NULL
);

CREATE TABLE tsyspages (
  PageID INTEGER PRIMARY KEY,
  image nvarchar(4000) NULL,
  Pagename nvarchar(4000) NULL
);

CREATE TABLE TsysRegistry (
  enabled bit NULL,
  RegID INTEGER PRIMARY KEY,
  regpath nvarchar(4000) NULL,
  Regvalue nvarchar(4000) NULL,
  Rootkey nvarchar(4000) NULL
);

CREATE TABLE tsysreportpages (
  homepageID INTEGER PRIMARY KEY,
  PageID int NULL,
  HomepageQuery nvarchar(4000) NULL,
  Priority bit NULL,
  Showcolor nvarchar(4000) NULL,
  sortorder int NULL
);

CREATE TABLE tsysreports (
  ChangedBy nvarchar(4000) NULL,
  Created nvarchar(4000) NULL,
  CreatedBy nvarchar(4000) NULL,
  LastChanged datetime NULL,
  lastrun datetime NULL,
  Mailgroup nvarchar(4000) NULL,
  Permissions nvarchar(4000) NULL,
  Reportquery nvarchar(4000) NULL,
  reporttitle nvarchar(4000) NULL,
  Sendmail bit NULL,
  total int NULL
);

CREATE TABLE tsysscanqueue (
  Scantarget nvarchar(4000) NULL,
  servername nvarchar(4000) NULL CONSTRAINT FK_tsysscanqueue_tsysASServers REFERENCES tsysASServers (ServerName) ON DELETE CASCADE,
  type int NULL
);

CREATE TABLE tsysSchedule (
  ScheduleID INTEGER PRIMARY KEY,
  ExecutionMode nvarchar(4000) NULL,
  Interval nvarchar(4000) NULL,
  MonthDays int NULL,
  ScheduleName nvarchar(4000) NULL,
  StartTime datetime NULL,
  WeekDays nvarchar(4000) NULL
);

CREATE TABLE TsysSerials (
  SerialID INTEGER PRIMARY KEY,
  Enabled bit NULL,
  Product nvarchar(4000) NULL,
  Regkey nvarchar(4000) NULL,
  Value nvarchar(4000) NULL,
  Variations nvarchar(4000) NULL
);

CREATE TABLE tsysUniqueIPCredentials (
  CredID int NULL,
  IpAddress nvarchar(4000) NULL,
  Priority bit NULL
);

CREATE TABLE tsysUniqueWindowsCredentials (
  AssetUnique nvarchar(4000) NULL,
  CredID int NULL
);

CREATE TABLE tsysupdate (
  Config int NULL,
  AsDomains datetime NULL,
  AsOU datetime NULL,
  AsServers datetime NULL,
  AssetGroups datetime NULL,
  AssetGroupScan datetime NULL,
  AssetTypeExclusions datetime NULL,
  ASSites datetime NULL,
  AsWorkgroups datetime NULL,
  Credentials datetime NULL,
  Deployment datetime NULL,
  DomainExclusions datetime NULL,
  DomainUserScanning datetime NULL,
  DoNotScan datetime NULL,
  EventAlert datetime NULL,
  EventsIgnore datetime NULL,
  Files datetime NULL,
  IpExcluxions datetime NULL,
  IpScanRanges datetime NULL,
  license datetime NULL,
  LogSchedule datetime NULL,
  MacVendor datetime NULL,
  Mail datetime NULL,
  OidLookup datetime NULL,
  Productkeys datetime NULL,
  Registry datetime NULL,
  ScheduledComputerScanning datetime NULL,
  TsysConfig datetime NULL,
  VendorOid datetime NULL,
  Waittime datetime NULL
);

CREATE TABLE tsysuseractions (
  Action nvarchar(4000) NULL,
  Advanced bit NULL,
  Confirmation bit NULL,
  Description nvarchar(4000) NULL,
  Enabled bit NULL,
  Icon nvarchar(4000) NULL,
  Sortorder int NULL
);

CREATE TABLE tsysUserSchedule (
  ScheduleID INTEGER PRIMARY KEY,
  Day1 bit NULL,
  Day1time datetime NULL,
  Day2 bit NULL,
  Day2time datetime NULL,
  Day3 bit NULL,
  Day3time datetime NULL,
  Day4 bit NULL,
  Day4time datetime NULL,
  Day5 bit NULL,
  Day5time datetime NULL,
  Day6 bit NULL,
  Day6time datetime NULL,
  Day7 bit NULL,
  Day7time datetime NULL,
  Enabled bit NULL,
  LastScanned datetime NULL,
  Netbiosdomain nvarchar(4000) NULL,
  ScanNow bit NULL,
  Scantarget nvarchar(4000) NULL,
  Servername nvarchar(4000) NULL
);

CREATE TABLE tsysvendorlogos (
  logo nvarchar(4000) NULL,
  Vendor nvarchar(4000) NULL
);

CREATE TABLE tsysWaittime (
  Trackchanges bit NULL,
  Waitdays nvarchar(4000) NULL,
  CFGname nvarchar(4000) NULL,
  CFGCode nvarchar(4000) NULL
);

CREATE TABLE tsysWarrantyQueue (
  AssetID int NULL,
  Added datetime NULL
);

CREATE TABLE tsysWebControls (
  ControlID INTEGER PRIMARY KEY,
  ControlName nvarchar(100) NULL,
  Icon nvarchar(250) NULL,
  Path nvarchar(250) NULL,
  CanEdit bit NULL,
  Preload bit NULL,
  IsDefault bit NULL
);

CREATE TABLE tsysWebRoles (
  AuthID INTEGER PRIMARY KEY,
  AuthDescription nvarchar(4000) NULL,
  AuthMembers nvarchar(4000) NULL
);

CREATE TABLE tsysWebTabControls (
  TabControlID INTEGER PRIMARY KEY,
  TabID int NULL,
  ControlID int NULL,
  RowID int NULL,
  ColumnID int NULL,
  State ntext NULL
);

CREATE TABLE tsysWebTabs (
  TabID INTEGER PRIMARY KEY,
  GlobalTabs bit NULL,
  pageid int NULL,
  Sortorder int NULL,
  TabName nvarchar(4000) NULL,
  TemplateID int NULL
);

CREATE TABLE tsyswebusers (
  PageID INTEGER PRIMARY KEY,
  Username nvarchar(250) NULL,
  Dateformat nvarchar(50) NULL
);

CREATE TABLE tblHyperVGuest (
  HyperVGuestID INTEGER PRIMARY KEY,
  AssetID int NULL
);

CREATE TABLE tsysCustomFieldTypes (
  TypeID int NULL,
  typename nvarchar(4000) NULL
);

CREATE TABLE tsysPackageLogs (
  LogID INTEGER PRIMARY KEY,
  Success nvarchar(4000) NULL,
  Errorcode nvarchar(4000) NULL,
  Errormessage nvarchar(4000) NULL,
  Added datetime NULL,
  ServerName nvarchar(4000) NULL,
  Version nvarchar(4000) NULL,
  LastStepID int NULL,
  Executor nvarchar(4000) NULL,
  AssetID int NULL,
  PackageID int NULL
);

CREATE TABLE tsysPackageStepConditionNames (
  ConditionNameID INTEGER PRIMARY KEY,
  ConditionName nvarchar(4000) NULL
);

CREATE TABLE tsysPackageStepConditionTypes (
  ConditionTypeID INTEGER PRIMARY KEY,
  TypeName nvarchar(4000) NULL
);

CREATE TABLE tsysSqlLicenseTypes (
  LicenseTypeID INTEGER PRIMARY KEY,
  LicenseType nvarchar(4000) NULL
);

CREATE TABLE tsyshisttables (
  HistID INTEGER PRIMARY KEY,
  Display nvarchar(4000) NULL
);

CREATE TABLE TblHyperVGuestNetwork (
  HyperVGuestID int NULL,
  MacAddress nvarchar(4000) NULL
);

CREATE TABLE tsysPackageStepConditionLinks (
  ConditionID int NULL,
  ConditionTypeID int NULL,
  ConditionNameID int NULL
);

CREATE TABLE tblErrors (
  ErrorID INTEGER PRIMARY KEY,
  AssetID int NULL,
  ErrorType int NULL,
  ErrorText nvarchar(4000) NULL,
  Lastchanged datetime NULL
);

CREATE TABLE tblDiskdrives (
  AssetID int NULL,
  Caption nvarchar(250) NULL,
  Size bigint NULL,
  Freespace bigint NULL
);

CREATE TABLE tblLinuxHardDisks (
  AssetID int NULL,
  Filesystem nvarchar(250) NULL,
  MountedOn nvarchar(250) NULL,
  Size bigint NULL,
  Used bigint NULL
);

CREATE TABLE tblNetwork (
  AssetID int NULL,
  Description nvarchar(250) NULL,
  IPAddress nvarchar(250) NULL,
  IPSubnet nvarchar(250) NULL,
  DefaultIPGateway nvarchar(250) NULL,
  MACaddress nvarchar(50) NULL,
  IPEnabled bit NULL
);
