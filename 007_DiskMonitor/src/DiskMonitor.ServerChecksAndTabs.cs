/*
 * Handles tab navigation for the server selected in the tree and the results of the per-server
 * background checks. checkHyperV and checkVMWare fetch data with the stored credentials. On
 * success they post hyperVGUI or VMWareGUI to the UI thread, which sets the tree icon and fills
 * the panels. On failure they drop the cached object and move the view off the dead tab. All state
 * lives in hashtables keyed by the full server key (optionally "domain\server"). SELECTED_TAB is
 * read as 1 drives, 2 Hyper-V, 3 VMware, 4 datastore, 5 folders. FailEvent and the GUI methods end
 * in threadfinishstatus, which shows the next still-running job in the status bar.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Threading;
using System.Security.Cryptography;
using Vim25Api;
using System.Web.Services.Protocols;
using Newtonsoft.Json.Linq;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using System.Linq;
using System.Drawing.Printing;
using Disk_Monitor.Properties;

namespace Disk_Monitor
{
	public partial class DiskMonitor : Form{
		
		/// <summary>
		/// Click on one segment of the folder breadcrumb. It acts only when currentPathPanel.Tag is
		/// true, a node is selected, the folder scan thread exists and has finished, and cached
		/// folder data exists for the current path.
		/// </summary>
		private void folderLabel_Click(Object sender, EventArgs e)
		{
			if(localFolderFileInfoThread != null && (Boolean)currentPathPanel.Tag == true && serverNamesTree.SelectedNode != null &&
			   !localFolderFileInfoThread.IsAlive && ((diskInfoClass)diskInfoObjHash[serverNamesTree.SelectedNode.Tag.ToString()]).STOREDFOLDERDATA.ContainsKey( ((diskInfoClass)diskInfoObjHash[serverNamesTree.SelectedNode.Tag.ToString()]).DISKDATAOBJ.CURRENTPATH))
			{
				try
				{
					string serverNameWithDomain = serverNamesTree.SelectedNode.Tag.ToString();
					// The clicked label's Tag holds its position in FOLDERINFO_PATHLABELS.
					int index = (int)((Control)sender).Tag;
					diskInfoClass diskInfoObj = (diskInfoClass)diskInfoObjHash[serverNameWithDomain];
					
					// Drops every label after the clicked one by removing the element at index+1
					// repeatedly. Example: Count 5 and index 1 give i = 3, 2, 1, so three removals
					// leave labels 0 and 1. Clicking the last label removes nothing.
					for(int i = diskInfoObj.DISKDATAOBJ.FOLDERINFO_PATHLABELS.Count-index-1; i>0; i--)
						diskInfoObj.DISKDATAOBJ.FOLDERINFO_PATHLABELS.Remove( diskInfoObj.DISKDATAOBJ.FOLDERINFO_PATHLABELS[index+1]);
				
					// Rebuilds CURRENTPATH from the remaining labels, each followed by a
					// backslash. Labels "A" and "B" give "A\B\", the key form used by
					// STOREDFOLDERDATA.
					diskInfoObj.DISKDATAOBJ.CURRENTPATH = "";
					
					foreach(LinkLabel label in diskInfoObj.DISKDATAOBJ.FOLDERINFO_PATHLABELS)
						diskInfoObj.DISKDATAOBJ.CURRENTPATH += label.Text+"\\";
	
					// An empty path or no selected drive leaves the view as it is.
					if( !diskInfoObj.DISKDATAOBJ.CURRENTPATH.Equals(String.Empty) && !diskInfoObj.DISKDATAOBJ.SELECTEDDRIVE.Equals(String.Empty))
					{
						// Cache hit: redraws from STOREDFOLDERDATA without rescanning. It sets the
						// path, rebuilds and fills the drive labels, draws the chart, then
						// highlights the selected drive label.
						if(diskInfoObj.STOREDFOLDERDATA.ContainsKey(diskInfoObj.DISKDATAOBJ.CURRENTPATH))
						{
							FolderChartDataClass chartObj = diskInfoObj.STOREDFOLDERDATA[diskInfoObj.DISKDATAOBJ.CURRENTPATH];
								
							customPath( diskInfoObj.DISKDATAOBJ.CURRENTPATH, serverNameWithDomain);	
							initialiseDriveLabels(diskInfoObj.DISKDATAOBJ);
							populateDriveLabels(diskInfoObj.DISKDATAOBJ);
							populateFolderChartMethod( chartObj, "", 100, false);
							selectLabel(diskInfoObj.DISKDATAOBJ);
		
						}
						else
						{
							// Cache miss: only one scan may use the shared
							// localFolderFileInfoThread field, so any running scan is interrupted
							// and aborted before a new one is started.
							if( localFolderFileInfoThread != null)
							{
								if (localFolderFileInfoThread.IsAlive)	
								{
									Thread stopThread = localFolderFileInfoThread;
									
									try 
									{
			                            stopThread.Interrupt();
			                            stopThread.Abort(); 
			                        }
			                        catch (ThreadInterruptedException) { 
			                            stopThread.Abort(); 
			                        }
								}
							}
							((connectionDetails)connectionDetailsHash[serverNameWithDomain]).REFRESH = false;
							 
							// The new scan runs getLocalFolderInfo for this server. REFRESH is
							// cleared first.
							localFolderFileInfoThread = new Thread( () => getLocalFolderInfo( serverNameWithDomain));
							localFolderFileInfoThread.Name = "FolderInfoThread";
							localFolderFileInfoThread.Start();
						}
					}
				}
				catch(Exception)
				{
				}
			}
		}
		
		/// <summary>
		/// Hyper-V check for one server, written to run off the UI thread. UI work goes through
		/// Invoke, and hyperVChecked posts only when InvokeRequired.
		/// </summary>
		private void checkHyperV(string serverNameWithDomain)
		{
			string domain = string.Empty;
			string server = string.Empty;
			if(serverNameWithDomain.Contains("\\"))
			{
				domain = serverNameWithDomain.Split('\\')[0];
				server = serverNameWithDomain.Split('\\')[1];
			}
			
			// retrieveHyperVData gets the user name, domain and password stored for this server. A
			// true result clears NO_DATA and queues the UI update.
			if(retrieveHyperVData(serverNameWithDomain,((connectionDetails)connectionDetailsHash[serverNameWithDomain]).USERNAME,((connectionDetails)connectionDetailsHash[serverNameWithDomain]).DOMAIN, ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).PASSWORD))
			{
				((connectionDetails)connectionDetailsHash[serverNameWithDomain]).NO_DATA = false;
				hyperVChecked(serverNameWithDomain);
			}
			else
			{	
				// After a failed fetch the cached Hyper-V object is removed. afterSelectionMethod
				// and the tab clicks then stop offering Hyper-V for this server.
				if(hyperVObjHash.ContainsKey(serverNameWithDomain))
				{
					hyperVObjHash[serverNameWithDomain] = null;
					hyperVObjHash.Remove(serverNameWithDomain);
				}
	
			
				// Runs on the UI thread and touches the view only if this server is the selected
				// node. With no VMware data either, the VM label is hidden and the folder label
				// moves into its place. The underline follows only when the folder tab is active.
				this.Invoke((MethodInvoker)delegate {
				if(serverNamesTree.Nodes.Count != 0 && serverNamesTree.SelectedNode.Tag.ToString().Equals(serverNameWithDomain))
				{
					if(!vmWareObjHash.ContainsKey(serverNameWithDomain))
					{
						VMInfoLabel.Visible = false;
						folderInfoLabel.Location = new Point( getRelativeWidth(110), getRelativeHeight(40));
						if( ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).SELECTED_TAB == 5)
						{
							underLinePanel.Location = new Point( folderInfoLabel.Bounds.Left+4, getRelativeHeight(55));
							underLinePanel.Size = new Size( folderInfoLabel.Width-8, getRelativeHeight(3));
						}
					}
					// A Hyper-V tab that is still showing falls back to the drive tab when disk
					// data exists. Either way hyperVPanel is sent behind.
					if( ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).SELECTED_TAB == 2)
					{
						if(diskInfoObjHash.ContainsKey(serverNameWithDomain))
						{
							((connectionDetails)connectionDetailsHash[serverNameWithDomain]).SELECTED_TAB = 1;
							disableDriveLabel();
							remoteDiskDetailsPanel.BringToFront();
						}
						hyperVPanel.SendToBack();
					}
				}
				});
				// Passes the server key and the "hyperv" source to af, then clears the status for
				// that source.
				af.Invoke(serverNameWithDomain, "hyperv");
				statusClearMethod(serverNameWithDomain, "hyperv");
	
			}
			GC.Collect();
		}

		/// <summary>
		/// Tree nodes show the bare server name in Text and keep the full key in Tag. The domain
		/// prefix is therefore cut before comparing: "CORP\srv1" becomes "srv1". Returns true when
		/// any root node's text matches exactly.
		/// </summary>
		private bool checkNodeGUI( string serverNameWithDomain )
		{
			string serverName = serverNameWithDomain;
			if(serverNameWithDomain.Contains("\\"))
			{
				serverName = serverNameWithDomain.Split('\\')[1];			
			}
			
			bool flag = false;
			foreach( TreeNode rootNode in serverNamesTree.Nodes)
			{
				// Check for the serverName in the tree
				if(rootNode.Text.Equals(serverName))
					flag=true;
			}
			
			return flag;
		}

		/// <summary>
		/// Posts hyperVGUI to the UI thread without waiting, with the server key as the sender. A
		/// call made on the UI thread does nothing.
		/// </summary>
		private void hyperVChecked(string serverName)
		{
			if(this.InvokeRequired)
			{
				BeginInvoke( new EventHandler( hyperVGUI), new object[] { serverName, EventArgs.Empty } );
			}
		}
		
		/// <summary>
		/// Marks the server with tree image 2 and repaints. The panels are refilled only when this
		/// server is the selected node.
		/// </summary>
		private void hyperVGUI(object o, EventArgs evnt)
		{
			((connectionDetails)connectionDetailsHash[o.ToString()]).SERVER_IMAGE_INDEX = 2;
			serverNamesTree.Refresh();
			if(serverNamesTree.SelectedNode != null)
				serverNameLabel.Image = selectServerImage( serverNamesTree.SelectedNode.Tag.ToString());

			if( ((connectionDetails)connectionDetailsHash[o.ToString()]).FIRST_TIME)
			{
				// On a first load, the table is filled only if a tree node already exists for the
				// server. No node is created here, unlike VMWareGUI.
				if(	checkNodeGUI( o.ToString()) == true)	// Node exists for the server
				{
				
					string selectedServerName = serverNamesTree.SelectedNode.Tag.ToString();
					if( selectedServerName.Equals(o.ToString()))
					{	
						
						navigationPanel.BringToFront();
						clearHyperV();
						populateHyperVTableMethod( ((HyperVClass)hyperVObjHash[selectedServerName]).HVDATAOBJ.HYPERV_HASHTABLE, selectedServerName);
						
						// With more than two VMs the table is 527 wide and column 1 is 211.
						// Otherwise they are 544 and 218. afterSelectionMethod uses the same rule.
						if( ((HyperVClass)hyperVObjHash[selectedServerName]).HVDATAOBJ.NO_OF_VM > 2)
						{
							hyperVVMDetailsTable.Size = new Size( getRelativeWidth(527), getRelativeHeight(30));
							hyperVVMDetailsTable.ColumnStyles[1].Width = (float)( getRelativeWidth(211));
						}
						else
						{
							hyperVVMDetailsTable.Size = new Size( getRelativeWidth(544), getRelativeHeight(30));
							hyperVVMDetailsTable.ColumnStyles[1].Width = (float)( getRelativeWidth(218));
						}
						
						setHyperVLabels( ((HyperVClass)hyperVObjHash[ selectedServerName]).HVDATAOBJ, selectedServerName);
						
						// The Hyper-V panel is brought forward only when it is the remembered tab.
						// Otherwise the VM label stays clickable.
						if(((connectionDetails)connectionDetailsHash[selectedServerName]).SELECTED_TAB == 2)
						{
							disableVMLabel();
							hyperVPanel.BringToFront();
						}
						else
							enableVMLabel();
					}
				}
			}
			else
			{
				string selectedServer = serverNamesTree.SelectedNode.Tag.ToString();
				
				if( selectedServer.Equals(o.ToString()))
				{	
					
					navigationPanel.BringToFront();
					clearHyperV();
					populateHyperVTableMethod( ((HyperVClass)hyperVObjHash[selectedServer]).HVDATAOBJ.HYPERV_HASHTABLE, selectedServer);
					if( ((HyperVClass)hyperVObjHash[selectedServer]).HVDATAOBJ.NO_OF_VM > 2)
					{
						hyperVVMDetailsTable.Size = new Size( getRelativeWidth(527), getRelativeHeight(30));
						hyperVVMDetailsTable.ColumnStyles[1].Width = (float)( getRelativeWidth(211));
					}
					else
					{
						hyperVVMDetailsTable.Size = new Size( getRelativeWidth(544), getRelativeHeight(30));
						hyperVVMDetailsTable.ColumnStyles[1].Width = (float)( getRelativeWidth(218));
					}
					setHyperVLabels( ((HyperVClass)hyperVObjHash[ selectedServer]).HVDATAOBJ, selectedServer);
					// On later refreshes hyperVPanel is added to rightPanel again before it can be
					// brought to the front.
					rightPanel.Controls.Add( hyperVPanel);
					if(((connectionDetails)connectionDetailsHash[selectedServer]).SELECTED_TAB == 2)
					{
						disableVMLabel();
						hyperVPanel.BringToFront();
					}
					else
						enableVMLabel();
					
				}	
			}
			// Reports this Hyper-V job as finished so the status bar can move on to another
			// running job.
			threadfinishstatus( o.ToString(), "hyperv");

		}
		
		/// <summary>
		/// VMware counterpart of checkHyperV. PORTNO is converted with Convert.ToInt32 before the
		/// fetch.
		/// </summary>
		private void checkVMWare(string serverNameWithDomain)
		{
			string domain = string.Empty;
			string server = string.Empty;
			if(serverNameWithDomain.Contains("\\"))
			{
				domain = serverNameWithDomain.Split('\\')[0];
				server = serverNameWithDomain.Split('\\')[1];
			}
			
			if(retrieveVMWareData(serverNameWithDomain,((connectionDetails)connectionDetailsHash[serverNameWithDomain]).USERNAME, Convert.ToInt32(((connectionDetails)connectionDetailsHash[serverNameWithDomain]).PORTNO), ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).PASSWORD))
			{
				// On success the datastore threshold region is computed before NO_DATA is cleared
				// and the UI update is queued.
				setThresholdRegionForDataStore( serverNameWithDomain);
				((connectionDetails)connectionDetailsHash[serverNameWithDomain]).NO_DATA = false;
				VMWareChecked(serverNameWithDomain);
			}
			else
			{	
				if(vmWareObjHash.ContainsKey(serverNameWithDomain))
				{
					vmWareObjHash[serverNameWithDomain] = null;
					vmWareObjHash.Remove(serverNameWithDomain);
				}
				
				// UI thread, selected server only. The datastore label is always hidden. The VM
				// label is hidden only when Hyper-V data is also missing. An active VMware (3) or
				// datastore (4) tab falls back to drives when disk data exists.
				this.Invoke((MethodInvoker)delegate {
				if(serverNamesTree.Nodes.Count != 0 && serverNamesTree.SelectedNode.Tag.ToString().Equals(serverNameWithDomain))
				{
					if(!hyperVObjHash.ContainsKey(serverNameWithDomain))
					{
						VMInfoLabel.Visible = false;
						folderInfoLabel.Location = new Point( getRelativeWidth(110), getRelativeHeight(40));
						if( ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).SELECTED_TAB == 5)
						{
							underLinePanel.Location = new Point( folderInfoLabel.Bounds.Left+4, getRelativeHeight(55));
							underLinePanel.Size = new Size( folderInfoLabel.Width-8, getRelativeHeight(3));
						}
					}
					dataStoreInfoLabel.Visible = false;
					if( ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).SELECTED_TAB == 3)
					{
						if(diskInfoObjHash.ContainsKey(serverNameWithDomain))
						{
							((connectionDetails)connectionDetailsHash[serverNameWithDomain]).SELECTED_TAB = 1;
							disableDriveLabel();
							remoteDiskDetailsPanel.BringToFront();
						}
						VMWarePanel.SendToBack();
					}
					if( ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).SELECTED_TAB == 4)
					{
						if(diskInfoObjHash.ContainsKey(serverNameWithDomain))
						{
							((connectionDetails)connectionDetailsHash[serverNameWithDomain]).SELECTED_TAB = 1;
							disableDriveLabel();
							remoteDiskDetailsPanel.BringToFront();
						}
						dataStorePanel.SendToBack();
					}
				}
				});
				// Passes the server key and the "vmware" source to af, then clears the status for
				// that source.
				af.Invoke(serverNameWithDomain, "vmware");
				statusClearMethod(serverNameWithDomain, "vmware");


			}
			GC.Collect();
		}
		
		

		/// <summary>
		/// Counts failures per server and does nothing visible before the third. From then on the
		/// message is the bare server name plus VM_ERROR_MSG when it contains "incorrect user", and
		/// ERROR_MSG otherwise. The count is not reset here.
		/// </summary>
		private void FailEvent(string serverNameWithDomain, string sender)
		{
			
			string serverName = serverNameWithDomain;
			if(serverNameWithDomain.Contains("\\"))
			{
				serverName = serverNameWithDomain.Split('\\')[1];			
			}
			
			((connectionDetails)connectionDetailsHash[serverNameWithDomain]).FAIL_COUNT = ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).FAIL_COUNT+1;
			
			if( ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).FAIL_COUNT >= 3)
			{
				string errorMsg;
				
				if(((connectionDetails)connectionDetailsHash[serverNameWithDomain]).VM_ERROR_MSG.Contains("incorrect user"))
				{
					errorMsg = serverName +": "+ ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).VM_ERROR_MSG;
				}
				else
				{
					errorMsg = serverName +": "+ ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).ERROR_MSG;
				}
				
				// First load: if NO_DATA is false the server is removed entirely. That means its
				// connection entry, its three thread entries, any waiting threads and its cached
				// data. A message box is shown only for servers not loaded from file.
				if( ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).FIRST_TIME)
				{
					updateStatusMethod( errorMsg);
					if( ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).NO_DATA == false)
					{
						if( ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).FROM_FILE == false)
							CustomMessage(errorMsg);
						
						connectionDetailsHash[serverNameWithDomain] = null;
						connectionDetailsHash.Remove(serverNameWithDomain);
						diskInfoThreadHash[serverNameWithDomain] = null;
						diskInfoThreadHash.Remove(serverNameWithDomain);
						hyperVThreadHash[serverNameWithDomain] = null;
						hyperVThreadHash.Remove(serverNameWithDomain);
						vmWareThreadHash[serverNameWithDomain] = null;
						vmWareThreadHash.Remove(serverNameWithDomain);					
				
						// Stop all threads in Wait state.
						stopAllThreads(serverNameWithDomain);
						clearServerHash(serverNameWithDomain);
										
						// If that was the last server, the form returns to the add-server screen
						// with Cancel disabled, since there is nothing to go back to.
						if(connectionDetailsHash.Count == 0)
						{
							addServerCancelButton.Enabled = false;
							refreshPictBox.Visible = false;
							reportPictBox.Visible = false;
							clearServerDetails();
							rightPanel.Hide();
							serverListPanel.Hide();
							
							ServerNameTextBox.Show();
							addServerPanel.Visible = true;
							ServerNameTextBox.Focus();							
						}
	
					}

				}
				else
				{
					((connectionDetails)connectionDetailsHash[serverNameWithDomain]).THRESHOLD_REGION = 1;
					((connectionDetails)connectionDetailsHash[serverNameWithDomain]).SERVER_IMAGE_INDEX = 1;
					((connectionDetails)connectionDetailsHash[serverNameWithDomain]).NO_DATA = true;
					loadErrorLabel.Text = errorMsg;
					loadErrorPanel.BringToFront();
					updateStatusMethod( errorMsg);
					serverNamesTree.Refresh();
					if(serverNamesTree.SelectedNode != null)
						serverNameLabel.Image = selectServerImage( serverNamesTree.SelectedNode.Tag.ToString());
				}
			}
			// Runs on every call, including failures below the threshold.
			threadfinishstatus( serverNameWithDomain, sender);
		}
		
		/// <summary>
		/// Posts VMWareGUI to the UI thread without waiting. A call made on the UI thread does
		/// nothing.
		/// </summary>
		private void VMWareChecked(string serverName)
		{
			if(this.InvokeRequired)
			{
				BeginInvoke( new EventHandler( VMWareGUI), new object[] { serverName, EventArgs.Empty } );
			}	
		}
		
		/// <summary>
		/// Marks the server with tree image 3. On a first load without disk data, the VMware tab
		/// (3) becomes the default.
		/// </summary>
		private void VMWareGUI(object o, EventArgs evnt)
		{
			((connectionDetails)connectionDetailsHash[o.ToString()]).SERVER_IMAGE_INDEX = 3;
			serverNamesTree.Refresh();
			if(serverNamesTree.SelectedNode != null)
				serverNameLabel.Image = selectServerImage( serverNamesTree.SelectedNode.Tag.ToString());

			if( ((connectionDetails)connectionDetailsHash[o.ToString()]).FIRST_TIME)
			{
				if(!diskInfoObjHash.ContainsKey(o.ToString()))
	 			{
	 				((connectionDetails)connectionDetailsHash[o.ToString()]).SELECTED_TAB = 3;
			
	 			}
				// A VMware-only server may have no tree node yet. One is added with the bare name
				// as Text and the full key as Tag, and the server list is written to file.
				if( checkNodeGUI( o.ToString()) == false)	// No node exists for the server yet
				{
					string serverName = o.ToString();
					string trimmedServerName = serverName;
					if(serverName.Contains("\\"))
					{
						trimmedServerName = serverName.Split('\\')[1];
					}
					serverNamesTree.Nodes.Add(trimmedServerName);
					// Tags each root node whose text matches. It is selected unless the server
					// came from file and some node is already selected, so loading a file does not
					// keep moving the selection.
					foreach( TreeNode rootNode in serverNamesTree.Nodes)
					{
						// Check for the serverName in the tree
						if(rootNode.Text.Equals( trimmedServerName))
						{
							rootNode.Tag = serverName;
							if(serverNamesTree.SelectedNode == null || !((connectionDetails)connectionDetailsHash[o.ToString()]).FROM_FILE)
								serverNamesTree.SelectedNode = rootNode;
						}
					}
					
					// Writing Server Names, Username. Password to File.
 					writeToFile();
				}
				else
				{
					// An existing node is refilled only if it is the selected one. The VMware and
					// datastore panels are raised when their tab is remembered.
					string selectedServerName = serverNamesTree.SelectedNode.Tag.ToString();
					if( selectedServerName.Equals(o.ToString()))
					{	
						navigationPanel.BringToFront();
						clearVMWare();
						populateVMWareDetails( ((VMWareClass)vmWareObjHash[selectedServerName]).VMDATAOBJ, selectedServerName);

						if(((connectionDetails)connectionDetailsHash[selectedServerName]).SELECTED_TAB == 3)
						{
							disableVMLabel();
							VMWarePanel.BringToFront();
						}
						else
							enableVMLabel();
						
						if(((connectionDetails)connectionDetailsHash[selectedServerName]).SELECTED_TAB == 4)
						{
							disableDataStoreLabel();
							dataStorePanel.BringToFront();
						}
						else
							enableDataStoreLabel();
					}
				}
			}
			else
			{
				
				string selectedServer = serverNamesTree.SelectedNode.Tag.ToString();
				if( selectedServer.Equals(o.ToString()))
				{	
					navigationPanel.BringToFront();
					clearVMWare();
					populateVMWareDetails( ((VMWareClass)vmWareObjHash[selectedServer]).VMDATAOBJ, selectedServer);
					// On later refreshes both the VMware and datastore panels are added to
					// rightPanel again before being raised.
					rightPanel.Controls.Add( VMWarePanel);
					rightPanel.Controls.Add( dataStorePanel);
					
					if(((connectionDetails)connectionDetailsHash[selectedServer]).SELECTED_TAB == 3)
					{
						disableVMLabel();
						VMWarePanel.BringToFront();
					}
					else
						enableVMLabel();
					
					if(((connectionDetails)connectionDetailsHash[selectedServer]).SELECTED_TAB == 4)
					{	
						disableDataStoreLabel();
						dataStorePanel.BringToFront();
					}
					else
						enableDataStoreLabel();
				}
			}
			threadfinishstatus( o.ToString(), "vmware");
		}
		
		/// <summary>
		/// Clears the status, then walks the servers and shows the first job still running,
		/// checking VMware, Hyper-V, disk and folder for each. The job named by currentThread is
		/// skipped for currentServer, since the thread that just reported may still be alive. The
		/// first match ends the whole scan. If none is found the status stays empty.
		/// </summary>
		private void threadfinishstatus(string currentServer, string currentThread)
		{
			updateStatusMethod("");
			foreach(string key in connectionDetailsHash.Keys)
			{
				string serverName = key;
				if(key.Contains("\\"))
				{
					serverName = key.Split('\\')[1];			
				}
				
				if(!(currentThread.Equals("vmware") && key.Equals( currentServer) ))
				{
					if(vmWareThreadHash.ContainsKey(key) && ((Thread)vmWareThreadHash[key]).IsAlive)
					{
						updateStatusMethod("Retrieving VM Ware Details for "+serverName+"...");
						break;	
					}
				}
				
				if(!(currentThread.Equals("hyperv") && key.Equals( currentServer) ))
				{
					if(hyperVThreadHash.ContainsKey(key) && ((Thread)hyperVThreadHash[key]).IsAlive)
					{
						updateStatusMethod("Retrieving hyper V Details for "+serverName+"...");
						break;	
					}
				}
					
				if(!(currentThread.Equals("disk") && key.Equals( currentServer) ))
				{
					if( diskInfoThreadHash.ContainsKey(key) && ((Thread)diskInfoThreadHash[key]).IsAlive)
					{
						updateStatusMethod("Retrieving disk info for "+serverName+"...");
						break;	
					}
				}
					
				// The folder check is skipped for every server when a folder job is reporting. It
				// applies only to the localhost entry, which owns the single folder thread.
				if(!currentThread.Equals("folder"))	 
				{
					if(diskInfoObjHash.ContainsKey(key) && ((diskInfoClass)diskInfoObjHash[key]).DISKDATAOBJ.LOCALHOST 
						&& localFolderFileInfoThread != null && localFolderFileInfoThread.IsAlive)
					{
						updateStatusMethod("Retrieving Folder and File details for localhost...");
						break;	
					}
				}
			}
		}
		
		/// <summary>
		/// Leaves the add-server screen and shows the server list and detail panels again, undoing
		/// addServerLabel_Click.
		/// </summary>
		private void addServerCancelButton_Click(object sender, EventArgs e)
		{
			refreshPictBox.Visible = true;
			reportPictBox.Visible = true;
			addServerNameLabel.Focus();
			
			addServerPanel.Visible = false;
			serverNamesTree.Focus();
			
			rightPanel.Show();
			serverListPanel.Show();
		}
		
		/// <summary>
		/// Opens the add-server screen. Cancel is enabled only when at least one server exists,
		/// since Cancel returns to the server view.
		/// </summary>
		private void addServerLabel_Click(object sender, EventArgs e)
		{
			if(connectionDetailsHash.Count != 0)
				addServerCancelButton.Enabled = true;
			refreshPictBox.Visible = false;
			reportPictBox.Visible = false;
			
			clearServerDetails();
			autoRefreshLabel.Focus();
			settingsPanel.Visible = false;
			
			rightPanel.Hide();
			serverListPanel.Hide();
			
			ServerNameTextBox.Show();
			addServerPanel.Visible = true;
			ServerNameTextBox.Focus();
		}

		
		/// <summary>
		/// Rebuilds the right panel for the selected node from cached data. Every tab label is
		/// hidden first and each available data source turns its own back on. Returns true if disk,
		/// Hyper-V or VMware data exists.
		/// </summary>
		private bool afterSelectionMethod()
		{
			string serverNameWithDomain = serverNamesTree.SelectedNode.Tag.ToString();
			string serverName = serverNamesTree.SelectedNode.Text;
			
			bool flag = false;
			
			folderInfoLabel.Visible = false;
			diskInfoLabel.Visible = false;
			VMInfoLabel.Visible = false;
			dataStoreInfoLabel.Visible = false;
			loadErrorPanel.BringToFront();
			
			if( diskInfoObjHash.ContainsKey(serverNameWithDomain))
			{
				// The disk table is 527 wide, or 544 when there are fewer than two disks.
				remoteDiskDetailsTable.Size = new Size(527,350);
				remoteDiskDetailsTable.ColumnStyles[0].Width = 527;
				if( ((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.DISK_COUNT < 2)
				{
					remoteDiskDetailsTable.Size = new Size(544,350);
					remoteDiskDetailsTable.ColumnStyles[0].Width = 544;				
				}
				
				populateDriveDetails( ((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ,serverNameWithDomain);
				flag = true;
				enableDriveLabel();
				// The folder view is restored only for localhost when the folder scan thread
				// exists and has finished. The STOREDFOLDERDATA lookup expects an entry for
				// CURRENTPATH.
				if( ((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.LOCALHOST && localFolderFileInfoThread != null 
					&& !localFolderFileInfoThread.IsAlive)
				{
					folderScrollPos = 0;
					customPath( ((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.CURRENTPATH, serverNameWithDomain);	
					initialiseDriveLabels(((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ);
					populateDriveLabels(((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ);
					populateFolderChartMethod( ((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).STOREDFOLDERDATA[((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.CURRENTPATH], "", 100, false);
					selectLabel(((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ);
					enableFolderLabel();
				}
			}
			if( hyperVObjHash.ContainsKey(serverNameWithDomain))
			{
				clearHyperV();
				populateHyperVTableMethod( ((HyperVClass)hyperVObjHash[serverNameWithDomain]).HVDATAOBJ.HYPERV_HASHTABLE, serverNameWithDomain);
				if( ((HyperVClass)hyperVObjHash[serverNameWithDomain]).HVDATAOBJ.NO_OF_VM > 2)
				{
					hyperVVMDetailsTable.Size = new Size( getRelativeWidth(527), getRelativeHeight(30));
					hyperVVMDetailsTable.ColumnStyles[1].Width = (float)( getRelativeWidth(211));
				}
				else
				{
					hyperVVMDetailsTable.Size = new Size( getRelativeWidth(544), getRelativeHeight(30));
					hyperVVMDetailsTable.ColumnStyles[1].Width = (float)( getRelativeWidth(218));
				}
				setHyperVLabels( ((HyperVClass)hyperVObjHash[serverNameWithDomain]).HVDATAOBJ, serverNameWithDomain);
				enableVMLabel();
				flag = true;
			}
			if( vmWareObjHash.ContainsKey(serverNameWithDomain))
			{
				clearVMWare();
				populateVMWareDetails( ((VMWareClass)vmWareObjHash[serverNameWithDomain]).VMDATAOBJ, serverNameWithDomain);
				enableVMLabel();
				enableDataStoreLabel();
				flag = true;
			}
			// When data exists, the remembered SELECTED_TAB decides which panel comes forward. A
			// value outside 1 to 5 leaves only navigationPanel in front.
			if( flag)
			{
				loadErrorLabel.Text = string.Empty;
				rightPanel.Controls.Add(navigationPanel);
				navigationPanel.BringToFront();
				
				switch( ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).SELECTED_TAB)
				{
					case 1 : 	
						remoteDiskDetailsPanel.BringToFront();
						disableDriveLabel();
						break;
					case 2 :	
						disableVMLabel();
						hyperVPanel.BringToFront();
						break;
					case 3 :	
						disableVMLabel();
						VMWarePanel.BringToFront();
						break;
					case 4 :	
						disableDataStoreLabel();
						dataStorePanel.BringToFront();
						break;
					case 5 :	
						disableFolderLabel();
						folderSizePanel.BringToFront();
						break;
													
				}
			}
			else
			{
				// With no data, the error panel that was raised earlier shows the same message
				// that FailEvent builds, prefixed with the node's text.
				string errorMsg;
				if(((connectionDetails)connectionDetailsHash[serverNameWithDomain]).VM_ERROR_MSG.Contains("incorrect user"))
				{
					errorMsg = serverName +": "+ ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).VM_ERROR_MSG;
				}
				else
				{
					errorMsg = serverName +": "+ ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).ERROR_MSG;
				}
				
				loadErrorLabel.Text = errorMsg;
				
			}
			return flag;
		}
		
		/// <summary>
		/// Drive tab click, ignored while the label is disabled. Hyper-V data takes priority for
		/// the VM label. The datastore label comes back only with VMware data.
		/// </summary>
		private void diskInfoLabel_Click(object sender, EventArgs e)
		{
			if( driveInfoLabelEnabled == true)
			{
				if( serverNamesTree.Nodes.Count != 0 && serverNamesTree.SelectedNode != null)
				{
					string serverNameWithDomain = serverNamesTree.SelectedNode.Tag.ToString();
					if( ((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ != null)
					{

						((connectionDetails)connectionDetailsHash[serverNameWithDomain]).SELECTED_TAB = 1;
						rightPanel.Controls.Add(navigationPanel);
						navigationPanel.BringToFront();
						rightPanel.Controls.Add(remoteDiskDetailsPanel);
						remoteDiskDetailsPanel.BringToFront();
						disableDriveLabel();
		
						if( hyperVObjHash.ContainsKey(serverNameWithDomain))
						{
							enableVMLabel();
						}
						else
						{
							if( vmWareObjHash.ContainsKey(serverNameWithDomain))
							{
								enableVMLabel();
								enableDataStoreLabel();
							}
							else
								VMInfoLabel.Visible = false;
						}
						
						if( diskInfoObjHash.ContainsKey(serverNameWithDomain))
						{
							// The folder label is shown only for localhost once a folder thread
							// has been created.
							if( ((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.LOCALHOST 
								&& localFolderFileInfoThread != null)
							{
								enableFolderLabel();
								folderInfoLabel.BringToFront();
							}
							else
								folderInfoLabel.Visible = false;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// VM tab click. When a server has both Hyper-V and VMware data both blocks run, and the
		/// VMware block runs second. SELECTED_TAB therefore ends at 3 with VMwarePanel in front.
		/// </summary>
		private void VMInfoLabel_Click(object sender, EventArgs e)
		{
			if( VMLabelEnabled == true)
			{
				if( serverNamesTree.Nodes.Count != 0 && serverNamesTree.SelectedNode != null)
				{
					string serverNameWithDomain = serverNamesTree.SelectedNode.Tag.ToString();
					VMInfoLabel.ForeColor = Color.Black;
					
					if( hyperVObjHash.ContainsKey(serverNameWithDomain))
					{
						((connectionDetails)connectionDetailsHash[serverNameWithDomain]).SELECTED_TAB = 2;
						rightPanel.Controls.Add(navigationPanel);
						navigationPanel.BringToFront();
						rightPanel.Controls.Add(hyperVPanel);
						hyperVPanel.BringToFront();
					
						if( diskInfoObjHash.ContainsKey(serverNameWithDomain))
						{
							if( ((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.LOCALHOST 
								&& localFolderFileInfoThread != null)
							{
								enableFolderLabel();
								folderInfoLabel.BringToFront();
							}
							else
								folderInfoLabel.Visible = false;
						}
					
						if( diskInfoObjHash.ContainsKey(serverNameWithDomain))
							enableDriveLabel();
						else
							diskInfoLabel.Visible = false;
						disableVMLabel();
					}
					
					if( vmWareObjHash.ContainsKey(serverNameWithDomain))
					{
	
						((connectionDetails)connectionDetailsHash[serverNameWithDomain]).SELECTED_TAB = 3;
											
						rightPanel.Controls.Add(navigationPanel);
						navigationPanel.BringToFront();
						rightPanel.Controls.Add(VMWarePanel);
						VMWarePanel.BringToFront();
						
						
						if(diskInfoObjHash.ContainsKey(serverNameWithDomain))
						{
							enableDriveLabel();
							if( ((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.LOCALHOST 
								&& localFolderFileInfoThread != null)
							{
								enableFolderLabel();
								folderInfoLabel.BringToFront();
							}
							else
								folderInfoLabel.Visible = false;
						}
						else
							diskInfoLabel.Visible = false;
							
						enableDataStoreLabel();
						disableVMLabel();
					}
				}
			}
		}
		
		/// <summary>
		/// Folder tab click. It works only for localhost disk data and sets SELECTED_TAB to 5. The
		/// VM labels follow the same Hyper-V-before-VMware rule as the drive tab.
		/// </summary>
		private void folderInfoLabel_Click(Object sender, EventArgs e)
		{
			if( folderLabelEnabled == true)
			{
				if( serverNamesTree.Nodes.Count != 0 && serverNamesTree.SelectedNode != null)
				{
					string serverNameWithDomain = serverNamesTree.SelectedNode.Tag.ToString();
					
					if( ((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ != null)
					{
						if( ((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.LOCALHOST)
						{
							disableFolderLabel();
							((connectionDetails)connectionDetailsHash[serverNameWithDomain]).SELECTED_TAB = 5;
							rightPanel.Controls.Add(navigationPanel);
							navigationPanel.BringToFront();
							rightPanel.Controls.Add(folderSizePanel);
							folderSizePanel.BringToFront();
							enableDriveLabel();
													
							if( hyperVObjHash.ContainsKey(serverNameWithDomain))
							{
								enableVMLabel();
							}
							else
							{
								if( vmWareObjHash.ContainsKey(serverNameWithDomain))
								{
									enableVMLabel();
									enableDataStoreLabel();
								}
								else
									VMInfoLabel.Visible = false;
							}
						}
					}
				}
			}
		}	
	}
}
