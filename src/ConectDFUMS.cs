/*
 * Shows a borderless page telling the user how to put a device into DFU mode, and in the
 * background looks for that device over Bluetooth LE. Load picks the instruction texts, background
 * picture and time limit from the dock and mouse product IDs, then starts the worker. The worker
 * scans for the DFU GATT service and matches it to the address from GetDFUMac. It stores the
 * service and its packet and control characteristics in Common, and enables Next once control
 * notifications are switched on, or after 3 s when no matching service is found. Common.dfuexist,
 * written by the worker, decides whether Next leads to AddDfuMS or MouseUpdate. The page can be
 * dragged by the form, any label or either button, since they share the form's mouse handlers.
 */
using CustomerFirmwareUpdater;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Devices.Enumeration;

using System;
using System.Windows.Forms;
using System.Threading;

using System.Drawing;
using static AtherisCustomerFWU.Common;

namespace AtherisCustomerFWU
{
    public partial class ConectDFUMS : Form
    {
        /// <summary>
        /// Cursor position at the last MouseDown, in the coordinates of the control that received
        /// it; MouseMove measures the drag against it.
        /// </summary>
        private Point lastPoint;
        private DeviceInterface device;
        /// <summary>
        /// Matches EnableMyBTN so that method can be passed to Control.Invoke from the worker
        /// thread.
        /// </summary>
        private delegate void EnableCtrldelegate(MyButton ctrl, bool enable, Image img);

        /// <summary>
        /// Sets both the enabled state and the image; it is reached only through Invoke from
        /// EnableMyButton.
        /// </summary>
        private void EnableMyBTN(MyButton ctrl, bool enable, Image image)
        {
            ctrl.Enabled = enable;
            ctrl.BackgroundImage = image;
        }

        /// <summary>
        /// Off the UI thread the call is marshalled to EnableMyBTN and blocks until it has run, so
        /// both state and image are set; on the UI thread only Enabled is set and the image
        /// argument is not applied.
        /// </summary>
        private void EnableMyButton(MyButton ctrl, bool enable, Image img)
        {
            if (ctrl.InvokeRequired)
            {
                EnableCtrldelegate d = new EnableCtrldelegate(EnableMyBTN);
                ctrl.Invoke(d, new object[] { ctrl, enable, img });
                return;
            }
            ctrl.Enabled = enable;
        }

        public ConectDFUMS(DeviceInterface device)
        {
            this.device = device;
            InitializeComponent();
        }

        private void ConectDFUMS_Load(object sender, EventArgs e)
        {
            // Double buffering with all painting done in WM_PAINT keeps the stretched background
            // picture and transparent labels from flickering while the form is dragged.
            DoubleBuffered = true;
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);

            // The Title resource is used as a format string whose {0} takes the upper-cased
            // product name; when Common.fordummy is set, "(DUMMY)" is appended to the name.
            if (Common.fordummy)
            {
                labelHeader.Text = string.Format(ResourceStr.Title.ToUpper(), Common.updateInfo.GetProductName().ToUpper()+"(DUMMY)");
            }
            else
            {
                labelHeader.Text = string.Format(ResourceStr.Title.ToUpper(), Common.updateInfo.GetProductName().ToUpper());
            }

            labelHeader.ForeColor = Common.greendarktheme;
            buttonCancel.ForeColor = Common.btnfontcolor;
            buttonNext.ForeColor = Common.btnfontcolor;

            buttonCancel.Text = ResourceStr.skip;
            buttonNext.Text = ResourceStr.next;
            this.Text = labelHeader.Text;

            // A negative GetMouseSameVer result shows the current-version label and highlights the
            // target version; otherwise both are gray and the current version is hidden. In both
            // cases labeltargetver keeps Visible = false from the designer.
            if(Common.updateInfo.GetMouseSameVer() < 0)
            {
                labelCurFWver.Visible = true;
                labelCurFWver.ForeColor = Common.lightgray;
                labeltargetver.ForeColor = Common.greendarktheme;
            }
            else
            {
                labelCurFWver.Visible = false;
                labelCurFWver.ForeColor = Common.lightgray;
                labeltargetver.ForeColor = Common.lightgray;
            }

            // The target version text is derived from the current firmware version through
            // Common.GetNewFWVer.
            labeltargetver.Text = ResourceStr.newver + Common.GetNewFWVer(Common.updateInfo.GetCurMouseFWVer());

            // Dock PID 0249 gets keyboard texts, 0F2C gets device texts with the two lower hint
            // lines hidden, and 009C gets the alternative mouse texts. Any other PID uses the
            // standard mouse texts and chooses the picture and minutes by mouse PID.
            if (Common.updateInfo.GetDockPID() == "0249")
            {
                labelCurFWver.Text = ResourceStr.kbver + Common.updateInfo.GetCurMouseFWVer();
                BackgroundImage = AtherisCustomerFWU.Properties.Resources.protypefail;
                labelpoweroffms.Text = ResourceStr.poweroffkb;
                labelenterdfu.Text = ResourceStr.kbenterdfustep;
                labeluntillblink.Text = ResourceStr.untillblinking;
                int min = 5;
                labelwithin2min.Text = string.Format(ResourceStr.updateinnmin, min);
                labelwithin2min.ForeColor = Color.Red;
            }
            else if(Common.updateInfo.GetDockPID() == "0F2C")
            {
                labelCurFWver.Text = ResourceStr.devicever + Common.updateInfo.GetCurMouseFWVer();
                BackgroundImage = AtherisCustomerFWU.Properties.Resources.ChromaARGBfailure;
                labelpoweroffms.Text = ResourceStr.poweroffdevice;
                labelenterdfu.Text = ResourceStr.enterglitterwirelessdfu;
                // Moves the DFU step text up 10 px, e.g. from y 312 to 302, while the two labels
                // below it are hidden.
                labelenterdfu.Location = new Point(labelenterdfu.Location.X, labelenterdfu.Location.Y - 10);
                labeluntillblink.Visible = false;
                labelwithin2min.Visible = false;
            }
            else if(Common.updateInfo.GetDockPID() == "009C")
            {
                BackgroundImage = AtherisCustomerFWU.Properties.Resources.dav2xhyperfailure;
                labelCurFWver.Text = ResourceStr.mousever + Common.updateInfo.GetCurMouseFWVer();
                labelpoweroffms.Text = ResourceStr.poweroffmouse1;
                labelenterdfu.Text = ResourceStr.msenterdfustep1;
                labeluntillblink.Text = ResourceStr.untillblinking1;
                // The minutes are passed as the string "5"; the formatted text is the same as with
                // the int 5.
                labelwithin2min.Text = string.Format(ResourceStr.updateinnmin, "5");
                labelwithin2min.ForeColor = Color.Red;
            }
            else
            {
                labelCurFWver.Text = ResourceStr.mousever + Common.updateInfo.GetCurMouseFWVer();
                labelpoweroffms.Text = ResourceStr.poweroffmouse;
                labelenterdfu.Text = ResourceStr.msenterdfustep;
                labeluntillblink.Text = ResourceStr.untillblinking;
                // Minutes shown in red: 2 for mouse PIDs 0082 and 0095, and 5 for every other
                // mouse PID.
                int min = 0;
                if(Common.updateInfo.GetMousePID() == "0082")
                {
                    BackgroundImage = AtherisCustomerFWU.Properties.Resources.basiliskxfailure;
                    min = 2;
                }
                else if(Common.updateInfo.GetMousePID() == "0095")
                {
                    BackgroundImage = AtherisCustomerFWU.Properties.Resources.orochiv2failure;
                    min = 2;
                }
                else
                {
                    BackgroundImage = AtherisCustomerFWU.Properties.Resources.atherisfailure;
                    min = 5;
                }
                labelwithin2min.Text = string.Format(ResourceStr.updateinnmin, min);
                labelwithin2min.ForeColor = Color.Red;
            }

            // RunWorkerAsync throws if the worker is already running, so it is only started when
            // IsBusy is false.
            if (!backgroundWorkerCheckconnectdfu.IsBusy)
            {
                backgroundWorkerCheckconnectdfu.RunWorkerAsync();
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Skip leads to the summary page; Common.CloseWinForm closes the form.
            Common.NextPage = PageIndex.FormSummary;
            Common.CloseWinForm(this);
        }

        /// <summary>
        /// Next starts disabled and is enabled only by the worker, so dfuexist holds the last
        /// scan's result here: false leads to AddDfuMS, true to MouseUpdate.
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            if (!Common.dfuexist)
            {
                buttonNext.BackgroundImage = AtherisCustomerFWU.Properties.Resources.button_update_click;
                Common.NextPage = PageIndex.AddDfuMS;
                this.Close();
            }
            else
            {
                buttonNext.BackgroundImage = AtherisCustomerFWU.Properties.Resources.button_update_click;
                Common.NextPage = PageIndex.MouseUpdate;
                this.Close();
            }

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
        /// Shared by the form, every label and both buttons; it logs the point through Trace and
        /// records it as the drag origin.
        /// </summary>
        private void ConectDFUMS_MouseDown(object sender, MouseEventArgs e)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("MouseDown at: {0},{1}.", e.X, e.Y));
            lastPoint = new Point(e.X, e.Y);
        }

        /// <summary>
        /// While the left button is held, the form moves by the cursor's offset from lastPoint.
        /// E.g. MouseDown at (100,20) then MouseMove at (110,25) moves the form 10 px right and 5
        /// px down; since the control moves with the form, the next event lands near lastPoint
        /// again.
        /// </summary>
        private void ConectDFUMS_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Left += e.X - lastPoint.X;
                this.Top += e.Y - lastPoint.Y;
            }
        }

        /// <summary>
        /// Runs on the worker's thread and waits for each Bluetooth call, so the worker stays busy
        /// until the search ends; closing the page ends it. The button is updated through
        /// EnableMyButton, since this is not the UI thread.
        /// </summary>
        private void backgroundWorkerCheckconnectdfu_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            while (!backgroundWorkerCheckconnectdfu.CancellationPending)
            {
                // Each pass starts with no connection and no service, disposing the service kept
                // from an earlier pass, so Common holds no old handle while scanning.
                Common.dfuconn = false;
                // Release DfuService resources obtained from the previous run
                if (Common.DfuService != null) Common.DfuService.Dispose();
                Common.dfupktCharacteristic = null;
                Common.DfuService = null;
                Common.dfuctlCharacteristic = null;
                // One-second pause before every scan, including the first.
                Thread.Sleep(1000);
                String deviceId = "";
                DeviceInformationCollection result;
                // Blocks this worker thread until Windows lists every device interface that
                // exposes the DFU service GUID.
                result = DeviceInformation.FindAllAsync(GattDeviceService.GetDeviceSelectorFromUuid(Common.dfumadisonserviceguid)).GetAwaiter().GetResult();
                // This scan's result: false until a service at the address is found, whatever an
                // earlier pass or page found.
                Common.dfuexist = false;

                int index = 0;
                if (result.Count > 0)
                {
                    for (int j = 0; j < result.Count; j++)
                    {
                        deviceId = result[j].Id;
                        // Takes the 12 characters just before the first '#' after the braced GUID
                        // in the id and compares them, read as hex, with GetDFUMac; e.g.
                        // "0123456789AB" gives 0x0123456789AB. If the GUID or a later '#' is
                        // missing, IndexOf or Substring throws out of DoWork.
                        index = deviceId.IndexOf('#', deviceId.IndexOf(Common.dfumadisonserviceguid.ToString("B"))) - 12;
                        if (GetDFUMac() == Convert.ToUInt64(deviceId.Substring(index, 12), 16))
                        {
                            // dfuexist is set as soon as the address matches, before the service
                            // is opened or configured, so a failure further down still counts as
                            // found and makes the loop retry.
                            Common.dfuexist = true;
                            Common.DfuService = GattDeviceService.FromIdAsync(result[j].Id).GetAwaiter().GetResult();
                            if (Common.DfuService != null)
                            {
                                try
                                {
                                    // Only the first characteristic for each GUID is kept. A
                                    // missing one leaves its field null, and a null control
                                    // characteristic makes the write below throw into the catch.
                                    var dfupktCharacteristics = Common.DfuService.GetCharacteristics(Common.dfupktCharacteristicguid);
                                    if (dfupktCharacteristics.Count > 0)
                                    {
                                        Common.dfupktCharacteristic = dfupktCharacteristics[0];
                                    }

                                    var dfuctlCharacteristics = Common.DfuService.GetCharacteristics(Common.dfuctlCharacteristicguid);
                                    if (dfuctlCharacteristics.Count > 0)
                                    {
                                        Common.dfuctlCharacteristic = dfuctlCharacteristics[0];
                                    }

                                    // Notifications on the control characteristic are switched off
                                    // and, after 5 s, switched on again; only the status of the
                                    // second write decides success.
                                    var statusdfu = Common.dfuctlCharacteristic.WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue.None).GetAwaiter().GetResult();
                                    Thread.Sleep(5000);
                                    statusdfu = Common.dfuctlCharacteristic.WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue.Notify).GetAwaiter().GetResult();
                                    if (statusdfu == GattCommunicationStatus.Success)
                                    {
                                        EnableMyButton(buttonNext, true, AtherisCustomerFWU.Properties.Resources.button_update_normal);
                                        Common.dfuconn = true;
                                        // Leaves the for loop with the service and both
                                        // characteristics kept in Common for the update page.
                                        break;
                                    }
                                    else
                                    {
                                        // A failed notify write releases the service so the next
                                        // pass starts clean; dfuexist stays true, so the while
                                        // loop retries.
                                        Common.DfuService.Dispose();
                                        Common.dfupktCharacteristic = null;
                                        Common.DfuService = null;
                                        Common.dfuctlCharacteristic = null;
                                    }
                                }
                                catch
                                {
                                    // Any exception, including one from a null control
                                    // characteristic, is handled the same way as a failed write.
                                    Common.DfuService.Dispose();
                                    Common.dfupktCharacteristic = null;
                                    Common.DfuService = null;
                                    Common.dfuctlCharacteristic = null;
                                }

                            }

                        }
                    }
                }
                else
                {
                    // No service was found at all.
                    Common.dfuexist = false;
                }

                // The loop ends when no service is found, notifications are on or the page is
                // closed; otherwise it retries after 100 ms plus the 1 s at the top.
                if(!Common.dfuexist)
                {
                    break;
                }
                else if (Common.dfuconn)
                {
                    break;
                }
                else
                {
                    Thread.Sleep(100);
                }
            }

            // When the last scan found no matching service, Next is enabled after 3 s and then
            // leads to AddDfuMS.
            if (!Common.dfuexist)
            {
                Thread.Sleep(3000);
                EnableMyButton(buttonNext, true, AtherisCustomerFWU.Properties.Resources.button_update_normal);
            }
        }

        private void ConectDFUMS_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Only requests cancellation; the worker checks it at the top of its next pass, so it
            // can still be sleeping or waiting on Bluetooth after the form has closed.
            backgroundWorkerCheckconnectdfu.CancelAsync();
        }

        private void ConectDFUMS_Shown(object sender, EventArgs e)
        {
            // Default result for any close not made by Skip or Next, which both overwrite it.
            Common.NextPage = PageIndex.Close;
            // Ratio of the current width to the 730 px design width, e.g. 1.5 at 1095 px; the logo
            // width is scaled by it.
            float ratio = this.Width / 730f;
            // Shrinks the header font by 1 pt until the AutoSize label fits beside the scaled logo
            // with 50 px to spare; e.g. at ratio 1 with a 200 px logo the label must be 480 px or
            // narrower.
            while (labelHeader.Width > this.Width - Common.logowidth * ratio - 50f)
            {
                labelHeader.Font =
                    new Font(labelHeader.Font.FontFamily, labelHeader.Font.Size - 1);
            }

            // Places Next 40 px from the right edge and hspacebtnbottom above the bottom, shifted
            // down by half its height above 27 px; with the 104x41 design size on a 730x574 form,
            // x is 586 and y is 540 minus hspacebtnbottom.
            buttonNext.Location = new Point(Size.Width - buttonNext.Width - 40, Size.Height - buttonNext.Height - Common.hspacebtnbottom + (buttonNext.Height - 27)/2);
            // Skip sits left of Next on the same row, wspacebutton px apart.
            buttonCancel.Location = new Point(buttonNext.Location.X - Common.wspacebutton - buttonCancel.Width, buttonNext.Location.Y);

        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Focus rectangles appear only after Tab has been pressed and then stay on; the key is
            // still passed to the base class so focus moves.
            if (keyData == Keys.Tab)
            {
                buttonCancel.ShowFocusRect = true;
                buttonNext.ShowFocusRect = true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Button presses also record the drag origin, so the window can be dragged from the
        /// buttons too.
        /// </summary>
        private void buttonCancel_MouseDown(object sender, MouseEventArgs e)
        {
            ConectDFUMS_MouseDown(sender, e);
            buttonCancel.BackgroundImage = AtherisCustomerFWU.Properties.Resources.button_cancel_clicked;
        }

        private void buttonNext_MouseDown(object sender, MouseEventArgs e)
        {
            ConectDFUMS_MouseDown(sender, e);
            buttonNext.BackgroundImage = AtherisCustomerFWU.Properties.Resources.button_update_click;
        }

        /// <summary>
        /// Keyboard focus shows the same pictures as mouse hover.
        /// </summary>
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
    }
}
