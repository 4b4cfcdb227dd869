/*
 * Shows device-specific Bluetooth pairing instructions while a background worker polls for a
 * paired device exposing a known GATT service until a handshake succeeds. Load picks the
 * background image, texts and layout from the dock PID and starts the worker. The worker fills the
 * shared Common service and characteristic fields and enables Next through a UI-thread marshal.
 * Shown sets Common.NextPage to Close as the default, and the Next and Skip buttons overwrite it
 * just before closing, so Common.NextPage holds the chosen page once the form is gone. The form is
 * borderless and is dragged with the mouse handlers wired to it and to most of its child controls.
 */
#pragma warning disable IDE1006 // Naming Styles

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Windows.Storage.Streams;

namespace AtherisCustomerFWU
{
    public partial class ConectAtherisMS : Form
    {
        /// <summary>
        /// Cursor position at the last mouse press, in the pressed control's coordinates; MouseMove
        /// uses it as the anchor for dragging the form.
        /// </summary>
        Point lastPoint;
        /// <summary>
        /// Device handed in by the constructor.
        /// </summary>
        DeviceInterface device;
        /// <summary>
        /// Handle of the control-panel process started from the link label.
        /// </summary>
        Process btpair;

        /// <summary>
        /// Stores the device before InitializeComponent builds the controls.
        /// </summary>
        public ConectAtherisMS(DeviceInterface device)
        {
            this.device = device;
            InitializeComponent();
        }



        /// <summary>
        /// Runs before the form is shown and before Shown. Next starts disabled with the disabled
        /// image and stays so until the worker completes a handshake.
        /// </summary>
        private void ConectAtherisMS_Load(object sender, EventArgs e)
        {
            // Turns on double buffering and user painting so the stretched background image and
            // transparent controls redraw without flicker.
            DoubleBuffered = true;
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);

            buttonCancel.ForeColor = Common.btnfontcolor;

            // The title resource is a format string whose placeholder takes the product name; both
            // are upper-cased, and the window Text copies the result.
            labelHeader.Text = String.Format(ResourceStr.Title.ToUpper(), Common.updateInfo.GetProductName().ToUpper());
            Text = labelHeader.Text;
            labelHeader.ForeColor = Common.greendarktheme;
            buttonNext.Enabled = false;
            buttonNext.BackgroundImage = AtherisCustomerFWU.Properties.Resources.button_update_disabled;

            // The IsBusy guard keeps a second RunWorkerAsync from throwing if Load ever runs while
            // a search is still in progress.
            if (!backgroundWorkerCheckMSconn.IsBusy)
            {
                backgroundWorkerCheckMSconn.RunWorkerAsync();
            }

            buttonCancel.Text = ResourceStr.skip;
            buttonNext.Text = ResourceStr.next;

            // Each dock PID branch sets its own background, instruction texts and control
            // positions. Most branches shift designer positions by a fixed offset, so the offsets
            // stack on top of the designer values in the Designer file.
            if (Common.updateInfo.GetDockPID() == "0249")
            {
                BackgroundImage = AtherisCustomerFWU.Properties.Resources.connprotype;
                labelswitchtobt.Text = ResourceStr.switchkbtobt;
                labelswitchtobt.Location = new Point(labelswitchtobt.Location.X, labelswitchtobt.Location.Y - 10);
                rtbenterpairingmode.Text = ResourceStr.kbenterpairingmode;
                rtbenterpairingmode.Location = new Point(rtbenterpairingmode.Location.X, rtbenterpairingmode.Location.Y - 10);
                linkLabelopenbtsetting.Text = ResourceStr.openbtsetting + ResourceStr.pairProtype;
                // The clickable part of the link is found by locating the sub-phrase inside the
                // full text, so only that phrase is underlined as a link and not the whole
                // sentence.
                int greenfrompos = linkLabelopenbtsetting.Text.IndexOf(ResourceStr.btsettingstr);
                linkLabelopenbtsetting.LinkArea = new LinkArea(greenfrompos, ResourceStr.btsettingstr.Length);
                linkLabelopenbtsetting.Location = new Point(linkLabelopenbtsetting.Location.X, linkLabelopenbtsetting.Location.Y - 20);
                labelPairAtheris.Text = ResourceStr.protypepaired;
                labelPairAtheris.Location = new Point(labelPairAtheris.Location.X, labelPairAtheris.Location.Y - 20);
            }
            else if (Common.updateInfo.GetDockPID() == "0F2C")
            {
                // This branch shows the plain label in place of the rich text box, but still sets
                // the rich text box text and position.
                rtbenterpairingmode.Visible = false;
                labelenterpairingmode.Visible = true;
                labelswitchtobt.Text = ResourceStr.poweronARGBController;
                labelswitchtobt.Location = new Point(labelswitchtobt.Location.X, labelswitchtobt.Location.Y - 10);
                rtbenterpairingmode.Text = ResourceStr.enterARGBControllerpairingmode;
                rtbenterpairingmode.Location = new Point(rtbenterpairingmode.Location.X, rtbenterpairingmode.Location.Y - 10);
                labelenterpairingmode.Text = ResourceStr.enterARGBControllerpairingmode;
                labelenterpairingmode.Location = new Point(labelenterpairingmode.Location.X, labelenterpairingmode.Location.Y - 10);
                rtbselectdevice.Visible = true;
                rtbselectdevice.ForeColor = Color.White;
                // The device name is inserted into the format string and then found again by
                // IndexOf, so the bold range covers exactly the inserted name.
                rtbselectdevice.Text = String.Format(ResourceStr.openbtsettingandselectdevice, ResourceStr.glitterwirelessblename) + "                              ";
                rtbselectdevice.SelectionStart = rtbselectdevice.Text.IndexOf(ResourceStr.glitterwirelessblename);
                rtbselectdevice.SelectionLength = ResourceStr.glitterwirelessblename.Length;
                // Setting SelectionFont applies bold only to the current selection. SelectAll
                // afterwards leaves the whole text selected without changing the formatting.
                rtbselectdevice.SelectionFont = new Font(rtbselectdevice.Font, FontStyle.Bold);
                rtbselectdevice.SelectAll();
                // The select-device text takes the link label's current spot, and the link label
                // is then moved 20 pixels lower.
                rtbselectdevice.Location = new Point(linkLabelopenbtsetting.Location.X, linkLabelopenbtsetting.Location.Y);
                linkLabelopenbtsetting.Text = ResourceStr.btsettinganddevices;
                int greenfrompos = linkLabelopenbtsetting.Text.IndexOf(ResourceStr.btsettinganddevicesstr);
                linkLabelopenbtsetting.LinkArea = new LinkArea(greenfrompos, ResourceStr.btsettinganddevicesstr.Length);
                linkLabelopenbtsetting.Location = new Point(linkLabelopenbtsetting.Location.X, linkLabelopenbtsetting.Location.Y + 20);
                labelPairAtheris.Text = ResourceStr.glitterwirelesspaired;
                labelPairAtheris.Location = new Point(labelPairAtheris.Location.X, labelPairAtheris.Location.Y - 20);
                BackgroundImage = AtherisCustomerFWU.Properties.Resources.connectchromaARGBWireless;
            }
            else if (Common.updateInfo.GetDockPID() == "009C")
            {
                BackgroundImage = AtherisCustomerFWU.Properties.Resources.conndav2xhypermouse;
                labelswitchtobt.Text = ResourceStr.switchslideretobt;
                rtbenterpairingmode.Visible = true;
                rtbenterpairingmode.ForeColor = Color.White;
                // Two phrases are inserted into the pairing text, and each is selected and made
                // bold in turn; the second selection replaces the first, so both phrases end up
                // bold.
                rtbenterpairingmode.Text = string.Format(ResourceStr.enterpairingmousemode, ResourceStr.twosidebuttons, ResourceStr.twoDPIbuttons);
                rtbenterpairingmode.SelectionStart = rtbenterpairingmode.Text.IndexOf(ResourceStr.twosidebuttons);
                rtbenterpairingmode.SelectionLength = ResourceStr.twosidebuttons.Length;
                rtbenterpairingmode.SelectionFont = new Font(rtbenterpairingmode.Font, FontStyle.Bold);
                rtbenterpairingmode.SelectionStart = rtbenterpairingmode.Text.IndexOf(ResourceStr.twoDPIbuttons);
                rtbenterpairingmode.SelectionLength = ResourceStr.twoDPIbuttons.Length;
                rtbenterpairingmode.SelectionFont = new Font(rtbenterpairingmode.Font, FontStyle.Bold);
                rtbselectdevice.Visible = true;
                rtbselectdevice.ForeColor = Color.White;
                rtbselectdevice.Text = String.Format(ResourceStr.openbtsettingandselectdevice, "DA V2 X") + "                              ";
                rtbselectdevice.SelectionStart = rtbselectdevice.Text.IndexOf("DA V2 X");
                rtbselectdevice.SelectionLength = "DA V2 X".Length;
                rtbselectdevice.SelectionFont = new Font(rtbselectdevice.Font, FontStyle.Bold);
                rtbselectdevice.SelectAll();
                rtbselectdevice.Location = new Point(linkLabelopenbtsetting.Location.X, linkLabelopenbtsetting.Location.Y);
                linkLabelopenbtsetting.Text = ResourceStr.btsettinganddevices;
                int greenfrompos = linkLabelopenbtsetting.Text.IndexOf(ResourceStr.btsettinganddevicesstr);
                linkLabelopenbtsetting.LinkArea = new LinkArea(greenfrompos, ResourceStr.btsettinganddevicesstr.Length);
                linkLabelopenbtsetting.Location = new Point(linkLabelopenbtsetting.Location.X, linkLabelopenbtsetting.Location.Y + 20);
                labelPairAtheris.Text = ResourceStr.pairedmouse;
            }
            else if (Common.updateInfo.GetDockPID() == "0F36") //chroma Pillow
            {
                BackgroundImage = AtherisCustomerFWU.Properties.Resources.connchromapillow;
                buttonCancel.Text = ResourceStr.cancel;
                labelswitchtobt.Text = ResourceStr.connectpower;
                rtbenterpairingmode.Text = ResourceStr.poweroffandpoweron;
                // p1 is the link label's spot raised 20 pixels and p2 is the pair label's original
                // spot. Both are captured before any control moves, so the three controls swap
                // places: the pair label goes to p1, the select-device text to p2, and the link
                // label to 45 pixels below p2.
                var p1= new Point(linkLabelopenbtsetting.Location.X, linkLabelopenbtsetting.Location.Y-20);
                var p2 = new Point(labelPairAtheris.Location.X, labelPairAtheris.Location.Y );
                labelPairAtheris.Text = ResourceStr.enterheadcushionpairmode;
                labelPairAtheris.Location = p1;
                rtbselectdevice.Visible = true;
                // Made taller than its designer height of 63 so its longer text fits.
                rtbselectdevice.Size = new Size(383, 75);
                rtbselectdevice.ForeColor = Color.White;
                rtbselectdevice.Text = ResourceStr.openbtsettingandselectdevice1;
                rtbselectdevice.SelectionStart = rtbselectdevice.Text.IndexOf("Ixtelin Head Cushion Chroma");
                rtbselectdevice.SelectionLength = "Ixtelin Head Cushion Chroma".Length;
                rtbselectdevice.SelectionFont = new Font(rtbselectdevice.Font, FontStyle.Bold);
                rtbselectdevice.SelectAll();
                rtbselectdevice.Location=p2;
                linkLabelopenbtsetting.Text = ResourceStr.btsettinganddevices;
                int greenfrompos = linkLabelopenbtsetting.Text.IndexOf(ResourceStr.btsettinganddevicesstr);
                linkLabelopenbtsetting.LinkArea = new LinkArea(greenfrompos, ResourceStr.btsettinganddevicesstr.Length);
                linkLabelopenbtsetting.Location = new Point(p2.X, p2.Y+45);
            }
            else
            {
                // The default texts apply to every other dock PID, and the nested checks below
                // change only the background, and in one case the pairing text, for some of them.
                labelswitchtobt.Text =ResourceStr.switchmousetobt;
                rtbenterpairingmode.Text = ResourceStr.enterpairingmode;
                linkLabelopenbtsetting.Text = ResourceStr.openbtsetting;
                // The offset is taken from the resource string itself, which is the same text just
                // assigned to the link label.
                int greenfrompos = ResourceStr.openbtsetting.IndexOf(ResourceStr.btsettingstr);
                linkLabelopenbtsetting.LinkArea = new LinkArea(greenfrompos, ResourceStr.btsettingstr.Length);
                if (Common.updateInfo.GetDockPID() == "0083")
                {
                    BackgroundImage = AtherisCustomerFWU.Properties.Resources.connbasiliskxmouse;
                    labelPairAtheris.Text = ResourceStr.pairbasiliskx;
                }
                else if (Common.updateInfo.GetDockPID() == "0062")
                {
                    BackgroundImage = AtherisCustomerFWU.Properties.Resources.connatherismouse;
                    // The pair format string takes a device name and a count, which differ per
                    // dock PID.
                    labelPairAtheris.Text = String.Format(ResourceStr.pairatheris, "Ixtelin Atheris", "5");
                }
                else if (Common.updateInfo.GetDockPID() == "0094")
                {
                    BackgroundImage = AtherisCustomerFWU.Properties.Resources.connorochiv2mouse;
                    labelPairAtheris.Text = String.Format(ResourceStr.pairatheris, "Orochi V2", "2");
                }
                else if (Common.updateInfo.GetDockPID() == "009A")
                {
                    rtbenterpairingmode.Text = ResourceStr.enteralmapairingmode;
                    BackgroundImage = AtherisCustomerFWU.Properties.Resources.connorochiv2mouse;
                    labelPairAtheris.Text = String.Format(ResourceStr.pairatheris, "ProClick M", "3");
                }
            }
        }
        /// <summary>
        /// Picks the page that follows Skip. For mouse PID "0F36" the wizard closes, and for all
        /// others it goes to the summary page. Close then fires FormClosed, which stops the worker.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (Common.updateInfo.GetMousePID() == "0F36")
            {
                Common.NextPage = PageIndex.Close;
            }
            else
            {
                Common.NextPage = PageIndex.FormSummary;
            }
            Close();
        }
        /// <summary>
        /// Reached only after the worker has enabled Next. The shared reconnect flag decides
        /// between going straight to the mouse update page and the add-DFU page.
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            buttonNext.BackgroundImage = AtherisCustomerFWU.Properties.Resources.button_update_click;
            if (Common.reconnect)
            {
                Common.NextPage = PageIndex.MouseUpdate;
            }
            else
            {
                Common.NextPage = PageIndex.AddDfuMS;
            }
            Close();
        }
        private void buttonCancel_MouseEnter(object sender, EventArgs e)
        {
            buttonCancel.BackgroundImage = AtherisCustomerFWU.Properties.Resources.button_cancel_hover;
        }
        private void buttonCancel_MouseLeave(object sender, EventArgs e)
        {
            buttonCancel.BackgroundImage = AtherisCustomerFWU.Properties.Resources.button_cancel_normal;
        }
        private void buttonNext_MouseEnter(object sender, EventArgs e)
        {
            buttonNext.BackgroundImage = AtherisCustomerFWU.Properties.Resources.button_update_hover;
        }
        private void buttonNext_MouseLeave(object sender, EventArgs e)
        {
            buttonNext.BackgroundImage = AtherisCustomerFWU.Properties.Resources.button_update_normal;
        }

        /// <summary>
        /// Also called from the button MouseDown handlers so a press on a button starts a drag as
        /// well.
        /// </summary>
        private void ConectAtherisMS_MouseDown(object sender, MouseEventArgs e)
        {
            Trace.WriteLine(string.Format("MouseDown at: {0},{1}.", e.X, e.Y));
            lastPoint = new Point(e.X, e.Y);
        }

        /// <summary>
        /// Moves the form by how far the cursor moved from the press point. For example, a press at
        /// (100, 50) and a move to (110, 45) add 10 to Left and subtract 5 from Top. The anchor is
        /// not updated, since the control moves with the cursor.
        /// </summary>
        private void ConectAtherisMS_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Left += e.X - lastPoint.X;
                Top += e.Y - lastPoint.Y;
            }
        }
        /// <summary>
        /// Virtual-key code of Caps Lock, passed to keybd_event.
        /// </summary>
        const byte vk_caps = 0x14;
        const uint KEYEVENTF_EXTENDEDKEY = 0x0001;
        const uint KEYEVENTF_KEYUP = 0x0002;
        [DllImport("user32.dll")]
        static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);
        /// <summary>
        /// Synthesises a press and a release of Caps Lock, which toggles it off. It does this only
        /// when it is on, so calling it with Caps Lock already off does nothing.
        /// </summary>
        private void TurnOffCAPSLOCK()
        {
            if (Control.IsKeyLocked(Keys.CapsLock))
            {
                keybd_event(vk_caps, 0x45, KEYEVENTF_EXTENDEDKEY, UIntPtr.Zero);
                keybd_event(vk_caps, 0x45, KEYEVENTF_EXTENDEDKEY | KEYEVENTF_KEYUP, UIntPtr.Zero);
            }
        }
        /// <summary>
        /// Looks for a paired device exposing the vendor GATT service whose Id contains the mouse
        /// PID. It then sets up the read and write characteristics and enables Next. It waits for
        /// each Bluetooth call, so the worker stays busy until the search ends, and closing the page
        /// ends the search.
        /// </summary>
        private void backgroundWorkerCheckMSconn_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Cleared on entry so a connection flag left over from an earlier search does not
            // count as success.
            Common.mouseconn = false;
            var deviceId = "";
            // The loop polls every 100 ms until a successful handshake or until the page is closed.
            // An empty result just clears mouseconn and tries again.
            while (!backgroundWorkerCheckMSconn.CancellationPending)
            {
                // Blocks the worker thread until Windows returns all device entries that expose
                // the service with this UUID.
                var razerdevices = Windows.Devices.Enumeration.DeviceInformation.FindAllAsync(Windows.Devices.Bluetooth.GenericAttributeProfile.GattDeviceService.GetDeviceSelectorFromUuid(Common.razerserviceguid)).GetAwaiter().GetResult();
                if (razerdevices.Count > 0)
                {
                    int index = 0;
                    foreach (var device in razerdevices)
                    {
                        deviceId = device.Id;
                        // Only the Id is upper-cased, so the match succeeds only if the mouse PID
                        // string is itself given in upper case.
                        if (deviceId.ToUpper().Contains(Common.updateInfo.GetMousePID()))
                        {
                            if (Common.updateInfo.GetDockPID() == "0249")
                            {
                                // For dock PID "0249", Caps Lock is switched off as soon as a
                                // matching device is found, before the connection is attempted.
                                TurnOffCAPSLOCK();
                            }
                            // Takes the 12 hex characters just before the first '#' after "PID"
                            // and adds 1 to form the DFU address. For example, "0000000000FF"
                            // parses to 255, so SetDFUMac receives 256.
                            index = deviceId.IndexOf('#', deviceId.ToUpper().IndexOf("PID")) - 12;
                            Common.SetDFUMac(Convert.ToUInt64(deviceId.Substring(index, 12), 16) + 1);
                            // Common.Service is shared with other pages, so the previous service
                            // object is disposed before it is replaced.
                            if (Common.Service != null)
                            {
                                Common.Service.Dispose();
                            }

                            Common.Service = Windows.Devices.Bluetooth.GenericAttributeProfile.GattDeviceService.FromIdAsync(device.Id).GetAwaiter().GetResult();
                            if (Common.Service != null)
                            {
                                try
                                {
                                    // Only the first characteristic with each UUID is used. If
                                    // none is found, the shared field keeps its previous value.
                                    IReadOnlyList<Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristic> wrCharacteristics = Common.Service.GetCharacteristics(Common.razerwrCharacteristicguid);
                                    if (wrCharacteristics.Count > 0)
                                    {
                                        Common.wrCharacteristic = wrCharacteristics[0];
                                    }
                                    IReadOnlyList<Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristic> rdCharacteristics = Common.Service.GetCharacteristics(Common.razerrdCharacteristicguid);
                                    if (rdCharacteristics.Count > 0)
                                    {
                                        Common.rdCharacteristic = rdCharacteristics[0];
                                    }

                                    // The descriptor is first reset to None and then, after a
                                    // one-second wait, set to Notify. Only the status of the
                                    // Notify write decides whether the handshake goes on.
                                    Common.rdCharacteristic.WriteClientCharacteristicConfigurationDescriptorAsync(Windows.Devices.Bluetooth.GenericAttributeProfile.GattClientCharacteristicConfigurationDescriptorValue.None).GetAwaiter().GetResult();
                                    Thread.Sleep(1000);
                                    var status = Common.rdCharacteristic.WriteClientCharacteristicConfigurationDescriptorAsync(Windows.Devices.Bluetooth.GenericAttributeProfile.GattClientCharacteristicConfigurationDescriptorValue.Notify).GetAwaiter().GetResult();
                                    if (status == Windows.Devices.Bluetooth.GenericAttributeProfile.GattCommunicationStatus.Success)
                                    {
                                        // The eight-byte command is sent with WriteWithResponse,
                                        // and only after notifications are on. Next is enabled and
                                        // mouseconn set once the mouse has taken the write; else
                                        // the next pass tries again.
                                        DataWriter datawriter = new DataWriter();
                                        byte[] writedata = new byte[8] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x81, 0x00, 0x00 };
                                        datawriter.WriteBytes(writedata);
                                        var valuewrite = Common.wrCharacteristic.WriteValueAsync(datawriter.DetachBuffer(), Windows.Devices.Bluetooth.GenericAttributeProfile.GattWriteOption.WriteWithResponse).GetAwaiter().GetResult();
                                        if (valuewrite == Windows.Devices.Bluetooth.GenericAttributeProfile.GattCommunicationStatus.Success)
                                        {
                                            EnableMyButton(buttonNext, true, AtherisCustomerFWU.Properties.Resources.button_update_normal);
                                            Common.mouseconn = true;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // Clears all three shared fields together, so no other
                                        // page finds a service without its characteristics, or
                                        // characteristics of a disposed service.
                                        Common.Service.Dispose();
                                        Common.Service = null;
                                        Common.wrCharacteristic = null;
                                        Common.rdCharacteristic = null;
                                    }
                                }
                                catch (Exception)
                                {
                                    // Any exception during setup or the handshake resets the
                                    // shared state the same way, and the search goes on with the
                                    // next device or the next pass.
                                    Common.Service.Dispose();
                                    Common.Service = null;
                                    Common.wrCharacteristic = null;
                                    Common.rdCharacteristic = null;
                                }
                            }
                        }
                    }
                    // The inner break only leaves the foreach. This check ends the polling loop,
                    // so the worker finishes after the first successful handshake.
                    if (Common.mouseconn)
                    {
                        break;
                    }
                }
                else
                {
                    Common.mouseconn = false;
                }
               
                Thread.Sleep(100);
            }
        }
        private void linkLabelopenbtsetting_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the Windows Bluetooth settings panel so the user can pair the device while the
            // worker keeps polling.
            btpair=Process.Start("bthprops.cpl");
        }

        private void ConectAtherisMS_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Only requests cancellation. The worker sees it at the top of its next pass, so a
            // pass in progress, including its Bluetooth calls and sleeps, runs to completion.
            backgroundWorkerCheckMSconn.CancelAsync();
        }

        private void ConectAtherisMS_Shown(object sender, EventArgs e)
        {
            // Default outcome if the form is closed any other way than through the two buttons,
            // which overwrite it before closing.
            Common.NextPage = PageIndex.Close;
            // Scale factor against the designer width of 730. At a width of 730 it is 1, so the
            // header must be narrower than 680 minus the logo width.
            var y = Width / 730f;
            // The header is AutoSize, so its Width shrinks as the font shrinks by one point per
            // pass until it fits beside the logo.
            while (labelHeader.Width > Width - Common.logowidth * y - 50)
            {
                labelHeader.Font = new Font(labelHeader.Font.FontFamily, labelHeader.Font.Size - 1);
            }
            // Puts Next 40 pixels from the right edge and centres it on a 27-pixel row above the
            // bottom margin. With a width of 730 and a 104-by-41 button, X is 586 and the vertical
            // adjustment is (41 - 27) / 2 = 7.
            buttonNext.Location = new Point(Size.Width - buttonNext.Width - 40, Size.Height - buttonNext.Height - Common.hspacebtnbottom + (buttonNext.Height - 27) / 2);
            // Skip sits to the left of Next on the same row, separated by the shared button
            // spacing.
            buttonCancel.Location = new Point(buttonNext.Location.X - Common.wspacebutton - buttonCancel.Width, buttonNext.Location.Y);
        }

        /// <summary>
        /// Focus rectangles start hidden on these three controls and are turned on at the first
        /// Tab, so they appear only once the keyboard is used; nothing here turns them off again.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            bool result = base.ProcessCmdKey(ref msg, keyData);

            if (keyData == Keys.Tab)
            {
                linkLabelopenbtsetting.ShowFocusRect = true;
                buttonCancel.ShowFocusRect = true;
                buttonNext.ShowFocusRect = true;
            }
            return result;
        }
        
        /// <summary>
        /// Starts a possible form drag and shows the pressed image. MouseLeave or Leave restores
        /// the normal image.
        /// </summary>
        private void buttonCancel_MouseDown(object sender, MouseEventArgs e)
        {
            ConectAtherisMS_MouseDown(sender, e);
            buttonCancel.BackgroundImage = AtherisCustomerFWU.Properties.Resources.button_cancel_clicked;
        }

        private void buttonNext_MouseDown(object sender, MouseEventArgs e)
        {
            ConectAtherisMS_MouseDown(sender, e);
            buttonNext.BackgroundImage = AtherisCustomerFWU.Properties.Resources.button_update_click;
        }
        private void buttonCancel_Enter(object sender, EventArgs e)
        {
            buttonCancel.BackgroundImage = AtherisCustomerFWU.Properties.Resources.button_cancel_hover;
        }
        private void buttonCancel_Leave(object sender, EventArgs e)
        {
            buttonCancel.BackgroundImage = AtherisCustomerFWU.Properties.Resources.button_cancel_normal;
        }
        private void buttonNext_Enter(object sender, EventArgs e)
        {
            buttonNext.BackgroundImage = AtherisCustomerFWU.Properties.Resources.button_update_hover;
        }
        private void buttonNext_Leave(object sender, EventArgs e)
        {
            buttonNext.BackgroundImage = AtherisCustomerFWU.Properties.Resources.button_update_normal;
        }
        /// <summary>
        /// Delegate type for marshalling EnableMyBTN onto the UI thread through Control.Invoke.
        /// </summary>
        private delegate void EnableCtrldelegate(CustomerFirmwareUpdater.MyButton ctrl, bool enable, Image img);

        /// <summary>
        /// Runs on the UI thread and sets both the enabled state and the background image.
        /// </summary>
        private void EnableMyBTN(CustomerFirmwareUpdater.MyButton ctrl, bool enable, Image img)
        {
            ctrl.Enabled = enable;
            ctrl.BackgroundImage = img;
        }
        /// <summary>
        /// Called from the worker thread, where InvokeRequired is true, so the call blocks until
        /// the UI thread has run EnableMyBTN. When already on the UI thread, only Enabled changes
        /// and the image is left as it is.
        /// </summary>
        private void EnableMyButton(CustomerFirmwareUpdater.MyButton ctrl, bool enable, Image img)
        {
            if (ctrl.InvokeRequired)
            {
                EnableCtrldelegate efunc = new EnableCtrldelegate(EnableMyBTN);
                ctrl.Invoke(efunc, new object[] { ctrl, enable, img });
            }
            else
                ctrl.Enabled = enable;
        }
    }
}
