/*
 * Shows how to remove a previously paired Bluetooth device and then, on Next, looks for a matching
 * GATT service and decides which page comes next. Results go through static fields on Common:
 * NextPage, Service, wrCharacteristic, rdCharacteristic, mouseconn and the address passed to
 * SetDFUMac. Shown sets NextPage to Close, so it stays Close unless Skip sets FormSummary or Next
 * sets AddDfuMS or ConectAtherisMS. The window has no border, so mouse down and move handlers on
 * the form, header and buttons let the user drag it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CustomerFirmwareUpdater;
using System.Drawing;

namespace AtherisCustomerFWU
{
    public partial class RemoveDevice : Form
    {
        /// <summary>
        /// Where the last press happened, relative to the control that was pressed; MouseMove
        /// shifts the form by how far the pointer has moved from it.
        /// </summary>
        private Point lastPoint;
        DeviceInterface device;
        /// <summary>
        /// Matches EnableMyBTN so that call can be sent to the UI thread with Invoke.
        /// </summary>
        private delegate void EnableCtrldelegate(MyButton ctrl, bool enable, Image img);

        /// <summary>
        /// Holds the Process returned when the Bluetooth link is clicked.
        /// </summary>
        System.Diagnostics.Process btpair;
        private void EnableMyBTN(MyButton ctrl, bool enable, Image image) 
        {
            ctrl.Enabled = enable;
            ctrl.BackgroundImage = image;
        }
        /// <summary>
        /// Off the UI thread, this sends the call to EnableMyBTN, which sets both Enabled and the
        /// image. On the UI thread, only Enabled is set and img is ignored.
        /// </summary>
        private void EnableMyButton(MyButton ctrl, bool enable, Image img)
        {
            if (ctrl.InvokeRequired)
            {
                EnableCtrldelegate d = new EnableCtrldelegate(EnableMyBTN);
                ctrl.Invoke(d, new object[] { ctrl, enable, img });
            }
            else
            {
                ctrl.Enabled = enable;
            }
        }
  

        /// <summary>
        /// Keeps the given device before building the controls; nothing else in this form reads it.
        /// </summary>
        public RemoveDevice(DeviceInterface device)
        {
            this.device = device;
            InitializeComponent();            
        }


        private void RemoveDevice_Load(object sender, EventArgs e)
        {
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);

            if (Common.fordummy)
            {
                // ResourceStr.Title is upper-cased and used as a format string, with the
                // upper-cased product name as its argument; dummy builds add "(DUMMY)" to the
                // name.
                labelHeader.Text = string.Format(ResourceStr.Title.ToUpper(), Common.updateInfo.GetProductName().ToUpper() + "(DUMMY)");
            }
            else
            {
                labelHeader.Text = string.Format(ResourceStr.Title.ToUpper(), Common.updateInfo.GetProductName().ToUpper());
            }
            BackgroundImage = Properties.Resources.removal;
            labelHeader.ForeColor = Common.greendarktheme;

            buttonCancel.ForeColor = Common.btnfontcolor;
            buttonNext.ForeColor = Common.btnfontcolor;

            buttonCancel.Text = ResourceStr.skip;
            buttonNext.Text = ResourceStr.next;
            // The window caption matches the header text.
            Text = labelHeader.Text;
            labelpreviouslyconnected.Text = ResourceStr.previouslyconnected;
            labelremovedevice.Text = ResourceStr.removedevice; 
            labelremovedevicefromapp.Text = ResourceStr.removedevicefromapp;

            linkLabelBT.Text = ResourceStr.btsettinganddevices;

            // The link covers only the substring inside the full text. Example: in "Open Bluetooth
            // & other devices" with the substring "Bluetooth", index is 5 and length is 9, so only
            // that word can be clicked.
            int index = ResourceStr.btsettinganddevices.IndexOf(ResourceStr.btsettinganddevicesstr);
            linkLabelBT.LinkArea = new LinkArea(index, ResourceStr.btsettinganddevicesstr.Length);

        }


        /// <summary>
        /// NextPage is set before the form closes, replacing the Close value set in Shown.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Common.NextPage = PageIndex.FormSummary;
            Common.CloseWinForm(this);                   
        }
        private async void buttonNext_Click(object sender, EventArgs e)
        {
            // The button stays disabled through every await below, so it can't be clicked again
            // until the search is done.
            buttonNext.Enabled = false;
            buttonNext.BackgroundImage = Properties.Resources.button_update_click;

            // Finds every GATT service that has the service UUID in Common, whatever device it is
            // on.
            Windows.Devices.Enumeration.DeviceInformationCollection ixtelinService = await Windows.Devices.Enumeration.DeviceInformation.FindAllAsync(Windows.Devices.Bluetooth.GenericAttributeProfile.GattDeviceService.GetDeviceSelectorFromUuid(Common.razerserviceguid));
            int index = 0;
            string id="";
            if (ixtelinService.Count > 0)
            {
                for (int i = 0; i < ixtelinService.Count; i++)
                {
                    id = ixtelinService[i].Id;
                    id = id.ToUpper();
                    // The id is upper-cased first, so the VID and PID strings match only if they
                    // are upper case too.
                    if (id.Contains(Common.updateInfo.GetMouseVID()) && id.Contains(Common.updateInfo.GetMousePID()))
                    {
                        // The 12 characters just before the first '#' after "PID" are read as a
                        // hex address. Example: "AABBCCDDEEFF" gives 0xAABBCCDDEEFF, and SetDFUMac
                        // gets 0xAABBCCDDEF00.
                        index = id.IndexOf('#', id.IndexOf("PID")) - 12;
                        Common.SetDFUMac(Convert.ToUInt64(id.Substring(index, 12), 16) + 1);
                        Common.Service = await Windows.Devices.Bluetooth.GenericAttributeProfile.GattDeviceService.FromIdAsync(ixtelinService[i].Id);

                        if (Common.Service != null)
                        {
                            try
                            {

                                // Only the first characteristic for each UUID is kept. If none is
                                // found, the Common field keeps whatever value it had before.
                                var characteristics = Common.Service.GetCharacteristics(Common.razerwrCharacteristicguid);
                                if (characteristics.Count > 0)
                                {
                                    Common.wrCharacteristic = characteristics[0];
                                }
                                IReadOnlyList<Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristic> readcharacteristics = Common.Service.GetCharacteristics(Common.razerrdCharacteristicguid);
                                if (readcharacteristics.Count > 0)
                                {
                                    Common.rdCharacteristic = readcharacteristics[0];
                                }
                                // The descriptor is set to None, then after a one-second wait set
                                // to Notify. Only the second status is checked. Sleep blocks the
                                // thread, which after an await in this handler is the UI thread.
                                var status = await Common.rdCharacteristic.WriteClientCharacteristicConfigurationDescriptorAsync(
                                                                    Windows.Devices.Bluetooth.GenericAttributeProfile.GattClientCharacteristicConfigurationDescriptorValue.None);
                                System.Threading.Thread.Sleep(1000);
                                status = await Common.rdCharacteristic.WriteClientCharacteristicConfigurationDescriptorAsync(
                                                                     Windows.Devices.Bluetooth.GenericAttributeProfile.GattClientCharacteristicConfigurationDescriptorValue.Notify);

                                if (status == Windows.Devices.Bluetooth.GenericAttributeProfile.GattCommunicationStatus.Success)
                                {
                                    Windows.Storage.Streams.DataWriter writer = new Windows.Storage.Streams.DataWriter();

                                    byte Rid = 0x00;
                                    byte Ord1 = 0x00;
                                    byte Ord2 = 0x00;
                                    byte Ord3 = 0x00;
                                    byte Ord4 = 0x00;
                                    byte TP = 0x81;
                                    byte Rd = 0x00;
                                    byte param1 = 0x00;

                                    // This sends an eight-byte command through the write
                                    // characteristic. Its only nonzero byte is 0x81 at offset 5.
                                    // Only a write that the mouse takes sets mouseconn.
                                    writer.WriteBytes(new byte[] { Rid, Ord1, Ord2, Ord3, Ord4, TP, Rd, param1 });
                                    // DetachBuffer hands the writer's bytes over as the value to
                                    // write.
                                    var resultwr = await Common.wrCharacteristic.WriteValueAsync(writer.DetachBuffer());

                                    if (resultwr == Windows.Devices.Bluetooth.GenericAttributeProfile.GattCommunicationStatus.Success)
                                    {
                                        Common.mouseconn = true;
                                        // Stops at the first device that matches and takes the
                                        // command, so any later matching entries are ignored.
                                        break;
                                    }
                                }
                                else
                                {
                                    // If notifications can't be turned on, the service is disposed
                                    // and the shared fields are cleared so later pages don't use
                                    // them. The loop then goes on to the next entry.
                                    Common.Service.Dispose();
                                    Common.Service = null;
                                    Common.wrCharacteristic = null;
                                    Common.rdCharacteristic = null;
                                }
                               
                            }
                            catch (Exception)
                            {
                                // Any exception in the block above gets the same cleanup as a
                                // failed notify setup.
                                Common.Service.Dispose();
                                Common.Service = null;
                                Common.wrCharacteristic = null;
                                Common.rdCharacteristic = null;
                            }
                        }
                    }
                }
            }
            // mouseconn is never cleared here, so a true value set earlier also leads to AddDfuMS.
            if (Common.mouseconn)
            {

                Common.NextPage = PageIndex.AddDfuMS;
            }
            else
            {
                Common.NextPage = PageIndex.ConectAtherisMS;
            }
            // The button is restored before Close so it looks normal if the form is shown again.
            buttonNext.Enabled = true;
            buttonNext.BackgroundImage = Properties.Resources.button_update_normal;
            this.Close();
        }

 



        /// <summary>
        /// The hover, leave, press, focus and blur handlers only swap the button images between
        /// normal, hover and clicked.
        /// </summary>
        private void buttonCancel_MouseEnter(object sender, EventArgs e)
        {
            buttonCancel.BackgroundImage = Properties.Resources.button_cancel_hover;
        }

        private void buttonCancel_MouseLeave(object sender, EventArgs e)
        {
            buttonCancel.BackgroundImage = Properties.Resources.button_cancel_normal;
        }

        private void buttonNext_MouseEnter(object sender, EventArgs e)
        {
            buttonNext.BackgroundImage = Properties.Resources.button_update_hover;
        }

        private void buttonNext_MouseLeave(object sender, EventArgs e)
        {
            buttonNext.BackgroundImage = Properties.Resources.button_update_normal;
        }

        private void RemoveDevice_MouseDown(object sender, MouseEventArgs e)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("MouseDown at: {0},{1}.", e.X, e.Y));
            this.lastPoint = new Point(e.X, e.Y);
        }

        /// <summary>
        /// Drag example: a press at (10,10) followed by a move to (15,12) with the left button held
        /// moves the form 5 right and 2 down. The pointer stays at the same spot on the moved
        /// control, so lastPoint needs no update.
        /// </summary>
        private void RemoveDevice_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Left += e.X - lastPoint.X;
                this.Top += e.Y - lastPoint.Y;
            }
        }

        private void RemoveDevice_Shown(object sender, EventArgs e)
        {
            Common.NextPage = PageIndex.Close;
            // ratio scales the logo width by how far the form width differs from the 730-pixel
            // design width.
            float ratio = Width / 730f;

            // Each pass shrinks the header font by one point. AutoSize resizes the label, until it
            // fits beside the logo with 50 pixels to spare.
            while (labelHeader.Width > Width - Common.logowidth * ratio - 50)
            {
                labelHeader.Font = new Font(labelHeader.Font.FontFamily, labelHeader.Font.Size - 1);
            }
            // Next sits 40 pixels from the right edge. Example: width 730 and a 104x41 button give
            // X 586. Y adds (41-27)/2 = 7 below Height - 41 - hspacebtnbottom.
            buttonNext.Location = new Point(Size.Width - buttonNext.Width - 40, Size.Height - buttonNext.Height - Common.hspacebtnbottom + ((buttonNext.Height - 27) / 2));
            // Skip is placed wspacebutton pixels left of Next, on the same row.
            buttonCancel.Location = new Point(buttonNext.Location.X - Common.wspacebutton - buttonCancel.Width, buttonNext.Location.Y);

        }
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // After the first Tab, both buttons show focus rectangles, and nothing in this form
            // turns them off again.
            if (keyData == Keys.Tab)
            {
                buttonCancel.ShowFocusRect = true;
                buttonNext.ShowFocusRect = true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// This also records the drag point. The button's own MouseMove goes to the same handler,
        /// so both use coordinates relative to the button.
        /// </summary>
        private void buttonCancel_MouseDown(object sender, MouseEventArgs e)
        {
            RemoveDevice_MouseDown(sender, e);
            buttonCancel.BackgroundImage = Properties.Resources.button_cancel_clicked;
        }

        private void buttonNext_MouseDown(object sender, MouseEventArgs e)
        {
            RemoveDevice_MouseDown(sender, e);
            buttonNext.BackgroundImage = Properties.Resources.button_update_click;
        }
        private void buttonCancel_Enter(object sender, EventArgs e)
        {
            buttonCancel.BackgroundImage = Properties.Resources.button_cancel_hover;
        }

        private void buttonCancel_Leave(object sender, EventArgs e)
        {
            buttonCancel.BackgroundImage = Properties.Resources.button_cancel_normal;
        }

        private void buttonNext_Enter(object sender, EventArgs e)
        {
            buttonNext.BackgroundImage = Properties.Resources.button_update_hover;
        }

        private void buttonNext_Leave(object sender, EventArgs e)
        {
            buttonNext.BackgroundImage = Properties.Resources.button_update_normal;
        }

        private void linkLabelBT_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Starts the Windows Bluetooth control panel applet through the shell.
            btpair = System.Diagnostics.Process.Start("bthprops.cpl");
        }
    }
}
