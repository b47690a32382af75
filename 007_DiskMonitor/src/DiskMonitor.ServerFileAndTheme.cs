/*
 * Manages the list of monitored servers and the form's look. Deleting a server stops its worker
 * threads and removes its entries from the per-server hashtables, which are keyed by the
 * server-with-domain string. writeToFile and ReadFromFile store the settings and the host list in
 * sd.sdf beside the executable, passing passwords through the DES-based Encrypt and Decrypt pair.
 * Theme buttons recolour the header and rewrite the file, and the threshold methods raise a
 * server's alert region from disk or datastore usage. The remaining handlers cover painting, hover
 * images, window dragging and Enter-key routing to the save and submit handlers.
 */
#pragma warning disable 108,114
namespace Disk_Monitor {
	using System;
	using System.Collections;
    using System.Collections.Generic;
	using System.Diagnostics;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Management;
	using System.Resources;
	using System.Security.Cryptography;
	using System.Text;
	using System.Threading;
	using System.Windows.Forms;
	using ChartDirector;
	using PdfSharp;
	using PdfSharp.Pdf;
	using PdfSharp.Drawing;
	using System.Reflection;
	using System.Runtime.InteropServices;



	public partial class DiskMonitor : Form {

		//deletes a server from the server list
		private void deleteServerMethod(TreeNode node) {
			// Any exception in the steps below is swallowed, so a failure partway leaves the later
			// steps undone.
			try {
				//Delete the node and close the threads
				serverNamesTree.Nodes.Remove(node);

				//Writing the changes back to the file
				writeToFile();
				// The file is written before the threads are stopped and the entries cleared.
				// writeToFile iterates the tree's nodes, so removing the node first is what keeps
				// the deleted host out of the saved list.
				stopAllThreads(node.Tag.ToString());
				clearServerHash(node.Tag.ToString());
				//To clear details and to validate
				threadfinishstatus(node.Tag.ToString(), "");

				//If there are no more servers in the tree, show blank page
				if (connectionDetailsHash.Count == 0) {
					// An empty connection table means no server is left at all, so the form falls
					// back to the add-server screen with the cancel button disabled.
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
				else if (serverNamesTree.Nodes.Count == 0) {
					// If entries still exist but the tree has no nodes, the loading panel is shown
					// instead of the add-server screen.
					serverLoadingPanel.BringToFront();
				}
				GC.Collect();
			}
			catch (Exception e) {

			}
		}

		/// <summary>
		/// Resets the Hyper-V, VMware, datastore and disk views before showing the loading panel,
		/// so no stale data from a previous server stays visible behind it.
		/// </summary>
		private void loadingFirst() {
			//Display default loadingpage
			clearHyperV();
			clearVMWare();
			clearDS();
			clearDisk();
			serverLoadingPanel.BringToFront();
		}

		//Stops threads of the server that has to be deleted
		private void stopAllThreads(string serverNameWithDomain) {
			// Exceptions from any of the steps below are swallowed by the outer catch, so a
			// failure in one block skips the blocks after it.
			try {
				// Each of the three per-server thread tables gets the same treatment. The thread
				// is interrupted and then aborted, and the entry is removed so a later lookup will
				// not find a dead thread.
				if (diskInfoThreadHash.ContainsKey(serverNameWithDomain)) {
					Thread th = (Thread)((Hashtable)diskInfoThreadHash)[serverNameWithDomain];
					try {
						th.Interrupt();
						th.Abort();
					}
					catch (ThreadInterruptedException t) {
						th.Abort();
					}
					diskInfoThreadHash[serverNameWithDomain] =  null;
					diskInfoThreadHash.Remove(serverNameWithDomain);
				}
				if (hyperVThreadHash.ContainsKey(serverNameWithDomain)) {
					Thread th = (Thread)((Hashtable)hyperVThreadHash)[serverNameWithDomain];
					try {
						th.Interrupt();
						th.Abort();
					}
					catch (ThreadInterruptedException t) {
						th.Abort();
					}
					hyperVThreadHash[serverNameWithDomain] =  null;
					hyperVThreadHash.Remove(serverNameWithDomain);
				}
				if (vmWareThreadHash.ContainsKey(serverNameWithDomain)) {
					Thread th = (Thread)((Hashtable)vmWareThreadHash)[serverNameWithDomain];
					try {
						th.Interrupt();
						th.Abort();
					}
					catch (ThreadInterruptedException t) {
						th.Abort();
					}
					vmWareThreadHash[serverNameWithDomain] =  null;
					vmWareThreadHash.Remove(serverNameWithDomain);
				}
				// This thread is a single shared field, not keyed by server, so deleting any
				// server also stops the folder/file scan if it is running.
				if (localFolderFileInfoThread != null) {
					if (localFolderFileInfoThread.IsAlive) {
						try {
							localFolderFileInfoThread.Interrupt();
							localFolderFileInfoThread.Abort();
						}
						catch (ThreadInterruptedException t) {
							localFolderFileInfoThread.Abort();
						}

					}
				}
			}
			catch (Exception e) {

			}
		}

		//Removes the stored details of the server that has to be deleted
		private void clearServerHash(string serverNameWithDomain) {
			// Removes the server from all six tables; a key that is absent is skipped. In the
			// delete path, stopAllThreads has already removed the thread entries, so those three
			// checks find nothing.
			if (((Hashtable)connectionDetailsHash).ContainsKey(serverNameWithDomain)) {
				((Hashtable)connectionDetailsHash).Remove(serverNameWithDomain);
			}
			if (((Hashtable)diskInfoObjHash).ContainsKey(serverNameWithDomain)) {
				((Hashtable)diskInfoObjHash)[serverNameWithDomain] =  null;
				((Hashtable)diskInfoObjHash).Remove(serverNameWithDomain);
			}
			if (((Hashtable)hyperVObjHash).ContainsKey(serverNameWithDomain)) {
				((Hashtable)hyperVObjHash)[serverNameWithDomain] =  null;
				((Hashtable)hyperVObjHash).Remove(serverNameWithDomain);
			}
			if (((Hashtable)vmWareObjHash).ContainsKey(serverNameWithDomain)) {
				((Hashtable)vmWareObjHash)[serverNameWithDomain] =  null;
				((Hashtable)vmWareObjHash).Remove(serverNameWithDomain);
			}
			if (((Hashtable)diskInfoThreadHash).ContainsKey(serverNameWithDomain)) {
				((Hashtable)diskInfoThreadHash)[serverNameWithDomain] =  null;
				((Hashtable)diskInfoThreadHash).Remove(serverNameWithDomain);
			}
			if (((Hashtable)hyperVThreadHash).ContainsKey(serverNameWithDomain)) {
				((Hashtable)hyperVThreadHash)[serverNameWithDomain] =  null;
				((Hashtable)hyperVThreadHash).Remove(serverNameWithDomain);
			}
			if (((Hashtable)vmWareThreadHash).ContainsKey(serverNameWithDomain)) {
				((Hashtable)vmWareThreadHash)[serverNameWithDomain] =  null;
				((Hashtable)vmWareThreadHash).Remove(serverNameWithDomain);
			}
		}

		/// <summary>
		/// Rebuilds the whole settings file from the current fields and tree nodes, and returns
		/// false if anything throws. The StreamWriter replaces the file's contents on open, while
		/// the text is built in memory and written in one call at the end.
		/// </summary>
		public bool writeToFile() {
			string path;
			StringBuilder content;
			string serverName;
			string serverNameWithDomain;
			try {
				path = Application.StartupPath + "\\sd.sdf";
				using (StreamWriter writer = new StreamWriter(path)) {
					content = new StringBuilder();
					// The fields are joined with "::" so that splitting on ':' puts them at odd
					// indexes. For example, "Settings:2::60000::70::90" splits into Settings, 2,
					// "", 60000, "", 70, "", 90, which is the layout ReadFromFile reads at indexes
					// 1, 3, 5 and 7.
					content.Append("Settings:");
					content.Append(colorCode);
					content.Append("::");
					content.Append(((int)refreshTimer.Interval));
					content.Append("::");
					content.Append(warningThreshold);
					content.Append("::");
					content.Append(criticalThreshold);
					content.AppendLine();
					// One Host line is written per tree node. The node's Tag is the key into
					// connectionDetailsHash, and Text is the bare server name that is saved.
					foreach (TreeNode node in serverNamesTree.Nodes) {
						serverName = node.Text;
						serverNameWithDomain = node.Tag.ToString();

						content.Append("Host:");
						content.Append(serverName);
						content.Append("::");
						content.Append(((connectionDetails)((Hashtable)connectionDetailsHash)[serverNameWithDomain]).DOMAIN);
						content.Append("::");
						content.Append(((connectionDetails)((Hashtable)connectionDetailsHash)[serverNameWithDomain]).USERNAME);
						content.Append("::");
						// Encrypt throws on an empty string, so an empty password is saved as an
						// empty field between the separators, and ReadFromFile maps that back to
						// "".
						if (((connectionDetails)((Hashtable)connectionDetailsHash)[serverNameWithDomain]).PASSWORD != "") {
							content.Append(Encrypt(((connectionDetails)((Hashtable)connectionDetailsHash)[serverNameWithDomain]).PASSWORD));
						}
						content.Append("::");
						content.Append(((connectionDetails)((Hashtable)connectionDetailsHash)[serverNameWithDomain]).PORTNO);
						content.AppendLine();
					}

					writer.WriteLine(content.ToString());
					writer.Close();
				}
			}
			catch (Exception ex) {
				Console.Out.WriteLine(ex.Message);
				return false;
			}

			return true;

		}

		/// <summary>
		/// The same static bytes field is passed as both key and IV. The result is Base64, so it
		/// contains no ':' and cannot break the "::" field layout of the settings file.
		/// </summary>
		public static string Encrypt(string OriginalString) {
			// Both null and empty input throw. Callers must guard against an empty password, as
			// writeToFile does.
			if (String.IsNullOrEmpty(OriginalString)) {
				throw new ArgumentNullException
					   ("The String to be encrypted should not be null");
			}
			DESCryptoServiceProvider cryptoProvider
				= new DESCryptoServiceProvider();
			MemoryStream memoryStream = new MemoryStream();
			CryptoStream cryptoStream = new CryptoStream(memoryStream,
				cryptoProvider.CreateEncryptor(bytes, bytes),
				CryptoStreamMode.Write);
			StreamWriter writer = new StreamWriter(cryptoStream);
			writer.Write(OriginalString);
			// This flush pushes the buffered characters into the crypto stream before
			// FlushFinalBlock pads and encrypts the last block. Without it, the tail of the text
			// would be lost.
			writer.Flush();
			cryptoStream.FlushFinalBlock();
			writer.Flush();
			// GetBuffer returns the stream's whole backing array, which can be longer than the
			// data, so only Length bytes are encoded.
			return Convert.ToBase64String(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
		}




		//reads the settings file to read the values
		public bool ReadFromFile() {

			// The result becomes true only once a Host line is parsed. A file that has only a
			// Settings line, is missing, or throws gives false.
			bool flag = false;

			string path = Application.StartupPath + "\\sd.sdf";

			try {
				if (File.Exists(path)) {

					using (StreamReader sr = new StreamReader(Application.StartupPath + "\\sd.sdf")) {
						string data = "";
						// Lines that start with neither prefix are ignored, including the blank
						// line that writeToFile's WriteLine leaves at the end. The index scheme
						// assumes that no field contains a ':' of its own.
						while ((data = sr.ReadLine()) != null) {
							string[] content = data.Split(':');
							if (data.StartsWith("Settings")) {
								// After Split(':'), the values sit at odd indexes because each
								// "::" separator yields an empty element between fields.
								colorCode = Convert.ToInt16(content[1]);
								refreshTimer.Interval = Convert.ToInt32(content[3]);
								warningThreshold = Convert.ToUInt64(content[5]);
								criticalThreshold = Convert.ToUInt64(content[7]);
							}
							if (data.StartsWith("Host")) {
								// A Host line "Host:srv::dom::user::pw::port" splits so that the
								// name is at index 1, domain at 3, user at 5, password at 7 and
								// port at 9. The runtime fields are reset so every loaded server
								// starts on tab 1 with no failures.
								connectionDetails cd = new connectionDetails();
								cd.DOMAIN = ((string)content[3]);
								cd.USERNAME = ((string)content[5]);
								if (((string)content[7]) != "") {
									cd.PASSWORD = Decrypt(content[7]);
								}
								else {
									cd.PASSWORD = "";
								}

								cd.PORTNO = ((string)content[9]);
								cd.FAIL_COUNT = 0;
								cd.SELECTED_TAB = 1;
								cd.FIRST_TIME = true;
								string serverNameWithDomain = content[1];
								if (!cd.DOMAIN.Equals(string.Empty)) {
									// The table key is "domain\name" when a domain is present and
									// the bare name otherwise. For example, dom and srv give
									// dom\srv.
									serverNameWithDomain = (cd.DOMAIN + "\\") + serverNameWithDomain;
								}
								// For a duplicate key, the first line read wins and later ones are
								// skipped.
								if (!((Hashtable)connectionDetailsHash).ContainsKey(serverNameWithDomain)) {
									((Hashtable)connectionDetailsHash).Add(serverNameWithDomain, cd);
								}
								flag = true;
							}
						}
						sr.Close();


					}
				}
			}
			catch (Exception ex) {
				Console.Out.WriteLine(ex.Message);
				// On an exception, false is returned even if some hosts were already added to
				// connectionDetailsHash before the failure.
				flag = false;
			}
			return flag;
		}

		//Decryption methoD
		public static string Decrypt(string cryptedString) {
			// This mirrors Encrypt. It uses the same bytes value as key and IV and decodes the
			// text with StreamReader's default encoding, matching the StreamWriter used in
			// Encrypt.
			if (String.IsNullOrEmpty(cryptedString)) {
				throw new ArgumentNullException
					   ("The crypted string should not be null");
			}
			DESCryptoServiceProvider cryptoProvider
				= new DESCryptoServiceProvider();
			MemoryStream memoryStream
					  = new MemoryStream(Convert.FromBase64String(cryptedString));
			CryptoStream cryptoStream = new CryptoStream(memoryStream,
				cryptoProvider.CreateDecryptor(bytes, bytes),
				CryptoStreamMode.Read);
			StreamReader reader = new StreamReader(cryptoStream);
			return reader.ReadToEnd();
		}
		//Used to paint the main footer panel bottom
		private void footerPanel_Paint(object sender, PaintEventArgs e) {
			Graphics g = e.Graphics; {
				// Draws a thin grey bar on the footer, positioned and sized through
				// getRelativeWidth and getRelativeHeight.
				g.FillRectangle(new SolidBrush(Color.FromArgb(100, 100, 100)), getRelativeWidth(400), getRelativeHeight(52), getRelativeWidth(330), getRelativeHeight(3));
			}
		}

		//Shows the theme panel
		private void pic_theme_Click(object sender, EventArgs e) {
			//shows the panel and hides it after 5 secs
			themePanel.BringToFront();
			// The timer fires once after 5000 ms, and its handler hides the panel again and stops
			// the timer.
			this.tp.Interval = 5000;
			// This handler is attached on each click of the theme icon.
			this.tp.Tick += delegate( object s,  EventArgs e1) {
				themePanel.SendToBack();
				tp.Stop();
                return;
            };
			tp.Start();
		}

		/// <summary>
		/// Control.DoubleBuffered is protected, so it is set through reflection on the runtime type
		/// with NonPublic binding. A failure is shown in a message box rather than thrown.
		/// </summary>
		public static void SetDoubleBuffered(Control control) {
			try {
				control.GetType().InvokeMember("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.SetProperty, null, control, new object[] { true });
			}
			catch (Exception e) {
				MessageBox.Show(e.Message.ToString() + "\nException in setDoubleBuffered");
			}
		}

		//Changes header colour to greenish
		private void colorButton1_MouseClick(object sender, MouseEventArgs e) {
			// Each colour button sets the header and theme panel to one colour and records its
			// colorCode (1 to 9). writeToFile stores that code in the Settings line, and
			// ReadFromFile reads it back into colorCode.
			headerPanel.BackColor = Color.FromArgb(131, 176, 95);
			themePanel.BackColor = Color.FromArgb(131, 176, 95);
			colorCode = 1;
			writeToFile();
			// Stopping the timer cancels the pending five-second auto-hide, since the panel is
			// being hidden right now.
			tp.Stop();
			themePanel.SendToBack();
		}

		//Changes header to blue
		private void colorButton2_MouseClick(object sender, MouseEventArgs e) {
			headerPanel.BackColor = Color.FromArgb(60, 112, 172);
			themePanel.BackColor = Color.FromArgb(60, 112, 172);
			colorCode = 2;
			writeToFile();
			tp.Stop();
			themePanel.SendToBack();
		}

		//Changes header to orange
		private void colorButton3_MouseClick(object sender, MouseEventArgs e) {
			headerPanel.BackColor = Color.FromArgb(239, 136, 101);
			themePanel.BackColor = Color.FromArgb(239, 136, 101);
			colorCode = 3;
			writeToFile();
			tp.Stop();
			themePanel.SendToBack();
		}

		//Changes header to dark violet
		private void colorButton4_MouseClick(object sender, MouseEventArgs e) {
			colorCode = 4;
			headerPanel.BackColor = Color.FromArgb(74, 74, 108);
            themePanel.BackColor = Color.FromArgb(74, 74, 108);
			writeToFile();
			tp.Stop();
			themePanel.SendToBack();
		}

		//Changes header to light blue
		private void colorButton5_MouseClick(object sender, MouseEventArgs e) {
			colorCode = 5;
			headerPanel.BackColor = Color.FromArgb(106, 172, 188);
			themePanel.BackColor = Color.FromArgb(106, 172, 188);
			writeToFile();
			tp.Stop();
			themePanel.SendToBack();
		}

		//Changes header to gray
		private void colorButton6_MouseClick(object sender, MouseEventArgs e) {
			colorCode = 6;
			headerPanel.BackColor = Color.Gray;
            themePanel.BackColor = Color.Gray;
			writeToFile();
			tp.Stop();
			themePanel.SendToBack();
		}

		//Changes header to black
		private void colorButton7_MouseClick(object sender, MouseEventArgs e) {
			colorCode = 7;
            headerPanel.BackColor = Color.Black;
            themePanel.BackColor = Color.Black;
			writeToFile();
			tp.Stop();
			themePanel.SendToBack();
		}

		private void colorButton8_MouseClick(object sender, MouseEventArgs e) {
			colorCode = 8;
			headerPanel.BackColor = Color.FromArgb(236, 145, 0);
			themePanel.BackColor = Color.FromArgb(236, 145, 0);
			writeToFile();
			tp.Stop();
			themePanel.SendToBack();
		}

		private void colorButton9_MouseClick(object sender, MouseEventArgs e) {
			colorCode = 9;
			headerPanel.BackColor = Color.FromArgb(46, 119, 105);
			themePanel.BackColor = Color.FromArgb(46, 119, 105);
			writeToFile();
			tp.Stop();
			themePanel.SendToBack();
		}

		private void themePanel_Paint(object sender, PaintEventArgs e) {
			Graphics g = e.Graphics; {
				// The frame uses relative sizing, while the white line uses fixed pixel
				// coordinates.
				g.DrawRectangle(new Pen(Color.Black), 0, getRelativeHeight(7), getRelativeWidth(75), getRelativeHeight(75));
				g.DrawLine(new Pen(Color.White), new Point(42, 7), new Point(51, 7));
			}
		}

		/// <summary>
		/// Empty paint handler.
		/// </summary>
		private void folderSizePanel_Paint(object sender, PaintEventArgs e) {
		}

		private void helpButtonPictBox_MouseDown(object sender, MouseEventArgs e) {
			// The help, minimize and close buttons follow the same scheme: the click image on
			// mouse down, the rollover image on enter, hover and mouse up, and the default image
			// on leave.
			this.helpButtonPictBox.Image = global::Disk_Monitor.Properties.Resources.help_click;
		}

		private void helpButtonPictBox_MouseEnter_1(object sender, EventArgs e) {
			this.helpButtonPictBox.Image = global::Disk_Monitor.Properties.Resources.help_rollover;
		}

		private void helpButtonPictBox_MouseHover(object sender, EventArgs e) {
			this.helpButtonPictBox.Image = global::Disk_Monitor.Properties.Resources.help_rollover;
		}

		private void helpButtonPictBox_MouseLeave_1(object sender, EventArgs e) {
			this.helpButtonPictBox.Image = global::Disk_Monitor.Properties.Resources.help_default;
		}

		private void helpButtonPictBox_MouseUp(object sender, MouseEventArgs e) {
			this.helpButtonPictBox.Image = global::Disk_Monitor.Properties.Resources.help_rollover;
		}

		private void minimizeButtonPictBox_MouseDown(object sender, MouseEventArgs e) {
			this.minimizeButtonPictBox.Image = global::Disk_Monitor.Properties.Resources.min_click;
		}

		private void minimizeButtonPictBox_MouseEnter_1(object sender, EventArgs e) {
			this.minimizeButtonPictBox.Image = global::Disk_Monitor.Properties.Resources.min_rollover;
		}

		private void minimizeButtonPictBox_MouseHover(object sender, EventArgs e) {
			this.minimizeButtonPictBox.Image = global::Disk_Monitor.Properties.Resources.min_rollover;
		}

		private void minimizeButtonPictBox_MouseLeave_1(object sender, EventArgs e) {
			this.minimizeButtonPictBox.Image = global::Disk_Monitor.Properties.Resources.min_default;
		}

		private void minimizeButtonPictBox_MouseUp(object sender, MouseEventArgs e) {
			this.minimizeButtonPictBox.Image = global::Disk_Monitor.Properties.Resources.min_rollover;
		}

		private void closeButtonPictBox_MouseDown(object sender, MouseEventArgs e) {
			this.closeButtonPictBox.Image = global::Disk_Monitor.Properties.Resources.close_click;
		}

		private void closeButtonPictBox_MouseHover(object sender, EventArgs e) {
			this.closeButtonPictBox.Image = global::Disk_Monitor.Properties.Resources.close_rollover;
		}

		private void closeButtonPictBox_MouseLeave_1(object sender, EventArgs e) {
			this.closeButtonPictBox.Image = global::Disk_Monitor.Properties.Resources.close_default;
		}

		private void closeButtonPictBox_MouseUp(object sender, MouseEventArgs e) {
			this.closeButtonPictBox.Image = global::Disk_Monitor.Properties.Resources.close_rollover;
		}

		private void closeButtonPictBox_MouseEnter_1(object sender, EventArgs e) {
			this.closeButtonPictBox.Image = global::Disk_Monitor.Properties.Resources.close_rollover;
		}

		private void titleLabel_MouseMove(object sender, MouseEventArgs e) {
			if (this.drag) {
				// The form moves so the cursor keeps the offset recorded at mouse down. For
				// example, Left 100 with cursor X 150 gives mousex 50; if the cursor then moves to
				// 200, Left becomes 150.
				this.Left = Cursor.Position.X - this.mousex;
				this.Top = Cursor.Position.Y - this.mousey;
			}
		}

		private void iconPictureBox_MouseMove(object sender, MouseEventArgs e) {
			if (this.drag) {
				this.Left = Cursor.Position.X - this.mousex;
				this.Top = Cursor.Position.Y - this.mousey;
			}
		}

		private void titleLabel_MouseDown(object sender, MouseEventArgs e) {
			// The cursor's offset from the form's top-left corner is recorded so that MouseMove
			// can drag the window without it jumping.
			this.drag = true;
			this.mousex = Cursor.Position.X - this.Left;
			this.mousey = Cursor.Position.Y - this.Top;
		}

		/// <summary>
		/// Releasing the button ends the drag, and MouseMove then does nothing.
		/// </summary>
		private void titleLabel_MouseUp(object sender, MouseEventArgs e) {
			this.drag = false;
		}

		/// <summary>
		/// The icon and the title label share the same drag fields, so either one can be used to
		/// move the window.
		/// </summary>
		private void iconPictureBox_MouseDown(object sender, MouseEventArgs e) {
			this.drag = true;
			this.mousex = Cursor.Position.X - this.Left;
			this.mousey = Cursor.Position.Y - this.Top;
		}

		private void iconPictureBox_MouseUp(object sender, MouseEventArgs e) {
			this.drag = false;
		}

        private void warningTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and control characters such as backspace get through. Setting Handled
            // drops any other typed character.
            if ((!char.IsControl(e.KeyChar))
                        && (!char.IsDigit(e.KeyChar)))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same digit-only filter as the warning box.
        /// </summary>
        private void criticalTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((!char.IsControl(e.KeyChar))
                        && (!char.IsDigit(e.KeyChar)))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same digit-only filter, applied to the refresh interval.
        /// </summary>
        private void refreshIntervalTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((!char.IsControl(e.KeyChar))
                        && (!char.IsDigit(e.KeyChar)))
            {
                e.Handled = true;
            }
        }

		/// <summary>
		/// Percent used is computed as element 3 times 100, divided by element 2, in integer ulong
		/// arithmetic. For example, 460 of 500 gives 92, which is at or above a critical threshold
		/// of 90, giving region 3. But 449 of 500 gives 89, since integer division drops the
		/// fraction.
		/// </summary>
		private void setThresholdRegionForDisk(string serverNameWithDomain) {
			int newRegion = 1;
			if (((Hashtable)diskInfoObjHash).ContainsKey(serverNameWithDomain)) {
				foreach (DictionaryEntry de in ((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.DISK_DRIVEDETAILS) {
					// Drives whose element 2 is zero are skipped, which avoids dividing by zero.
					if (Convert.ToUInt64(((string[])de.Value)[2]) != 0) {
						if (((Convert.ToUInt64(((string[])de.Value)[3]) * 100) / Convert.ToUInt64(((string[])de.Value)[2]))>= this.criticalThreshold) {
							// Critical is the highest region, so the scan stops at once. A warning
							// match keeps scanning in case a later drive is critical.
							newRegion = 3;
							break;
						}
						if (((Convert.ToUInt64(((string[])de.Value)[3]) * 100) / Convert.ToUInt64(((string[])de.Value)[2])) >= this.warningThreshold) {
							newRegion = 2;
						}
					}
				}
			}
			// The stored region is only raised here, never lowered. For example, a server already
			// at 3 stays at 3 even if every drive is now below the thresholds.
			if (newRegion > ((connectionDetails)((Hashtable)this.connectionDetailsHash)[serverNameWithDomain]).THRESHOLD_REGION) {
				((connectionDetails)((Hashtable)this.connectionDetailsHash)[serverNameWithDomain]).THRESHOLD_REGION = newRegion;
			}
			// The tree is redrawn so the new region can show on its node, and the label image is
			// refreshed for whichever server is selected, not necessarily this one.
			serverNamesTree.Refresh();
			if (serverNamesTree.SelectedNode != null) {
				serverNameLabel.Image = selectServerImage(serverNamesTree.SelectedNode.Tag.ToString());
			}
		}

		/// <summary>
		/// Same logic as the disk version, using used space over capacity for each datastore of the
		/// VMware object.
		/// </summary>
		private void setThresholdRegionForDataStore(string serverNameWithDomain) {
			int newRegion = 1;
			if (((Hashtable)vmWareObjHash).ContainsKey(serverNameWithDomain)) {
				foreach (dataStoreClass ds in ((VMWareClass)vmWareObjHash[serverNameWithDomain]).VMDATAOBJ.dsList) {
					// Datastores with zero capacity are skipped, which avoids dividing by zero.
					if (ds.DS_CAPACITY != 0) {
						if (((ds.DS_USEDSPACE * 100) / ds.DS_CAPACITY) >= this.criticalThreshold) {
							newRegion = 3;
							break;
						}
						if (((ds.DS_USEDSPACE * 100) / ds.DS_CAPACITY) >= this.warningThreshold) {
							newRegion = 2;
						}
					}
				}
			}
			// As with disks, the region can only rise here.
			if (newRegion > ((connectionDetails)((Hashtable)this.connectionDetailsHash)[serverNameWithDomain]).THRESHOLD_REGION) {
				((connectionDetails)((Hashtable)this.connectionDetailsHash)[serverNameWithDomain]).THRESHOLD_REGION = newRegion;
			}
			serverNamesTree.Refresh();
			if (serverNamesTree.SelectedNode != null) {
				serverNameLabel.Image = selectServerImage(serverNamesTree.SelectedNode.Tag.ToString());
			}
		}

		protected override CreateParams CreateParams {
			get {
				// The base parameters are extended with OR, so the style bits the form already
				// sets are kept.
				CreateParams cp = base.CreateParams;
				// Adds extra window style bits to the base style.
				cp.Style |= 0x80040;
				cp.ExStyle |= 0x2000000; // WS_EX_COMPOSITED
				cp.ExStyle |= 0x80000; // WS_EX_LAYERED
				return cp;
			}
		}

		private void addServerPanel_Paint(object sender, PaintEventArgs e) {
			Graphics g = e.Graphics; {
				// Draws a one-pixel light-grey border around the add-server panel.
				ControlPaint.DrawBorder(g, addServerPanel.ClientRectangle, Color.FromArgb(200, 200, 200), ButtonBorderStyle.Solid);
			}
		}

		private void settingsPanel_Paint(object sender, PaintEventArgs e) {
			Graphics g = e.Graphics; {
				// Same border for the settings panel.
				ControlPaint.DrawBorder(g, settingsPanel.ClientRectangle, Color.FromArgb(200, 200, 200), ButtonBorderStyle.Solid);
			}
		}

		private void criticalTextBox_KeyDown(object sender, KeyEventArgs e) {
			// In each of the three settings text boxes, Enter runs the same save handler as the
			// Save button.
			if (e.KeyCode == Keys.Return) {
				settingsSaveButton_Click(this, new EventArgs());
			}
		}

		private void refreshIntervalTextBox_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Return) {
				settingsSaveButton_Click(this, new EventArgs());
			}
		}

		private void warningTextBox_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Return) {
				settingsSaveButton_Click(this, new EventArgs());
			}
		}

		private void ServerNameTextBox_KeyDown(object sender, KeyEventArgs e) {
			// In every add-server field, Enter submits the form through the submit button's
			// handler.
			if (e.KeyCode == Keys.Return) {
				addServerSubmitButton_Click(this, new EventArgs());
			}
		}

		private void domainNameTextBox_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Return) {
				addServerSubmitButton_Click(this, new EventArgs());
			}
		}

		private void UserNameTextBox_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Return) {
				addServerSubmitButton_Click(this, new EventArgs());
			}
		}

		private void PasswordTextBox_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Return) {
				addServerSubmitButton_Click(this, new EventArgs());
			}
		}

		private void PortTextBox_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Return) {
				addServerSubmitButton_Click(this, new EventArgs());
			}
		}

		private void settingsCancelButton_KeyDown(object sender, KeyEventArgs e) {
			// Enter acts like a click on the Cancel button. The Down arrow moves focus back to the
			// refresh interval box.
			if (e.KeyCode == Keys.Return) {
				settingsCancelButton_Click_1(this, new EventArgs());
			}
			else if (e.KeyCode == Keys.Down) {
				refreshIntervalTextBox.Focus();
			}
		}

		private void settingsSaveButton_KeyDown(object sender, KeyEventArgs e) {
			// Enter on the focused Save button runs the save handler.
			if (e.KeyCode == Keys.Return) {
				settingsSaveButton_Click(this, new EventArgs());
			}
		}

		private void addServerSubmitButton_KeyDown(object sender, KeyEventArgs e) {
			// Enter on the focused Submit button runs the submit handler.
			if (e.KeyCode == Keys.Return) {
				addServerSubmitButton_Click(this, new EventArgs());
			}
		}

		private void addServerCancelButton_KeyDown(object sender, KeyEventArgs e) {
			// Tab from the Cancel button sends focus to the server name box, so focus wraps around
			// the add-server form.
			if (e.KeyCode == Keys.Return) {
				addServerCancelButton_Click(this, new EventArgs());
			}
			else if (e.KeyCode == Keys.Tab) {
				ServerNameTextBox.Focus();
			}
		}

		private void reportPictBox_Click(object sender, EventArgs e) {
			// A report needs at least one server and a selected node. Otherwise a message is shown
			// instead.
			if (serverNamesTree.Nodes.Count != 0 && serverNamesTree.SelectedNode != null) {
				bool flag = true;
				string serverNameWithDomain = serverNamesTree.SelectedNode.Tag.ToString();
				// Only the first of the three thread tables that has an entry for this server is
				// checked. A running thread there blocks the report until the fetch finishes.
				if (((Hashtable)diskInfoThreadHash).ContainsKey(serverNameWithDomain)) {
					if (((Thread)diskInfoThreadHash[serverNameWithDomain]).IsAlive) {
						flag = false;
					}
				}
				else if (((Hashtable)hyperVThreadHash).ContainsKey(serverNameWithDomain)) {
					if (((Thread)hyperVThreadHash[serverNameWithDomain]).IsAlive) {
						flag = false;
					}
				}
				else if (((Hashtable)vmWareThreadHash).ContainsKey(serverNameWithDomain)) {
					if (((Thread)vmWareThreadHash[serverNameWithDomain]).IsAlive) {
						flag = false;
					}
				}

				if (flag) {
					diskInfoClass dc = null;
					HyperVClass hc = null;
					VMWareClass vc = null;
					connectionDetails cd = null;
					// The Hashtable indexer yields null for an absent key. connectionDetails is
					// required, while each data object can stay null when that kind of data was
					// never collected.
					if (((Hashtable)this.connectionDetailsHash)[serverNameWithDomain] != null) {
						cd = (connectionDetails)((Hashtable)this.connectionDetailsHash)[serverNameWithDomain];
						if (((Hashtable)this.diskInfoObjHash)[serverNameWithDomain] != null) {
							dc = (diskInfoClass)((Hashtable)this.diskInfoObjHash)[serverNameWithDomain];
						}
						if (((Hashtable)this.hyperVObjHash)[serverNameWithDomain] != null) {
							hc = (HyperVClass)((Hashtable)this.hyperVObjHash)[serverNameWithDomain];
						}
						if (((Hashtable)this.vmWareObjHash)[serverNameWithDomain] != null) {
							vc = (VMWareClass)((Hashtable)this.vmWareObjHash)[serverNameWithDomain];
						}

						if (cd != null) {
							// The form receives the node's display text, the connection details,
							// whatever data objects exist, and both thresholds. addPanels runs
							// before Show.
							ReportForm rf = new ReportForm(serverNamesTree.SelectedNode.Text, cd, dc, hc, vc, this.criticalThreshold, this.warningThreshold);
                            rf.addPanels();
							rf.Show();
						}
					}
				}
				else {
					CustomMessage("Data is being retreived. Please wait");
				}
			}
			else {
				CustomMessage("No servers to generate report");
			}
		}

		private void reportPictBox_MouseDown(object sender, MouseEventArgs e) {
			// This and the two handlers below all set the same image, so hovering or leaving does
			// not change the report icon.
			this.reportPictBox.Image = global::Disk_Monitor.Properties.Resources.report_16x16_1;
		}

		private void reportPictBox_MouseEnter(object sender, EventArgs e) {
			this.reportPictBox.Image = global::Disk_Monitor.Properties.Resources.report_16x16_1;
		}

		private void reportPictBox_MouseLeave(object sender, EventArgs e) {
			this.reportPictBox.Image = global::Disk_Monitor.Properties.Resources.report_16x16_1;
		}

        private void currentPathPanel_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            {
                // Width and height are reduced by 2 because DrawRectangle draws one pixel beyond
                // the given size, so the outline stays inside the panel.
                g.DrawRectangle(new Pen(Color.FromArgb(240, 240, 240)), 0, 0, currentPathPanel.Width - 2, currentPathPanel.Height - 2);
            }
        }

        private void fileHeaderLabel_Paint(object sender, PaintEventArgs e)
        {
            // The top line's length is taken from folderChartPanel's width, not from the label's
            // own width.
            e.Graphics.DrawLine(new Pen(Color.FromArgb(240, 240, 240)), 0, 0, folderChartPanel.Width, 0);
        }

		private void refreshPictBox_MouseClick(object sender, MouseEventArgs e) {
			// The refresh icon shows its click image on click and mouse down, and returns to the
			// default image on mouse up or leave.
			this.refreshPictBox.Image = global::Disk_Monitor.Properties.Resources.refresh1_click_15x15;
		}

		private void refreshPictBox_MouseLeave_1(object sender, EventArgs e) {
			this.refreshPictBox.Image = global::Disk_Monitor.Properties.Resources.refresh1_default_15x15;
		}
		private void refreshPictBox_MouseDown(object sender, MouseEventArgs e) {
			this.refreshPictBox.Image = global::Disk_Monitor.Properties.Resources.refresh1_click_15x15;
		}

		/// <summary>
		/// Empty hover handler.
		/// </summary>
		private void refreshPictBox_MouseHover(object sender, EventArgs e) {
		}

		private void refreshPictBox_MouseUp(object sender, MouseEventArgs e) {
			this.refreshPictBox.Image = global::Disk_Monitor.Properties.Resources.refresh1_default_15x15;
		}
		private void pictureBox_OPM_Click(object sender, EventArgs e) {
			// Opens AdUrl with the shell through Process.Start when the picture box is clicked.
			System.Diagnostics.Process.Start(AdUrl);
		}

		private void OpManagerAdTimer_Tick(object sender, EventArgs e) {
			try {
				// Each tick starts the ad routine on a new thread so the UI thread does not block.
				// Any exception from creating or starting the thread is swallowed.
				Thread newThread = new Thread(new ThreadStart(OpManagerAd));
				newThread.Start();
			}
			catch {
			}
		}
	}
}
