/*
 * Sets up the main disk monitor window: the constructor prepares buffering and charting, and the
 * Load handler lays out header controls, starts a background banner rotator and opens connections
 * either for every server read from the saved file or for a single localhost entry. Banners come
 * from a remote report query whose URL is built from app settings, and its JSON rows are filtered
 * by the machine's country or time zone against include or exclude lists. The rows that pass fill
 * three index-aligned lists that the rotator thread cycles through. Drive names are drawn as
 * stacked circle labels, rebuilt by initialiseDriveLabels and then attached by
 * populateDriveLabels. Clicks on the file and folder pie charts either redraw from cached folder
 * data or descend into a folder, which reuses cached data for the new path or starts a worker
 * thread to fetch it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Threading;
using System.Security.Principal;
using System.ServiceProcess;
using System.Collections;
using System.Configuration;
using Microsoft.Win32;
using ChartDirector;
using System.Web.Services;
using System.Drawing.Printing;
using System.Web;
using System.IO.Compression;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Disk_Monitor
{
    public partial class DiskMonitor : Form
    {
        public DiskMonitor()
        {
            // Designer controls must exist before anything below touches them, including the
            // double-buffering pass at the end of the constructor.
            InitializeComponent();
            // Keeps a delegate bound to FailEvent; the event itself is subscribed separately in
            // the Load handler.
            af = new threadFail(FailEvent);
            // Turns off the WinForms cross-thread check for the whole application, so background
            // threads such as the banner rotator can set control properties like the picture box
            // image without an InvalidOperationException being raised.
            Control.CheckForIllegalCrossThreadCalls = false;
            // ChartDirector needs its license code set before any chart is rendered by the viewers
            // declared below.
            Chart.setLicenseCode("YOUR-CHARTDIRECTOR-LICENSE-CODE");
            setDoubleBuffertoControls();
        }

        System.Windows.Forms.Timer statusClearTimer = new System.Windows.Forms.Timer();
        System.Windows.Forms.Timer tp = new System.Windows.Forms.Timer();
        Hashtable hyperVObjHash = new Hashtable();
        Hashtable vmWareObjHash = new Hashtable();
        string mainTabTitle = String.Empty;
        Hashtable FolderSize = new Hashtable();
        List<String> FolderNames = new List<String>();
        /// <summary>
        /// Default warning and critical levels held as unsigned values; how they are compared is
        /// not part of this class portion.
        /// </summary>
        ulong warningThreshold = 60;
        ulong criticalThreshold = 80;

        commonMethods commnObj = new commonMethods();
        
        Hashtable connectionDetailsHash = new Hashtable();
        /// <summary>
        /// The per-server hashtables are keyed by the server name with domain, the same string
        /// stored in each tree node's Tag.
        /// </summary>
        Hashtable diskInfoThreadHash = new Hashtable();
        Hashtable hyperVThreadHash = new Hashtable();
        Hashtable vmWareThreadHash = new Hashtable();

        /// <summary>
        /// Keyed by server name with domain; each value is cast to diskInfoClass, which carries the
        /// drive data, the current browsing path and the per-path folder cache used by the chart
        /// click handlers.
        /// </summary>
        Hashtable diskInfoObjHash = new Hashtable();

        /// <summary>
        /// Signature shared by the failure event and the af delegate: the server key plus a string
        /// naming the sender.
        /// </summary>
        private delegate void threadFail(string serverNameWithDomain, string sender);

        private event threadFail threadFailEvent;

        /// <summary>
        /// These two viewers use their Tag as a bool that the click handlers must find true before
        /// they act; the Load handler sets both to true.
        /// </summary>
        WinChartViewer fileChartViewer = new WinChartViewer();
        WinChartViewer folderChartViewer = new WinChartViewer();

        bool folderLabelEnabled = true;
        bool driveInfoLabelEnabled = true;
        bool dataStoreLabelEnabled = true;
        bool VMLabelEnabled = true;
        /// <summary>
        /// Sector number that the file chart click handler treats as the exploded slice; clicking
        /// it redraws the chart with sector 100 and no item name.
        /// </summary>
        int explodedFileSector = 100;

        #region Branding Global Variables 
        WebClient CreatorClient = new WebClient();

        string product = "Free Disk Lite Monitor";
        /// <summary>
        /// Reset to true for each banner row before Country_Exists_Check; it only drops to false
        /// when that row's region list does not start with a nil entry.
        /// </summary>
        bool Nil_check = true;

        string AdUrl = "https://www.vendor.example/network-monitoring/?utm_source=FreeTools&utm_campaign=DiskMonitorLite";
        #endregion

        #region Branding
        private void InitializeCreatorObjects()
        {
            try
            {
                // Dates are written as day-month-year text and compared as strings inside the
                // criteria expression below.
                currentDate = System.DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss");

                // Selects rows for this product whose start date is not after now and whose end
                // date is not before now; the whole expression is URL-encoded so its quotes and
                // operators survive in the query string.
                criteria = "(Product==\"" + product + "\"&&End_date>=\"" + currentDate + "\"&&Start_date<=\"" + currentDate + "\")";
                criteria = HttpUtility.UrlEncode(criteria);

                // Both values are lowercased so they can be matched against the lowercased region
                // lists in Country_Exists_Check.
                Os_TimeZone = TimeZone.CurrentTimeZone.StandardName.ToLower();
                os_Country = System.Globalization.RegionInfo.CurrentRegion.EnglishName.ToLower();

                // CName and PId must already be set when this runs; the Load handler assigns them
                // before calling the banner builder. If any step throws, the empty catch leaves
                // creatorAPIURL with its earlier value.
                creatorAPIURL = ConfigurationManager.AppSettings["CreatorServer"] + "/publishapi/v2/" + CName + "/itom/report/Free_Tools_Banners_Report?privatelink=" + PId + "&criteria=" + criteria;

            }
            catch (Exception)
            {
            }
        }
        private JArray getCreatorResponse()
        {
            try
            {
                // Sets the allowed TLS versions for the whole process, not just this client,
                // before the download.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                CreatorClient.Headers["Content-type"] = "application/json";
                response = CreatorClient.DownloadData(creatorAPIURL);
                joResponse = JObject.Parse(Encoding.UTF8.GetString(response));
                // Only the "data" array of the reply is used. Any download or parse error returns
                // an empty array, so the caller sees no banners and the rotator falls back to the
                // built-in image.
                return (JArray)joResponse["data"];
            }
            catch (Exception)
            {
                return  new JArray();
            }
        }
        /// <summary>
        /// Fetches the banner rows and keeps the ones meant for this machine. The three lists
        /// receive one entry each per accepted row, so index i in the image, interval and link
        /// lists always describes the same banner, which the rotator depends on.
        /// </summary>
        private void OpManagerAd()
        {
            try
            {
            InitializeCreatorObjects();
            
            Adarray = getCreatorResponse();
             Product_TotalAds = Adarray.Count; // total no. of add from creator
            OpmAdUrlList = new List<string>();
            AdintervalList = new List<int>();
            urlList = new List<string>();
            if (Product_TotalAds > 0)
            {
                foreach (JObject jo in Adarray)
                {
                    // Rows whose Format mentions Country are matched by the country name; all
                    // others by the time zone standard name.
                    if (((string)jo["Format"]).Contains("Country"))
                    {
                        region = os_Country;
                    }
                    else
                    {
                        region = Os_TimeZone;
                    }
                    // Both flags are shared fields, so they are reset here for every row;
                    // otherwise a match from an earlier row would carry over.
                    Nil_check = true;
                    Country_present = false;
                    creatorImage = (string)jo["Image"];
                    AdInterval= (int)jo["Refreshing_interval"];
                    showurl = (string)jo["URL"];
                    // Drops the first character of the image path before appending it to the
                    // server's publish path together with the private link.
                    hyperlink = (creatorImage).Substring(1);
                    imageurl = ConfigurationManager.AppSettings["CreatorServer"] + "/publish" + hyperlink + "&privatelink=" + PId;
                    // Exclude mode: the banner is shown when the exclude list is nil, or when this
                    // machine's region is not in it. If Country_Exists_Check throws on a short
                    // list, Nil_check stays true and the banner is kept.
                    if (jo["Show_all_regions"].ToString().Contains("Yes"))
                    {
                        Exclude_RG_List = jo["Exclude_countries"].ToString().ToLower();
                        Country_Exists_Check(Exclude_RG_List);
                        if (Nil_check || !Country_present)
                        {
                            OpmAdUrlList.Add(imageurl);
                            AdintervalList.Add(AdInterval);
                            urlList.Add(showurl);
                        }
                    }
                    else
                    {
                        // Include mode: the banner is shown only when the region is found in the
                        // include list; a list that starts with nil or cannot be parsed never sets
                        // Country_present, so the banner is skipped.
                        Include_RG_List = jo["Include_countries"].ToString().ToLower();
                        Country_Exists_Check(Include_RG_List);
                        if (Country_present)
                        {
                            OpmAdUrlList.Add(imageurl);
                            AdintervalList.Add(AdInterval);
                            urlList.Add(showurl);
                        }

                    }

                }
            }
               
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Sets Nil_check and Country_present for the current region. It strips two characters from
        /// each end of the list text, splits on commas, trims each item and removes its first and
        /// last character, so a quoted item "india" becomes india.
        /// </summary>
        private void Country_Exists_Check(string Region_List)
        {
            try
            {

                Region_Array = (Region_List.Substring(2, Region_List.Length - 4)).Split(',');
                // Only the first item is tested for nil, so a list whose first entry is nil counts
                // as nil regardless of later entries.
                if (!Region_Array[0].Contains("nil"))
                {
                    Nil_check = false;
                    foreach (string Region in Region_Array)
                    {
                        region_buf = Region.Trim();
                        region_buf = region_buf.Substring(1, region_buf.Length - 2).Trim();
                        // Matching is substring containment in either direction, so region "india
                        // standard time" matches the item india, and region "india" matches an
                        // item "british indian ocean territory" as well. The loop stops at the
                        // first hit.
                        if (region_buf.Contains(region) || region.Contains(region_buf))
                        {
                            Country_present = true;
                            break;
                        }
                    }
                }

            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Runs forever on its own thread, started from the Load handler after the banner list is
        /// built; the list is not rebuilt while it runs.
        /// </summary>
        private void OpManagerAdRotator()
        {
            try
            {
            while (true)
            {
                    if (OpmAdUrlList.Count > 0)
                    {
                        // Wraps the index back to the first banner after the last one has been
                        // shown.
                        if (Ad_Index > (OpmAdUrlList.Count - 1))
                        {
                            Ad_Index = 0;
                        }
                        try
                        {
                            pictureBox_OPM.ImageLocation = OpmAdUrlList[Ad_Index];
                            AdUrl = urlList[Ad_Index];
                            // The interval is stored in minutes; for example a Refreshing_interval
                            // of 5 gives 5 × 60000 = 300000 ms. If this block throws, the previous
                            // interval is reused.
                            threadInterval = AdintervalList[Ad_Index] * 60000;
                        }
                        catch (Exception)
                        {
                        }
                        Ad_Index++;
                        // Joining its own thread with a timeout cannot complete early, so this
                        // acts as a wait of threadInterval milliseconds before the next banner.
                        OpMAdRotatorthread.Join(threadInterval); 
                    }
                    else
                    {
                        // With no accepted banners the embedded resource image and the default
                        // link are shown, and the thread waits one day before checking again.
                        pictureBox_OPM.Image = Disk_Monitor.Properties.Resources.OpM_Ad;
                        AdUrl = "https://www.vendor.example/network-monitoring/?utm_source=FreeTools&utm_campaign=DiskMonitorLite";
                        OpMAdRotatorthread.Join(1000 * 24 * 60 * 60); //86400000
                    }
            }
            }
            catch (Exception)
            {
            }
        }
        #endregion
        private void DiskMonitor_Load(object sender, EventArgs e)
        {
            // Stores the form's starting size, presumably the base that getRelativeWidth and
            // getRelativeHeight scale from, so it is read before any layout call below.
            formWidth = this.Width;
            formHeight = this.Height;

            themePanel.SendToBack();

            // The header items are positioned in a chain: each one's X is the previous control's X
            // plus its width plus a scaled gap, so changing one control's width shifts everything
            // after it.
            titleSubLabel.Location = new Point((titleLabel.Location.X + titleLabel.Width) - getRelativeWidth(7), getRelativeHeight(22));

            addServerLabel.Location = new Point(getRelativeWidth(15), getRelativeHeight(8));
            settingsLabel.Location = new Point(addServerLabel.Location.X + addServerLabel.Width + getRelativeWidth(14), getRelativeHeight(8));
            communityLabel.Location = new Point(settingsLabel.Location.X + settingsLabel.Width + getRelativeWidth(17), getRelativeHeight(8));

            colonLabel.Location = new Point(supportLink.Location.X + supportLink.Width + getRelativeWidth(3), getRelativeHeight(4));
            feedbackLink.Location = new Point(colonLabel.Location.X + colonLabel.Width + getRelativeWidth(3), getRelativeHeight(4));
            currentPathPanel.Location = new Point(locationCaptionLabel.Location.X + locationCaptionLabel.Width + getRelativeWidth(2), getRelativeHeight(3));
            // The path panel stretches from its computed X to the right edge of folderSizePanel.
            currentPathPanel.Width = folderSizePanel.Width - currentPathPanel.Location.X;
            
            // These Tag values act as enabled flags; the chart click handlers cast the viewers'
            // Tag to bool and ignore clicks while it is false.
            fileChartViewer.Tag = true;
            folderChartViewer.Tag = true;
            currentPathPanel.Tag = true;
            panel1.Tag = true;
			
            #region Branding
            try
            {
            CreatorClient.Encoding = Encoding.UTF8;
            // The decrypted values feed the query URL, so they must be set before the banner list
            // is built and the rotator thread is started.
            CName = Decrypt(Id2);
            PId = Decrypt(Id3);
            OpManagerAd();
            OpMAdRotatorthread = new System.Threading.Thread(new System.Threading.ThreadStart(OpManagerAdRotator));
            OpMAdRotatorthread.Start();
            }
            catch (Exception)
            {
            }
            #endregion

            // Subscribed before any connection thread is started below, so failures reported by
            // those threads have a handler.
            threadFailEvent += new threadFail(FailEvent);
            fileChartViewer.ClickHotSpot += new WinHotSpotEventHandler(fileChartViewer_ClickHotSpot);
            folderChartViewer.ClickHotSpot += new WinHotSpotEventHandler(folderChartViewer_ClickHotSpot);

            // When the saved server list loads, every stored server is marked as coming from the
            // file with auto refresh off and gets its connection threads; otherwise only localhost
            // is monitored.
            if (ReadFromFile())
            {
                refreshPictBox.Visible = true;
                reportPictBox.Visible = true;

                addServerNameLabel.Focus();
                addServerPanel.Visible = false;
                settingsPanel.Visible = false;
                serverLoadingPanel.BringToFront();
                serverNamesTree.Focus();

                foreach (string serverNameWithDomain in connectionDetailsHash.Keys)
                {
                    ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).FROM_FILE = true;
                    ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).AUTO_REFRESH = false;

                    // Connection threads are started per server key; the flags set just above are
                    // read through the same hashtable entry.
                    sendConnectionThreads(serverNameWithDomain);
                }
            }
            else
            {
                string serverNameWithDomain = "localhost";

                refreshPictBox.Visible = true;
                reportPictBox.Visible = true;

                addServerNameLabel.Focus();
                addServerPanel.Visible = false;
                settingsPanel.Visible = false;
                serverNamesTree.Focus();

                // With no known connections the first-load view is shown; if connections exist but
                // the tree is still empty, the loading panel is brought forward instead.
                if (connectionDetailsHash.Count == 0)
                {
                    loadingFirst();
                }
                else if (serverNamesTree.Nodes.Count == 0)
                {
                    serverLoadingPanel.BringToFront();
                }

                // Any existing localhost entry is dropped first so the Add below cannot fail with
                // a duplicate key.
                if (connectionDetailsHash.ContainsKey(serverNameWithDomain))
                {
                    connectionDetailsHash[serverNameWithDomain] = null;
                    connectionDetailsHash.Remove(serverNameWithDomain);
                }

                // Localhost gets empty credentials, a zero failure count, tab 1 selected and the
                // first-time flag set.
                connectionDetails connDetailsObj = new connectionDetails();
                connDetailsObj.USERNAME = "";
                connDetailsObj.PASSWORD = "";
                connDetailsObj.DOMAIN = "";
                connDetailsObj.FAIL_COUNT = 0;
                connDetailsObj.SELECTED_TAB = 1;
                connDetailsObj.FIRST_TIME = true;

                connectionDetailsHash.Add(serverNameWithDomain, connDetailsObj);
                rightPanel.Show();
                navigationPanel.Show();
                serverListPanel.Show();

                ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).FROM_FILE = false;
                ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).AUTO_REFRESH = false;
                sendConnectionThreads(serverNameWithDomain);
            }

            // The header and theme colors both come from the same color code, so they always
            // match.
            headerPanel.BackColor = commonMethods.selectBaseColor(colorCode);
            themePanel.BackColor = commonMethods.selectBaseColor(colorCode);
            // The refresh timer starts last, after the initial connection threads have been
            // launched.
            refreshTimer.Start();
        }

        /// <summary>
        /// Applies double buffering to the main panels, tree and chart panels to reduce flicker
        /// when they are redrawn; a failure is shown as a message rather than stopping startup.
        /// </summary>
        public void setDoubleBuffertoControls()
        {
            try
            {
                SetDoubleBuffered(mainPanel);
                SetDoubleBuffered(rightPanel);
                SetDoubleBuffered(serverNamesTree);
                SetDoubleBuffered(folderSizePanel);
                SetDoubleBuffered(folderChartPanel);
                SetDoubleBuffered(remoteDiskDetailsPanel);
                SetDoubleBuffered(hyperVPanel);
                SetDoubleBuffered(VMWarePanel);
                SetDoubleBuffered(serverListPanel);
            }
            catch (Exception ex)
            {
                CustomMessage((ex.Message.ToString() + "\nException in setDoubleBuffertoControls"));
            }
        }

        /// <summary>
        /// Replaces whatever circles are showing with the labels held in diskDataObj. The child
        /// list is copied with ToList before disposing, because disposing a control removes it from
        /// the collection being walked.
        /// </summary>
        public void populateDriveLabels(diskInfoDataClass diskDataObj)
        {
            foreach (Control c in circlesPanel.Controls.Cast<Control>().ToList())
            {
                c.Dispose();
            }
            circlesPanel.Controls.Clear();

            foreach (circleLabel circleLabelControl in diskDataObj.DISK_CIRCLELABELS)
            {
                circlesPanel.Controls.Add(circleLabelControl);
            }

            circlesPanel.Refresh();
            panel1.Refresh();
        }

        /// <summary>
        /// Rebuilds diskDataObj's circle labels without adding them to the panel;
        /// populateDriveLabels must be called afterward to show them, which is the order used in
        /// traverseFolder.
        /// </summary>
        public void initialiseDriveLabels(diskInfoDataClass diskDataObj)
        {
            foreach (Control c in diskDataObj.DISK_CIRCLELABELS)
            {
                c.Dispose();
            }
            diskDataObj.DISK_CIRCLELABELS.Clear();

            // The panel starts at one scaled height of 40 and grows by 60 for each drive after the
            // first; for three drives it ends at 40 + 60 + 60 = 160 scaled units.
            circlesPanel.Height = getRelativeHeight(40);

            if (diskDataObj.DISK_COUNT != 0)
            {
                int count = 0;
                int baseDifference = 0;
                foreach (string diskName in diskDataObj.DISK_DRIVENAMES)
                {
                    if (count != 0)
                    {
                        circlesPanel.Height += getRelativeHeight(60);
                    }
                    circleLabel diskNameLabel = new circleLabel();
                    diskNameLabel.Text = diskName;
                    // Each label is a square as wide as the panel, and the next label's top is
                    // this label's height plus a scaled gap of 10 below it.
                    diskNameLabel.Size = new Size(circlesPanel.Width, circlesPanel.Width);
                    diskNameLabel.Location = new Point(0, baseDifference);

                    // The first element of the drive's details array is parsed as a 16-bit integer
                    // and kept in Tag; a non-numeric value makes Convert.ToInt16 throw.
                    diskNameLabel.Tag = Convert.ToInt16(((string[])diskDataObj.DISK_DRIVEDETAILS[diskName])[0]);

                    diskNameLabel.Cursor = Cursors.Hand;
                    diskNameLabel.Click += new EventHandler(diskNameLabel_Click);
                    diskDataObj.DISK_CIRCLELABELS.Add(diskNameLabel);

                    count++;
                    baseDifference += (diskNameLabel.Height + getRelativeHeight(10));
                }
            }
        }

        /// <summary>
        /// Acts only when a folder-info thread has run and finished, a server is selected, the
        /// viewer is enabled and folder data is cached for the current path.
        /// </summary>
        private void fileChartViewer_ClickHotSpot(Object sender, WinHotSpotEventArgs e)
        {
            if(localFolderFileInfoThread !=null && !localFolderFileInfoThread.IsAlive && serverNamesTree.SelectedNode!=null)
            {
                // 101 marks "no sector clicked"; legend clicks carry a title instead of a sector,
                // so they keep 101 and pass the item name.
                int pieceNo = 101;
                string dataItemName = "";

                if ((bool)fileChartViewer.Tag && ((diskInfoClass)diskInfoObjHash[serverNamesTree.SelectedNode.Tag.ToString()]).STOREDFOLDERDATA.ContainsKey(((diskInfoClass)diskInfoObjHash[serverNamesTree.SelectedNode.Tag.ToString()]).DISKDATAOBJ.CURRENTPATH))
                {
                    Hashtable hotSpotInfo = e.AttrValues;

                    if (hotSpotInfo.ContainsKey("sector"))
                    {
                        pieceNo = Convert.ToInt16(hotSpotInfo["sector"]);
                    }
                    else
                    {
                        dataItemName = hotSpotInfo["title"].ToString();
                    }

                    // Records the folder chart scroll offset before the chart is redrawn.
                    folderScrollPos = FolderChartScrollPanel.VerticalScroll.Value;

                    // Clicking the already exploded sector redraws with sector 100 and no item
                    // name; any other slice or legend entry is passed on with its number and name.
                    if (pieceNo == explodedFileSector)
                    {
                        populateFolderChartMethod(((diskInfoClass)diskInfoObjHash[serverNamesTree.SelectedNode.Tag.ToString()]).STOREDFOLDERDATA[((diskInfoClass)diskInfoObjHash[serverNamesTree.SelectedNode.Tag.ToString()]).DISKDATAOBJ.CURRENTPATH], "", 100, false);
                    }
                    else
                    {
                        populateFolderChartMethod(((diskInfoClass)diskInfoObjHash[serverNamesTree.SelectedNode.Tag.ToString()]).STOREDFOLDERDATA[((diskInfoClass)diskInfoObjHash[serverNamesTree.SelectedNode.Tag.ToString()]).DISKDATAOBJ.CURRENTPATH], dataItemName, pieceNo, false);
                    }
                }
            }
        }

        /// <summary>
        /// Same guards as the file chart handler; the viewer is disabled while the click is
        /// processed and re-enabled at the end.
        /// </summary>
        private void folderChartViewer_ClickHotSpot(Object sender, WinHotSpotEventArgs e)
        {
            if (localFolderFileInfoThread != null && !localFolderFileInfoThread.IsAlive && serverNamesTree.SelectedNode != null)
            {

                if ((bool)folderChartViewer.Tag && ((diskInfoClass)diskInfoObjHash[serverNamesTree.SelectedNode.Tag.ToString()]).STOREDFOLDERDATA.ContainsKey(((diskInfoClass)diskInfoObjHash[serverNamesTree.SelectedNode.Tag.ToString()]).DISKDATAOBJ.CURRENTPATH))
                {
                    folderScrollPos = 0;
                    folderChartViewer.Enabled = false;
                    string hotSpotTitle = "";
                    string itemName = "";
                    Hashtable hotSpotInfo = e.AttrValues;

                    hotSpotTitle = hotSpotInfo["title"].ToString();
                    if (hotSpotInfo.ContainsKey("sector"))
                    {
                        // The sector numbered FOLDERINFO_FOLDERCOUNT is the slice after all folder
                        // slices and only causes a redraw; any lower sector names a folder to
                        // open.
                        if (Convert.ToInt16(hotSpotInfo["sector"]) != ((diskInfoClass)diskInfoObjHash[serverNamesTree.SelectedNode.Tag.ToString()]).STOREDFOLDERDATA[((diskInfoClass)diskInfoObjHash[serverNamesTree.SelectedNode.Tag.ToString()]).DISKDATAOBJ.CURRENTPATH].FOLDERINFO_FOLDERCOUNT)
                        {
                            string[] hotSpotTitleSplit = hotSpotTitle.Split('(');
                            // Strips the trailing size part from the title: for "Windows (12.3
                            // GB)" the last split piece is "12.3 GB)", found at index 9, so
                            // Substring(0, 7) gives "Windows".
                            itemName = hotSpotTitle.Substring(0, hotSpotTitle.IndexOf(hotSpotTitleSplit[hotSpotTitleSplit.Count() - 1])-2); 
                        }
                        else
                        {
                            populateFolderChartMethod(((diskInfoClass)diskInfoObjHash[serverNamesTree.SelectedNode.Tag.ToString()]).STOREDFOLDERDATA[((diskInfoClass)diskInfoObjHash[serverNamesTree.SelectedNode.Tag.ToString()]).DISKDATAOBJ.CURRENTPATH], "", 100, true);
                        }
                    }
                    else
                    {
                        string[] hotSpotTitleSplit = hotSpotTitle.Split('(');
                        itemName = hotSpotTitle.Substring(0, hotSpotTitle.IndexOf(hotSpotTitleSplit[hotSpotTitleSplit.Count() - 1]) - 2); 
                        // The combined slice cannot be opened, so its name is cleared and the
                        // chart is redrawn instead.
                        if (itemName.Equals("Other Folders & Files"))
                        {
                            itemName = "";
                            populateFolderChartMethod(((diskInfoClass)diskInfoObjHash[serverNamesTree.SelectedNode.Tag.ToString()]).STOREDFOLDERDATA[((diskInfoClass)diskInfoObjHash[serverNamesTree.SelectedNode.Tag.ToString()]).DISKDATAOBJ.CURRENTPATH], "", 100, true);
                        }
                    }
                    if ((string)itemName != "")
                    {

                        // Any folder-info thread still running is stopped before starting a new
                        // traversal; if Interrupt throws ThreadInterruptedException, Abort is
                        // still called.
                        if (localFolderFileInfoThread != null && localFolderFileInfoThread.IsAlive)
                        {
                            try
                            {
                                localFolderFileInfoThread.Interrupt();
                                localFolderFileInfoThread.Abort();
                            }
                            catch (ThreadInterruptedException)
                            {
                                localFolderFileInfoThread.Abort();
                            }
                        }

                        traverseFolder(itemName);
                    }
                    folderChartViewer.Enabled = true;
                }
            }
        }
        /// <summary>
        /// Descends one level into the named folder for the selected server. The current path is
        /// extended first, so for "C:\" and "Windows" it becomes "C:\Windows\", and that new path
        /// is the cache key.
        /// </summary>
        private void traverseFolder(string folder)
        {
            if (serverNamesTree.SelectedNode != null)
            {
                string serverNameWithDomain = serverNamesTree.SelectedNode.Tag.ToString();

                try
                {
                    diskInfoDataClass diskData = ((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ;

                    diskData.CURRENTPATH += folder + "\\";

                    FolderChartDataClass folderDataClass;
                    // On a cache hit the path display, drive circles and chart are rebuilt from
                    // stored data and a clone of that data is written back under the same path.
                    if (((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).STOREDFOLDERDATA.ContainsKey(((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.CURRENTPATH))
                    {
                        folderDataClass = ((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).STOREDFOLDERDATA[((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.CURRENTPATH];

                        customPath(((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.CURRENTPATH, serverNameWithDomain);

                        #region initialiseDriveLabels
                        initialiseDriveLabels(((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ);
                        #endregion

                        populateDriveLabels(((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ);

                        populateFolderChartMethod(folderDataClass, "", 100, false);
                        #region selectLabel
                        selectLabel(((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ);
                        #endregion

                        ((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).STOREDFOLDERDATA[((diskInfoClass)diskInfoObjHash[serverNamesTree.SelectedNode.Tag.ToString()]).DISKDATAOBJ.CURRENTPATH] = (FolderChartDataClass)folderDataClass.Clone();
                    }
                    else
                    {
                        ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).REFRESH = false;
                        localFolderFileInfoThread = new Thread(() => getLocalFolderInfo(serverNameWithDomain));
                        localFolderFileInfoThread.Name = "FolderInfoThread";
                        localFolderFileInfoThread.Start();
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }
    }
}
