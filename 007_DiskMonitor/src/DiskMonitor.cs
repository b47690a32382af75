/*
 * Declares the state of a Windows Forms window: the child controls it lays out, the components
 * container it frees on disposal, and fields for a ChartDirector pie chart and table, two Thread
 * references, mouse coordinates, and the lists, JSON objects and strings of an ad rotator. Dispose
 * is the only method; it frees the container and then hands off to the base Form. Members marked
 * static, such as colorCode, formWidth, formHeight, bytes and the encoded strings, belong to the
 * class, so all instances share one value; every other field is per instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Drawing.Drawing2D;
using System.Management;
using System.Threading;
using System.Windows.Forms;
using Vim25Api;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace Disk_Monitor
{
    public partial class DiskMonitor : Form
    {
        /// <summary>
        /// Holds components that need disposal; it stays null until something creates a container,
        /// which is why Dispose checks it before use.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel headerPanel;
        private System.Windows.Forms.Label errorLabel;
        private System.Windows.Forms.ToolTip toolTipInfo;
        private System.Windows.Forms.Label totalSpaceLabel;
        private System.Windows.Forms.Label usedSpaceLabel;
        private System.Windows.Forms.Label freeSpaceLabel;
        private System.Windows.Forms.Panel footerPanel;
        private System.Windows.Forms.PictureBox bottomRightPictBox;
        /// <summary>
        /// A Forms timer, so its Tick events are raised through the message loop on the UI thread
        /// and their handlers may touch controls directly.
        /// </summary>
        private System.Windows.Forms.Timer refreshTimer;
        private System.Windows.Forms.LinkLabel feedbackLink;
        private System.Windows.Forms.LinkLabel supportLink;
        private System.Windows.Forms.Label colonLabel;
        private System.Windows.Forms.Panel SettingsHeaderPanel;

        /// <summary>
        /// Follows the standard dispose pattern: disposing is true when called through Dispose()
        /// and false from the finalizer, where managed objects such as the container may already be
        /// finalized and must not be touched.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Disposing the container disposes each component that was added to it, in one
                // call.
                components.Dispose();
            }
            // Runs last and whatever the value of disposing, so the Form base still frees its
            // window handle and child controls after the container is gone; skipping it would
            // leave them unreleased.
            base.Dispose(disposing);
        }
        private System.Windows.Forms.Panel mainPanel;
        private System.Windows.Forms.Panel rightPanel;
        private System.Windows.Forms.Panel settingsPanel;
        private System.Windows.Forms.Button settingsSaveButton;
        private System.Windows.Forms.Button settingsCancelButton;
        private System.Windows.Forms.Panel addServerPanel;
        private System.Windows.Forms.Button addServerCancelButton;
        private System.Windows.Forms.Button addServerSubmitButton;
        private System.Windows.Forms.TextBox PortTextBox;
        private System.Windows.Forms.Label PortLabel;
        private System.Windows.Forms.TextBox PasswordTextBox;
        private System.Windows.Forms.Label PasswordLabel;
        private System.Windows.Forms.TextBox UserNameTextBox;
        private System.Windows.Forms.Label UserNameLabel;
        private System.Windows.Forms.TextBox ServerNameTextBox;
        private System.Windows.Forms.Label addServerNameLabel;

        #region Windows Form Designer generated code

        private System.Windows.Forms.Panel hyperVPanel;
        private System.Windows.Forms.Panel VMWarePanel;
        private System.Windows.Forms.Panel folderSizePanel;
        private System.Windows.Forms.Panel remoteDiskDetailsPanel;
        private System.Windows.Forms.Label VMInfoLabel;
        private System.Windows.Forms.Label diskInfoLabel;
        private System.Windows.Forms.TableLayoutPanel hyperVVMDetailsTable;
        private System.Windows.Forms.PictureBox bottomLinePictBox;
        private System.Windows.Forms.PictureBox refreshPictBox;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Panel controlButtonsPanel;
        private System.Windows.Forms.PictureBox closeButtonPictBox;
        private System.Windows.Forms.PictureBox minimizeButtonPictBox;
        private System.Windows.Forms.PictureBox helpButtonPictBox;
        private System.Windows.Forms.Label addServerLabel;
        private System.Windows.Forms.Label settingsLabel;
        private System.Windows.Forms.Label communityLabel;
        private System.Windows.Forms.Label serverNameLabel;
        private System.Windows.Forms.TableLayoutPanel VMWareVMDetailsTable;
        private System.Windows.Forms.Panel currentPathPanel;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.Panel dataStorePanel;
        private System.Windows.Forms.TableLayoutPanel dataStoreTable;
        private System.Windows.Forms.Label dataStoreInfoLabel;
        private System.Windows.Forms.Panel serverListPanel;
        private System.Windows.Forms.TreeView serverNamesTree;
        private System.Windows.Forms.TableLayoutPanel remoteDiskDetailsTable;
        private System.Windows.Forms.Label addServerHeaderLabel;
        private System.Windows.Forms.Label timerUnitLabel;
        private System.Windows.Forms.Label versionLabel;
        private System.Windows.Forms.TextBox domainNameTextBox;
        private System.Windows.Forms.Label domainNameLabel;
        private System.Windows.Forms.Panel themePanel;
        private System.Windows.Forms.Button colorButton9;
        private System.Windows.Forms.Button colorButton8;
        private System.Windows.Forms.Button colorButton7;
        private System.Windows.Forms.Button colorButton6;
        private System.Windows.Forms.Button colorButton5;
        private System.Windows.Forms.Button colorButton4;
        private System.Windows.Forms.Button colorButton3;
        private System.Windows.Forms.Button colorButton2;
        private System.Windows.Forms.Button colorButton1;
        private System.Windows.Forms.PictureBox pic_themeArrow;
        private System.Windows.Forms.PictureBox pic_theme;
        private System.Windows.Forms.Label criticalUnitLabel;
        private System.Windows.Forms.Label warningUnitLabel;
        private System.Windows.Forms.TextBox criticalTextBox;
        private System.Windows.Forms.TextBox warningTextBox;
        private System.Windows.Forms.Label criticalCaptionLabel;
        private System.Windows.Forms.Label warningCaptionLabel;
        private System.Windows.Forms.TextBox refreshIntervalTextBox;

        private System.Windows.Forms.Panel loadErrorPanel;
        private System.Windows.Forms.Label loadErrorLabel;
        private System.Windows.Forms.Label settingsHeaderLabel;
        private System.Windows.Forms.Panel ColorButtonsPanel;
        private System.Windows.Forms.PictureBox reportPictBox;
        /// <summary>
        /// Public, unlike the controls around it, so code in other types can reach this panel
        /// directly.
        /// </summary>
        public System.Windows.Forms.Panel navigationPanel;
        private System.Windows.Forms.Panel serverLoadingPanel;
        private System.Windows.Forms.PictureBox serverLoadingPictBox;
        private System.Windows.Forms.Label autoRefreshLabel;
        private System.Windows.Forms.Label folderInfoLabel;
        private System.Windows.Forms.Panel underLinePanel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel circlesPanel;
        private System.Windows.Forms.Panel FolderChartScrollPanel;
        private System.Windows.Forms.Panel folderChartPanel;
        private System.Windows.Forms.Label fileHeaderLabel;
        private System.Windows.Forms.Label folderHeaderLabel;
        private System.Windows.Forms.PictureBox LoadingPictBox;
        private System.Windows.Forms.Label locationCaptionLabel;
        private System.Windows.Forms.Label titleSubLabel;
        private System.Windows.Forms.PictureBox pictureBox_OPM;
        /// <summary>
        /// Public as well; being a Forms timer, its Tick handlers run on the UI thread and need no
        /// Invoke to change controls.
        /// </summary>
        public System.Windows.Forms.Timer OpManagerAdTimer;
        #endregion

        /// <summary>
        /// Starts at 0 on each new instance, before any code changes it.
        /// </summary>
        private int folderScrollPos=0;

        #region DiskMonitor GUI functions

        /// <summary>
        /// A Thread separate from the UI thread; code running on it must marshal through Invoke or
        /// BeginInvoke before touching any of the controls declared above.
        /// </summary>
        private Thread localFolderFileInfoThread;
        private string criteria;
        /// <summary>
        /// Start as false and 0 on each instance; as instance fields, each open form keeps its own
        /// copy.
        /// </summary>
        private bool drag = false;
        private int mousex = 0;
        private int mousey = 0;

        /// <summary>
        /// Static, so every DiskMonitor instance shares one width and height; a second form would
        /// overwrite the values of the first.
        /// </summary>
        /// <summary>
        /// The colour theme (1 to 9, see commonMethods.selectBaseColor); 5 is the designer's
        /// colour. Static, so the dialogs of diskInfoClass and pingEmail use it too.
        /// </summary>
        public static int colorCode = 5;
        /// <summary>
        /// DES key and IV of Encrypt and Decrypt, which protect the passwords saved in sd.sdf and
        /// mail.sdf.
        /// </summary>
        private static byte[] bytes = Encoding.ASCII.GetBytes("DskMon07");

        /// <summary>
        /// Static, so one pair of values is shared by the class rather than kept per form; until
        /// assigned both are 0.
        /// </summary>
        public static int formWidth;
        public static int formHeight;

        // Global variables
        public int currentPathLabelWidth;
        public int currentPathLabelHeight;
        /// <summary>
        /// double variable to hold file size
        /// </summary>
        private double size;

        /// <summary>
        /// Counters that start at 0 for each new form instance.
        /// </summary>
        int noOfHyperVServers = 0;
        int noOfVMWareServers = 0;
        #region horizontal Bar variables
        private DiskMonitor.threadFail af;
        #endregion
        #region Folder Pie chart
        //pie chart
        ChartDirector.PieChart fileSizeChart;
        /// <summary>
        /// Static and null until assigned, so code reading them earlier gets null rather than text.
        /// </summary>
        private static string CName;
        private static string PId;
        /// <summary>
        /// The banner service's account name and link key, DES-encrypted with bytes; they are
        /// decrypted into CName and PId when the form loads. The shipped values are not in the
        /// source: both hold the encryption of an empty text, so no account is named.
        /// </summary>
        private static string Id2 = "A8H88I2UJx0=";
        private static string Id3 = "A8H88I2UJx0=";
        ChartDirector.CDMLTable fileTable;
        #endregion
        #endregion

        #region OpManager Ad Rotator
        
        /// <summary>
        /// Public, so other types can start, join or inspect it; work it runs must marshal to the
        /// UI thread before changing controls.
        /// </summary>
        public Thread OpMAdRotatorthread;
        private string currentDate;
        private static string creatorAPIURL;       
        /// <summary>
        /// Created together with the form, so these three lists are never null and callers can add
        /// to them at once, unlike the other ad fields, which start as null or 0.
        /// </summary>
        private List<String> OpmAdUrlList = new List<String>();
        private List<int> AdintervalList = new List<int>();
        private List<String> urlList = new List<String>();       
        /// <summary>
        /// Null until assigned, as are joResponse, Adarray and Region_Array; code that reads them
        /// must run after they are filled.
        /// </summary>
        private byte[] response;       
        private JObject joResponse;       
        private int Ad_Index;
        private string os_Country;
        private string region;
        private string Os_TimeZone;
        private string creatorImage;
        private int AdInterval;
        private string showurl;
        private string hyperlink;
        private string region_buf;
        private string imageurl;
        private JArray Adarray;
        private string[] Region_Array;
        private int Product_TotalAds;       
        private string Exclude_RG_List;
        private string Include_RG_List;
        private bool Country_present;

        /// <summary>
        /// An int field, so it is 0 until code assigns a value.
        /// </summary>
        int threadInterval;
        #endregion
    }
}
