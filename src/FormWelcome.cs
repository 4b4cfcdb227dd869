/*
 * Runs the updater's first page. On load it fills the header and notes from resource strings,
 * picks a background image by dock PID, and sets the notes and the Next button from the OS and
 * Bluetooth flags the constructor received. When Bluetooth is off, the link opens the Windows
 * Bluetooth settings applet. A background worker waits for that applet to exit, and its completion
 * handler asks the device for fresh Bluetooth state and makes the same HaveNoBt, NotBTOn or
 * BTWasReady choice again. Next stops a set of services on a second worker, then sets
 * Common.NextPage and closes the form. Cancel restores sleep and exits the application.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace AtherisCustomerFWU {
	public partial class FormWelcome : Form {

		/// <summary>
		/// Mouse-down point in the clicked control's client coordinates. FormWelcome_MouseMove
		/// moves the window by the distance from this point, which is what lets the borderless form
		/// be dragged.
		/// </summary>
		private Point lastPoint;
		/// <summary>
		/// Static, and assigned only when ossupport is true. Both background workers call through
		/// it.
		/// </summary>
		public static DeviceInterface device;
		/// <summary>
		/// Handle to the settings applet process. Set by the link click, polled by
		/// backgroundWorkerCheckBT, then disposed and nulled when that worker completes.
		/// </summary>
		private Process btpair = null;
		private bool ossupport = false;
		/// <summary>
		/// havebt, bton and supportble are overwritten through ref parameters by device.haveBT
		/// after the settings applet closes.
		/// </summary>
		private bool havebt = false;
		private bool bton = false;
		private bool supportble = false;

		/// <summary>
		/// When ossupport is false, the Bluetooth flags stay false and the static device is left
		/// unchanged. FormWelcome_Load then takes only the unsupported-OS branch.
		/// </summary>
		public FormWelcome(DeviceInterface device, bool ossupport, bool havebt, bool bton, bool supportble) {

			this.ossupport = ossupport;

			if (ossupport) {
				this.havebt = havebt;
				this.bton = bton;
				this.supportble = supportble;
				FormWelcome.device = device;
			}
			InitializeComponent();
		}

		private void FormWelcome_Load(object sender, EventArgs e) {
			DoubleBuffered = true;
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			Common.PreventSleep(true);

			#region UI相关
			// In dummy mode the header gets a "(DUMMY)" suffix and a blank background. The PID
			// switch below can still replace that background.
			if (Common.fordummy) {
				this.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.blank;
				labelHeader.Text = string.Format(ResourceStr.Title.ToUpper(), Common.updateInfo.GetProductName().ToUpper() + "(DUMMY)");
			} else {
				labelHeader.Text = string.Format(ResourceStr.Title.ToUpper(), Common.updateInfo.GetProductName().ToUpper());
			}
			this.Text = labelHeader.Text;
			labelWelcomeMSG1.ForeColor = Color.White;
			labelHeader.ForeColor = Common.greendarktheme;

			labelWelcomeMSG1.Text = ResourceStr.guidemessageformouse;
			buttonCancel.Text = ResourceStr.cancel;
			buttonNext.Text = ResourceStr.next;

			buttonCancel.ForeColor = Common.btnfontcolor;
			buttonNext.ForeColor = Common.btnfontcolor;

			// Dock PIDs not listed here keep the background set by the designer or by the dummy
			// branch above.
			switch (Common.updateInfo.GetDockPID()) {
				case "0249":
					this.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.protype;
					break;
				case "0062":
					this.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.atheris;
					break;
				case "0083":
					this.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.shrinkbasiliskxhyperspeed;
					break;
				case "0094":
					this.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.shrinkorochiV2;
					break;
				case "0F2C":
					this.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.galdania_chromaARGBWireless;
					break;
				case "009C":
					this.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.dav2xhyper;
					labelWelcomeMSG1.Text = ResourceStr.guidemessagefordevice;
					break;
				case "0F36":
					this.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.galdania_chromapillow;
					labelWelcomeMSG1.Text = ResourceStr.guidemessagefordevice;
					break;
			}

			// Moves every note label 22 px down. For example, labelWelcomeMSG1 goes from Y 313 to
			// 335 and linkLabelNote1 from 387 to 409.
			if (Common.updateInfo.GetDockPID() == "0062") {
				labelWelcomeMSG1.Location = new Point(labelWelcomeMSG1.Location.X, labelWelcomeMSG1.Location.Y + 22);
				labelNote2.Location = new Point(labelNote2.Location.X, labelNote2.Location.Y + 22);
				labelNote3.Location = new Point(labelNote3.Location.X, labelNote3.Location.Y + 22);
				labelNote4.Location = new Point(labelNote4.Location.X, labelNote4.Location.Y + 22);
				labelPleaseNote.Location = new Point(labelPleaseNote.Location.X, labelPleaseNote.Location.Y + 22);
				linkLabelNote1.Location = new Point(linkLabelNote1.Location.X, linkLabelNote1.Location.Y + 22);
			}

			#endregion

			// Unsupported OS shows a red warning, disables Next, and hides the link and the extra
			// notes. No Bluetooth check follows.
			if (!ossupport) {
				labelPleaseNote.Text = ResourceStr.win8later;
				if (Common.updateInfo.GetDockPID() == "009C") {
					labelPleaseNote.Text = ResourceStr.win8later1;
				}
				labelPleaseNote.ForeColor = Color.Red;
				buttonNext.Enabled = false;
				buttonNext.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.button_update_disabled;
				linkLabelNote1.Visible = false;
				labelNote2.Visible = false;
				labelNote3.Visible = false;
				labelNote4.Visible = false;
			} else {
				// havebt is checked before bton, so a PC with no adapter always gets the
				// no-Bluetooth message, whatever bton says.
				if (!havebt) {
					HaveNoBt();
				} else {
					if (!bton) {
						NotBTOn();
					} else {
						BTWasReady();
					}
				}
			}
		}

		/// <summary>
		/// A zero-length LinkArea leaves no clickable part, so this text cannot open the settings
		/// applet.
		/// </summary>
		private void HaveNoBt() {

			labelPleaseNote.Text = ResourceStr.noBT;
			
			labelPleaseNote.ForeColor = Color.Red;
			linkLabelNote1.LinkArea = new LinkArea(0, 0);
			linkLabelNote1.Text = ResourceStr.UsePCwithBTv4;
			linkLabelNote1.ForeColor = Color.White;
			
			buttonNext.Enabled = false;
			buttonNext.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.button_update_disabled;
			labelNote2.Visible = false;
			labelNote3.Visible = false;
			labelNote4.Visible = false;
		}

		/// <summary>
		/// Each branch makes only the settings phrase clickable. IndexOf finds where the phrase
		/// starts inside the full sentence; if it starts at character 20 and is 8 long, characters
		/// 20 to 27 become the link.
		/// </summary>
		private void NotBTOn() {
			buttonNext.Enabled = false;
			buttonNext.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.button_update_disabled;
			if (Common.updateInfo.GetDockPID() == "009C") {
				linkLabelNote1.Text = ResourceStr.enableBTconnectivity;
				int startindex = ResourceStr.enableBTconnectivity.IndexOf(ResourceStr.windowsettingstr);
				linkLabelNote1.LinkArea = new LinkArea(startindex, ResourceStr.windowsettingstr.Length);
				linkLabelNote1.ForeColor = Color.White;
				labelPleaseNote.Visible = false;
			} else {
				labelPleaseNote.Text = ResourceStr.enableBT;
				labelPleaseNote.ForeColor = Color.Red;
				if (Common.updateInfo.GetDockPID() == "0F36") {
					linkLabelNote1.Text = ResourceStr.enableBT2;
					int startindex1 = ResourceStr.enableBT2.IndexOf(ResourceStr.btsettinganddevicesstr);
					linkLabelNote1.LinkArea = new LinkArea(startindex1, ResourceStr.btsettinganddevicesstr.Length);
					linkLabelNote1.ForeColor = Color.White;
				} else {

					linkLabelNote1.Text = ResourceStr.enableBT1;
					int startindex = ResourceStr.enableBT1.IndexOf(ResourceStr.windowsettingstr);
					linkLabelNote1.LinkArea = new LinkArea(startindex, ResourceStr.windowsettingstr.Length);
					linkLabelNote1.ForeColor = Color.White;
				}
			}
			labelNote2.Visible = false;
			labelNote3.Visible = false;
			labelNote4.Visible = false;
		}

		/// <summary>
		/// Enables Next and fills the notes. Mouse PID 0248 is tested before any dock PID, so it
		/// wins over the dock cases that follow.
		/// </summary>
		private void BTWasReady() {
			buttonNext.Enabled = true;
			buttonNext.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.button_update_normal;
			labelPleaseNote.Text = ResourceStr.welcomenote;
			labelPleaseNote.ForeColor = Color.White;
			if (Common.updateInfo.GetMousePID() == "0248") {
				linkLabelNote1.Text = ResourceStr.shutdownrazerapps;
				linkLabelNote1.LinkArea = new LinkArea(0, 0);
				linkLabelNote1.ForeColor = Color.White;
				labelNote2.Text = ResourceStr.connectadapter;
				labelNote2.ForeColor = Color.White;
				labelNote3.Visible = false;
				labelNote4.Visible = false;
				labelWelcomeMSG1.Text = ResourceStr.guidemessageforkb;
			} else if (Common.updateInfo.GetDockPID() == "0F2C") {
				linkLabelNote1.Text = ResourceStr.shutdownrazerapps;
				linkLabelNote1.LinkArea = new LinkArea(0, 0);
				linkLabelNote1.ForeColor = Color.White;
				labelNote2.Text = ResourceStr.connectadapter;
				labelNote2.ForeColor = Color.White;
				labelNote3.Visible = false;
				labelNote4.Visible = false;
				labelWelcomeMSG1.Text = ResourceStr.guidemessagefordevice;
			} else if (Common.updateInfo.GetDockPID() == "009C") {
				// Formatted with an empty string, so no product name is filled into the
				// placeholder here.
				linkLabelNote1.Text = string.Format(ResourceStr.ConnectAnotherMouse, "");
				linkLabelNote1.LinkArea = new LinkArea(0, 0);
				linkLabelNote1.ForeColor = Color.White;
				labelWelcomeMSG1.Text = ResourceStr.guidemessagefordevice;
				labelNote2.Text = string.Format(ResourceStr.ConnectAnotherMouse1, Common.updateInfo.GetProductName());
				labelNote2.ForeColor = Color.White;
				labelNote3.Text = ResourceStr.shutdownrazerapps;
				labelNote3.ForeColor = Color.White;
				labelNote4.Text = ResourceStr.connectadapter1;
				labelNote4.ForeColor = Color.White;
			} else if (Common.updateInfo.GetDockPID() == "0F36") {
				labelWelcomeMSG1.Text = ResourceStr.guidemessagefordevice;
				linkLabelNote1.Text = ResourceStr.updateonedevice;
				linkLabelNote1.LinkArea = new LinkArea(0, 0);
				linkLabelNote1.ForeColor = Color.White;
				labelNote2.Text = ResourceStr.shutdownrazerapps1;
				labelNote2.ForeColor = Color.White;
				labelNote3.Text = ResourceStr.connectadapter1;
				labelNote3.ForeColor = Color.White;
				labelNote4.Visible = false;
			} else {
				linkLabelNote1.Text = string.Format(ResourceStr.ConnectAnotherMouse, Common.updateInfo.GetProductName());
				linkLabelNote1.LinkArea = new LinkArea(0, 0);
				linkLabelNote1.ForeColor = Color.White;
				labelWelcomeMSG1.Text = ResourceStr.guidemessageformouse;

				labelNote2.Text = string.Format(ResourceStr.ConnectAnotherMouse1, Common.updateInfo.GetProductName());
				labelNote2.ForeColor = Color.White;
				labelNote3.Text = ResourceStr.shutdownrazerapps;
				labelNote3.ForeColor = Color.White;
				labelNote4.Text = ResourceStr.connectadapter;
				labelNote4.ForeColor = Color.White;
			}
		}

		/// <summary>
		/// The IsBusy guard keeps the wait loop from starting a second time while the first is
		/// still running.
		/// </summary>
		private void linkLabelNote1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			btpair = Process.Start("bthprops.cpl");
			if (!backgroundWorkerCheckBT.IsBusy) {
				backgroundWorkerCheckBT.RunWorkerAsync();
			}
		}

		/// <summary>
		/// Runs off the UI thread and spins until the applet process exits. It then waits 2 s
		/// before completion triggers the state check.
		/// </summary>
		private void backgroundWorkerCheckBT_DoWork(object sender, DoWorkEventArgs e) {
			do {

			} while (!btpair.HasExited);
			System.Threading.Thread.Sleep(2000);
		}

		/// <summary>
		/// Runs on the UI thread. It polls the device up to 10 times with 100 ms pauses, so roughly
		/// 1 s at most, and stops as soon as bton becomes true.
		/// </summary>
		private void backgroundWorkerCheckBT_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			btpair.Dispose();
			btpair = null;

			for (int i = 10; i > 0; i--) {
				device.haveBT(ref havebt, ref bton, ref supportble);
				Logger.getInstance().writeLog(DateTime.Now.ToLongTimeString() + "call havebt ,bton:" + bton.ToString(), 1);
				if (bton) {
					break;
				}
				System.Threading.Thread.Sleep(100);
			}

			// Bluetooth on but no BLE shows a message and leaves the page as it was. Bluetooth
			// still off shows the first sentence of enableBT.
			if (bton) {
				if (!supportble) {
					MessageBox.Show(this, ResourceStr.UsePCwithBTv4);
				} else {
					// HaveNoBt and NotBTOn hid these controls earlier, so they are made visible
					// again before the page is rebuilt.
					labelPleaseNote.Visible = true;
					linkLabelNote1.Visible = true;
					labelNote2.Visible = true;
					labelNote3.Visible = true;
					labelNote4.Visible = true;

					if (!havebt) {
						HaveNoBt();
					} else {
						if (!bton) {
							NotBTOn();
						} else {
							BTWasReady();
						}
					}
				}
			} else {
				// Split('.')[0] keeps the text before the first period. For example, "Turn on
				// Bluetooth. Then retry." becomes "Turn on Bluetooth".
				MessageBox.Show(this, ResourceStr.enableBT.Split('.')[0]);
			}
		}

		/// <summary>
		/// NextPage defaults to Close, so only the services worker's completion moves the flow
		/// forward.
		/// </summary>
		private void FormWelcome_Shown(object sender, EventArgs e) {
			Common.NextPage = PageIndex.Close;
			// factor scales the logo width to the real form width, which is 1.0 at the design
			// width of 730. The header font then shrinks by 1 pt per pass until the header fits
			// left of the logo with a 50 px margin.
			float factor = this.Width / 730f;
			while (labelHeader.Width > this.Width - Common.logowidth * factor - 50) {
				labelHeader.Font = new Font(labelHeader.Font.FontFamily, labelHeader.Font.Size - 1);
			}

			// Puts Next 40 px from the right edge. At width 730 with a 104 px button, X = 730 -
			// 104 - 40 = 586. The (Height - 27) / 2 term adds 7 px for a 41 px tall button.
			buttonNext.Location = new Point(Size.Width - buttonNext.Width - 40, Size.Height - buttonNext.Height - Common.hspacebtnbottom + (buttonNext.Height - 27) / 2);
			// Cancel sits left of Next on the same row, separated by Common.wspacebutton.
			buttonCancel.Location = new Point(buttonNext.Location.X - Common.wspacebutton - buttonCancel.Width, buttonNext.Location.Y);
		}

		private void FormWelcome_MouseDown(object sender, MouseEventArgs e) {
			Trace.WriteLine(string.Format("MouseDown at: {0},{1}.", e.X, e.Y));
			lastPoint = new Point(e.X, e.Y);
		}

		/// <summary>
		/// Only a left-button drag moves the window, and it moves by the same offset the cursor has
		/// moved within the control.
		/// </summary>
		private void FormWelcome_MouseMove(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				this.Left += e.X - lastPoint.X;
				this.Top += e.Y - lastPoint.Y;
			}
		}

		private void FormWelcome_FormClosed(object sender, FormClosedEventArgs e) {
		}

		/// <summary>
		/// Stops the five named services in order on the worker thread, so the UI thread is not
		/// blocked while they stop.
		/// </summary>
		private void backgroundWorkerCloseIxtelinApps_DoWork(object sender, DoWorkEventArgs e) {
			#region Close Synapse

			device.StopSvc("RzActionSvc");
			device.StopSvc("Ixtelin Chroma SDK Server");
			device.StopSvc("Ixtelin Chroma SDK Service");
			device.StopSvc("Ixtelin Game Manager Service");
			device.StopSvc("Ixtelin Synapse Service");

			#endregion
		}

		/// <summary>
		/// Dock PID 0F36 goes to the connect page and every other dock goes to the dongle update
		/// page. Close() then ends this page with that choice stored.
		/// </summary>
		private void backgroundWorkerCloseIxtelinApps_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			if (Common.updateInfo.GetDockPID() == "0F36") {
				Common.NextPage = PageIndex.ConectAtherisMS;
			} else {
				Common.NextPage = PageIndex.DongleUpdate;
			}
			this.Close();

		}

		/// <summary>
		/// Disables Next before starting the worker, and the IsBusy guard stops a second click from
		/// starting it again.
		/// </summary>
		private void buttonNext_Click(object sender, EventArgs e) {
			buttonNext.FlatAppearance.BorderSize = 0;
			buttonNext.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.button_update_disabled;
			buttonNext.Enabled = false;
			if (!backgroundWorkerCloseIxtelinApps.IsBusy) {
				backgroundWorkerCloseIxtelinApps.RunWorkerAsync();
			}
		}

		private void buttonNext_MouseEnter(object sender, EventArgs e) {
			buttonNext.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.button_update_hover;
		}

		private void buttonNext_MouseLeave(object sender, EventArgs e) {
			buttonNext.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.button_update_normal;
		}

		/// <summary>
		/// Restores the sleep setting that Load turned off with PreventSleep, then exits the whole
		/// application rather than moving to another page.
		/// </summary>
		private void buttonCancel_Click(object sender, EventArgs e) {
			buttonCancel.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.button_cancel_clicked;
			Common.RestoreSleep();
			Application.Exit();
		}

		private void buttonCancel_MouseEnter(object sender, EventArgs e) {
			buttonCancel.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.button_cancel_hover;
		}

		private void buttonCancel_MouseLeave(object sender, EventArgs e) {
			buttonCancel.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.button_cancel_normal;
		}
		private void buttonCancel_Enter(object sender, EventArgs e) {
			buttonCancel.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.button_cancel_hover;
		}

		private void buttonCancel_Leave(object sender, EventArgs e) {
			buttonCancel.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.button_cancel_normal;
		}

		private void buttonNext_Enter(object sender, EventArgs e) {
			buttonNext.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.button_update_hover;
		}

		private void buttonNext_Leave(object sender, EventArgs e) {
			buttonNext.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.button_update_normal;
		}


		private void buttonCancel_ChangeUICues(object sender, UICuesEventArgs e) {
		}

		/// <summary>
		/// Focus rectangles start hidden in the designer. The first Tab press turns them on for the
		/// link and both buttons, and they stay on after that.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
			bool r = base.ProcessCmdKey(ref msg, keyData);
			if (keyData == Keys.Tab) {
				linkLabelNote1.ShowFocusRect = true;
				buttonCancel.ShowFocusRect = true;
				buttonNext.ShowFocusRect = true;
			}

			return r;
		}

		/// <summary>
		/// Passes the event to FormWelcome_MouseDown so a drag can start on the button, then shows
		/// the pressed image.
		/// </summary>
		private void buttonCancel_MouseDown(object sender, MouseEventArgs e) {
			FormWelcome_MouseDown(sender, e);
			buttonCancel.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.button_cancel_clicked;
		}

		private void buttonNext_MouseDown(object sender, MouseEventArgs e) {
			FormWelcome_MouseDown(sender, e);
			buttonNext.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.button_update_click;
		}

		private void buttonNext_MouseMove(object sender, MouseEventArgs e) {
			FormWelcome_MouseMove(sender, e);
		}
	}
}
