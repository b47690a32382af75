-- The rows a new "ralvorix" database starts with, as the web console (010_GARTATRO) needs them:
-- the configuration row (first run pending, a 30-day trial from today, no licence key), the
-- dashboard widgets, the asset types and states, and the objects the dashboard reads.
--   sqlite3 ralvorix.sdf < sql/ralvorix.sql && sqlite3 ralvorix.sdf < sql/ralvorix-start.sql

INSERT INTO TsysConfig (Schemaversion, Config, Firstrun, ForceHttps, UpdateCheck, LastUpdateCheck, Reportrefresh, Licensekey, Trialmode, Trialdateto, assetstate, Actionpath, MassEditInfo)
VALUES (20, 'LSW', 1, 0, 0, datetime('now', 'localtime'), 60, '', 1, date('now', '+30 days'), '', 'actions\', 0);

INSERT INTO tsysWebControls (ControlID, ControlName, Icon, Path, CanEdit, Preload, IsDefault) VALUES
  (1, 'Dashboard', 'images/dashboard.png', 'Widgets/DashBoard.aspx', 1, 1, 1),
  (11, 'Iframe', 'images/iframe.png', 'Widgets/Iframe.aspx', 1, 1, 0),
  (12, 'All reports', 'images/report.png', 'Widgets/AllReports.aspx', 1, 1, 1),
  (13, 'Multi ping', 'images/ping.png', 'Widgets/MultiPing.aspx', 1, 1, 0),
  (14, 'Scan status', 'images/scanstatus.png', 'Widgets/ScanStatus.aspx', 0, 1, 1),
  (15, 'Event summary', 'images/events.png', 'Widgets/EventSummary.aspx', 1, 1, 1),
  (20, 'One report', 'images/report.png', 'Widgets/OneReport.aspx', 1, 1, 0),
  (21, 'Chart', 'images/chart.png', 'Widgets/Chart.aspx', 1, 1, 1),
  (22, 'Bookmarks', 'images/bookmarks.png', 'Widgets/Bookmarks.aspx', 1, 1, 0),
  (25, 'Event filter', 'images/events.png', 'Widgets/EventFilter.aspx', 1, 1, 0);

INSERT INTO tsysAssetTypes (AssetType, AssetTypename, AssetTypeIcon10, AssetTypeIcon16, AssetTypeIcon48) VALUES
  (-1, 'Windows', 'windows10.png', 'windows16.png', 'windows48.png'),
  (0, 'Unknown', 'unknown10.png', 'unknown16.png', 'unknown48.png'),
  (11, 'Linux', 'linux10.png', 'linux16.png', 'linux48.png'),
  (16, 'Printer', 'printer10.png', 'printer16.png', 'printer48.png'),
  (208, 'Monitor', 'monitor10.png', 'monitor16.png', 'monitor48.png');

INSERT INTO tblState (State, Statename) VALUES (1, 'Active'), (2, 'Non-active'), (3, 'Stock');

INSERT INTO tsysDBobjects (DBobjName, query) VALUES
  ('web50assetoverview', 'SELECT tblAssets.Assettype AS AssetType, tsysAssetTypes.AssetTypename, COUNT(tblAssets.AssetID) AS Total FROM tblAssets INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype GROUP BY tblAssets.Assettype, tsysAssetTypes.AssetTypename ORDER BY tsysAssetTypes.AssetTypename'),
  ('web50domaincount', 'SELECT tblAssets.Domain, COUNT(tblAssets.AssetID) AS Total FROM tblAssets GROUP BY tblAssets.Domain ORDER BY tblAssets.Domain');

-- The scanning server as its service registers itself (no service runs here: Lastseen stays empty),
-- the global scanning credentials and the change-stamp row the service polls.
INSERT INTO tsysASServers (Servername, Version, DNSName, DomainName, IsDomain, Currentuser, StartIP, EndIP)
VALUES ('localhost', '1.0.0.0', '', 'WORKGROUP', 0, 'LOCALHOST\ralvorix', '127.0.0.1', '127.0.0.254');
INSERT INTO tsysCredentials (Credname, Username, Password, Credtype, GlobalKey) VALUES
  ('Global Windows', '', '', 1, 1), ('Global SNMP', '', '', 2, 1), ('Global SSH', '', '', 3, 1), ('Global VMware', '', '', 4, 1);
INSERT INTO tsysupdate (Config) VALUES (1);

-- The standard reports the dashboard widgets name, their queries and the report pages.
INSERT INTO tsysreports (Reportquery, Reporttitle, Total) VALUES
  ('web40repallservers', 'Server: All servers', 0),
  ('web40repsoftchangeslast24h', 'Software: Changes in the last 24 hours', 0),
  ('web50repallscanningerrors', 'Assets: Never scanned', 0),
  ('web50repchartAssettype', 'Chart: Assets by type', 0),
  ('web50repChartAssetSum', 'Chart: Assets by domain', 0),
  ('web50repchartcompmanufacturer', 'Chart: Assets by manufacturer', 0),
  ('web50repchartwinOS', 'Chart: Windows operating systems', 0),
  ('web50repbiosage', 'Chart: BIOS age in years', 0),
  ('web50repchartwinlang', 'Chart: Windows languages', 0);
INSERT INTO tsysDBobjects (DBobjName, query) VALUES
  ('web40repallservers', 'SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.IPAddress, tblAssets.Domain FROM tblAssets INNER JOIN tblComputersystem ON tblComputersystem.AssetID = tblAssets.AssetID WHERE tblComputersystem.Domainrole > 1 ORDER BY tblAssets.AssetName'),
  ('web40repsoftchangeslast24h', 'SELECT tblAssets.AssetID, tblAssets.AssetName, tblSoftwareUni.softwareName, tblSoftwareUni.Added FROM tblSoftware INNER JOIN tblAssets ON tblAssets.AssetID = tblSoftware.AssetID INNER JOIN tblSoftwareUni ON tblSoftwareUni.SoftID = tblSoftware.softID WHERE tblSoftwareUni.Added > GETDATE() - 1 ORDER BY tblSoftwareUni.Added DESC'),
  ('web50repallscanningerrors', 'SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.IPAddress FROM tblAssets WHERE tblAssets.Lastseen IS NULL ORDER BY tblAssets.AssetName'),
  ('web50repchartAssettype', 'SELECT tsysAssetTypes.AssetTypename, COUNT(tblAssets.AssetID) AS Total FROM tblAssets INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype GROUP BY tsysAssetTypes.AssetTypename ORDER BY tsysAssetTypes.AssetTypename'),
  ('web50repChartAssetSum', 'SELECT tblAssets.Domain, COUNT(tblAssets.AssetID) AS Total FROM tblAssets GROUP BY tblAssets.Domain ORDER BY tblAssets.Domain'),
  ('web50repchartcompmanufacturer', 'SELECT tblAssetCustom.Manufacturer, COUNT(tblAssetCustom.AssetID) AS Total FROM tblAssetCustom GROUP BY tblAssetCustom.Manufacturer ORDER BY tblAssetCustom.Manufacturer'),
  ('web50repchartwinOS', 'SELECT tblOperatingsystem.Caption, COUNT(tblOperatingsystem.AssetID) AS Total FROM tblOperatingsystem GROUP BY tblOperatingsystem.Caption ORDER BY tblOperatingsystem.Caption'),
  ('web50repbiosage', 'SELECT CAST((julianday(''now'') - julianday(tblBIOS.ReleaseDate)) / 365.25 AS int) AS Years, COUNT(tblBIOS.AssetID) AS Total FROM tblBIOS GROUP BY CAST((julianday(''now'') - julianday(tblBIOS.ReleaseDate)) / 365.25 AS int)'),
  ('web50repchartwinlang', 'SELECT tblOperatingsystem.OSLanguage, COUNT(tblOperatingsystem.AssetID) AS Total FROM tblOperatingsystem GROUP BY tblOperatingsystem.OSLanguage ORDER BY tblOperatingsystem.OSLanguage'),
  ('web50getpages', 'SELECT PageID, Pagename FROM tsyspages ORDER BY PageID'),
  ('web50GetScanQueue', 'SELECT Scanserver, target AS Target, ScanType, priority AS Priority FROM tsysCurrentScans ORDER BY scanid');
INSERT INTO tsyspages (PageID, Pagename, image) VALUES (1, 'Overview', 'overview.png'), (2, 'Workstations', 'workstations.png'),
  (3, 'Software', 'software.png'), (4, 'Servers', 'servers.png'), (5, 'Hardware', 'hardware.png'), (6, 'Active Directory', 'ad.png'), (7, 'General', 'general.png');
INSERT INTO tsysreportpages (PageID, HomepageQuery, Priority, Sortorder) VALUES
  (1, 'web50repallscanningerrors', 1, 1), (1, 'web40repsoftchangeslast24h', 0, 2), (4, 'web40repallservers', 1, 1);

-- The objects the asset and user pages read.
INSERT INTO tsysDBobjects (DBobjName, query) VALUES
  ('web50getassetlink', 'SELECT Vendor, logo FROM tsysvendorlogos WHERE Vendor = @vendor'),
  ('web50errors', 'SELECT ErrorType, ErrorText, Lastchanged FROM tblErrors WHERE AssetID = @AssetID ORDER BY Lastchanged DESC'),
  ('Web50GetAD', 'SELECT OU FROM tblADComputers WHERE AssetID = @comp'),
  ('web50getdiskspace', 'SELECT Caption, Size, Freespace FROM tblDiskdrives WHERE AssetID = @comp ORDER BY Caption'),
  ('web50eventsummary', 'SELECT tblNtlogSource.Sourcename, tblNtlog.Eventtype, COUNT(tblNtlog.EventlogID) AS Total FROM tblNtlog INNER JOIN tblNtlogSource ON tblNtlog.SourcenameID = tblNtlogSource.SourcenameID WHERE tblNtlog.AssetID = @comp GROUP BY tblNtlogSource.Sourcename, tblNtlog.Eventtype'),
  ('web50getEvent1comp', 'SELECT tblNtlog.TimeGenerated, tblNtlog.Eventcode, tblNtlog.Eventtype, tblNtlogSource.Sourcename, tblNtlogMessage.Message FROM tblNtlog INNER JOIN tblNtlogSource ON tblNtlog.SourcenameID = tblNtlogSource.SourcenameID INNER JOIN tblNtlogMessage ON tblNtlog.MessageID = tblNtlogMessage.MessageID WHERE tblNtlog.AssetID = @comp ORDER BY tblNtlog.TimeGenerated DESC'),
  ('web50HyperVguests', 'SELECT * FROM tblHyperVGuest WHERE AssetID = @assetid'),
  ('web50hwlinuxDiskpartition', 'SELECT Filesystem, MountedOn, Size, Used FROM tblLinuxHardDisks WHERE AssetID = @AssetID ORDER BY MountedOn'),
  ('web50GetReportTitle', 'SELECT Reporttitle FROM tsysreports WHERE Reportquery = @p1'),
  ('Web50searchuserlogon', 'SELECT tblAssets.AssetID, tblAssets.AssetName, tblCPlogoninfo.Domain, tblCPlogoninfo.Username FROM tblCPlogoninfo INNER JOIN tblAssets ON tblAssets.AssetID = tblCPlogoninfo.AssetID WHERE tblCPlogoninfo.Username = @username AND tblCPlogoninfo.Domain = @userdomain'),
  ('Web50userActionsB', 'SELECT Description, Action, Icon, Confirmation FROM tsysuseractions WHERE Enabled = 1 AND (Advanced IS NULL OR Advanced = 0) ORDER BY Sortorder'),
  ('Web50userActionsA', 'SELECT Description, Action, Icon, Confirmation FROM tsysuseractions WHERE Enabled = 1 AND Advanced = 1 ORDER BY Sortorder');
INSERT INTO tsysactions (Description, Action, Icon, Confirmation, ishyperlink, enabled, Advanced, sortorder) VALUES
  ('Remote desktop', 'mstsc.exe /v:{smartname}', 'rdp.png', 0, 0, 1, 0, 1),
  ('Ping', 'ping.exe -t {ipaddress}', 'ping.png', 0, 0, 1, 1, 2);

-- The twenty custom asset fields (type 1: text).
INSERT INTO tsysCustomNames (Customname, DisplayName, Type) VALUES
  ('Custom01', 'Custom1', 1),
  ('Custom02', 'Custom2', 1),
  ('Custom03', 'Custom3', 1),
  ('Custom04', 'Custom4', 1),
  ('Custom05', 'Custom5', 1),
  ('Custom06', 'Custom6', 1),
  ('Custom07', 'Custom7', 1),
  ('Custom08', 'Custom8', 1),
  ('Custom09', 'Custom9', 1),
  ('Custom10', 'Custom10', 1),
  ('Custom11', 'Custom11', 1),
  ('Custom12', 'Custom12', 1),
  ('Custom13', 'Custom13', 1),
  ('Custom14', 'Custom14', 1),
  ('Custom15', 'Custom15', 1),
  ('Custom16', 'Custom16', 1),
  ('Custom17', 'Custom17', 1),
  ('Custom18', 'Custom18', 1),
  ('Custom19', 'Custom19', 1),
  ('Custom20', 'Custom20', 1);

-- The scanning server's settings as its service starts them: options off, 90 days kept, 10 threads.
UPDATE tsysASServers SET activescanning = 0, ConcurrentThreads = 10, Day1rep = 0, Day2rep = 0, Day3rep = 0, Day4rep = 0, Day5rep = 0, Day6rep = 0, Day7rep = 0, DELCOMP = 0, DELCOMPDAYS = 90, DELEVENTDAYS = 90, DELHIST = 0, DELHISTDAYS = 90, DELLOGONINFO = 0, DELSYSLOGDAYS = 90, enableProxy = 0, enableProxyAuth = 0, enableWarrantyScanning = 0, EVfailure = 0, EVinfo = 0, EVsuccess = 0, EVwarning = 0, IPscanThreads = 10, Listenport = 0, MAKEACTIVE = 0, NAADCOMP = 0, NACOMP = 0, NACOMPDAYS = 90, NADICOMP = 0, proxyPort = 0, REFRADCOMP = 0, REFRADUSERS = 0, RMADCOMP = 0, RMADUSER = 0, RMDICOMP = 0, RMDIUSER = 0, SendAlertreports = 0, SendEventalerts = 0, SMTPAuthenticate = 0, SMTPUseSSL = 0, workgroupscanning = 0, DELDEPLOYMENTLOGDAYS = 90, DELUptimeDays = 90, MaxDeploymentThreads = 10, ScanHistoryDays = 90, renamedComputerDetection = 0, Day1timerep = '1900-01-01 00:00:00', Day2timerep = '1900-01-01 00:00:00', Day3timerep = '1900-01-01 00:00:00', Day4timerep = '1900-01-01 00:00:00', Day5timerep = '1900-01-01 00:00:00', Day6timerep = '1900-01-01 00:00:00', Day7timerep = '1900-01-01 00:00:00';

-- The built-in asset groups.
INSERT INTO tblAssetGroups (AssetGroupID, AssetGroup, Builtin, Dynamic) VALUES (1, 'Workstations', 1, 0), (2, 'Servers', 1, 0);

-- The deployment step types (DeploymentActions.AddPackageStep's cases).
INSERT INTO tsysPackageStepTypes (StepType, StepTypeName) VALUES (1, 'File'), (2, 'Delay'), (3, 'Kill process'), (4, 'Command'), (5, 'Condition'), (6, 'MSI');

-- The standard (locked) relation types between assets and between assets and users.
INSERT INTO tsysAssetRelationTypes (RelationTypeID, Name, ReverseName, Standard, RelationTypeIcon10, RelationTypeIcon16) VALUES (1, 'Connected to', 'Connected to', 1, '', ''), (2, 'Uses', 'Used by', 1, '', ''), (3, 'Owned by', 'Owns', 1, '', '');

-- The web roles (WebRole), each open to everyone (no members).
INSERT INTO tsysWebRoles (AuthID, AuthDescription, AuthMembers) VALUES (1, 'Website access', ''), (2, 'Basic actions', ''), (3, 'Advanced actions', ''), (4, 'Rescan', ''), (5, 'Edit data', ''), (6, 'Edit reports', ''), (7, 'Add comments', ''), (8, 'Add documents', ''), (9, 'Edit configuration', ''), (10, 'Edit licenses', ''), (11, 'Wake on LAN', ''), (12, 'Execute database scripts', ''), (16, 'Deployment', ''), (17, 'Global tabs', '');
