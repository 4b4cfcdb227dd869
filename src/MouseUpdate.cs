/*
 * Drives a form that updates device firmware over Bluetooth LE GATT in two phases, an init packet
 * and then an application image, and afterwards reads the firmware version back. A button click,
 * or the Load handler for one dock PID, calls StartUpdate, which enables notifications on the
 * control characteristic and starts the first select worker. From then on each step is a
 * BackgroundWorker that writes one command or one block, and DfuctlCharacteristic_ValueChanged
 * reads the device's reply and starts the next worker according to curState. The workers and that
 * handler share curState, curpktno, the block sizes and totals, the two running CRCs and the
 * status field, and each step starts only from the reply to the one before. A 10-second forms
 * timer is armed after each successful write and disarmed by each reply; its tick and MouseFail
 * both count against updaterfailretry and either restart from the first select or show a retry
 * box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Windows.Devices.Enumeration;
using System.IO;
using Windows.Storage.Streams;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;
using CustomProgressBar;
using CustomerFirmwareUpdater;
using System.Drawing;
using System.Diagnostics;
using Windows.Security.Cryptography;

namespace AtherisCustomerFWU
{
    public partial class MouseUpdate : Form
    {
        /// <summary>
        /// Set to FWCMD.GET_FWVER just before a version query is written;
        /// RdCharacteristic_ValueChanged parses replies only while it holds that value.
        /// </summary>
        FWCMD curcmd;
        /// <summary>
        /// Where the left button went down, in the pressed control's own coordinates;
        /// MouseUpdate_MouseMove moves the window by the offset from this point.
        /// </summary>
        private Point lastPoint;
        /// <summary>
        /// Asked whether the system is Windows 10 or later when pacing data chunks, and passed to
        /// Common.iswin8point1 when choosing the retry page.
        /// </summary>
        private DeviceInterface device;

        public MouseUpdate(DeviceInterface device)
        {
            this.device = device;
            InitializeComponent();
        }
        /// <summary>
        /// Running CRC of every init-packet byte written since the last ResetCRC. It spans all
        /// blocks, so after block 1 it covers blocks 0 and 1, and it is compared with the CRC the
        /// device reports for everything it has received.
        /// </summary>
        Crc32 initpktcrc = new Crc32();
        /// <summary>
        /// Running CRC of the application-image bytes written, compared the same way in the
        /// STATE_SEL_FWDATA reply.
        /// </summary>
        Crc32 Fwdatacrc = new Crc32();
        /// <summary>
        /// Which reply the control-characteristic handler expects next; each worker sets it before
        /// or after its write, and the handler switches on it.
        /// </summary>
        eState curState;
        /// <summary>
        /// Block counts for each phase, filled from the device's block size as a rounded-up
        /// division of the file length.
        /// </summary>
        int initpkttotal;
        int fwdatatotal;
        /// <summary>
        /// Index of the next block to send in the current phase. The send workers raise it after a
        /// whole block is written. It goes back to 0 when a phase ends, on every restart and on an
        /// all-ones CRC.
        /// </summary>
        int curpktno;
        bool delayornot;
        /// <summary>
        /// Result of the last GATT write, shared by every worker; a caught exception is recorded as
        /// Unreachable, so every failure takes the same MouseFail path.
        /// </summary>
        GattCommunicationStatus status;
        /// <summary>
        /// Largest block the device accepts for each phase, read from bytes 6..9 of a select reply;
        /// each is zero until that reply has arrived.
        /// </summary>
        uint initpktmax;
        uint fwdatamax;
        uint offset;
        /// <summary>
        /// CRC the device last reported in bytes 2..5 of a select reply.
        /// </summary>
        uint SelCRC32;
        /// <summary>
        /// One counter shared by MouseFail and the no-response tick, so failures and timeouts add
        /// up together. MouseFail compares it with Common.MSUnReach and the tick with
        /// Common.MAX_RETRY. Only StartUpdate sets it back to 0.
        /// </summary>
        int updaterfailretry;

        /// <summary>
        /// Owns the two forms timers and is disposed with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelHeader;
        private System.Windows.Forms.Label labelPromptMessage;
        private System.Windows.Forms.Label labelUpdateprogress;
        private System.Windows.Forms.Label labelUpdateInfor;
        private System.Windows.Forms.Label labeltargetver;
        private System.Windows.Forms.Label labelCurFWver;
        private MyButton buttonUpdate;
        private MyButton buttonCancel;
        private System.ComponentModel.BackgroundWorker backgroundWorkerCheckDfu;
        private System.Windows.Forms.Label labelUpdateSucess;
        private System.Windows.Forms.Label labelCheckkb;
        private System.ComponentModel.BackgroundWorker backgroundWorkerSelInitPKT;
        private System.ComponentModel.BackgroundWorker backgroundWorkerCreate;
        private System.ComponentModel.BackgroundWorker backgroundWorkerinitpktdatasend;
        private System.ComponentModel.BackgroundWorker backgroundWorkerexcutecmd;
        private System.ComponentModel.BackgroundWorker backgroundWorkerSelFWdata;
        private System.ComponentModel.BackgroundWorker backgroundWorkerCreateFWdata;
        private System.ComponentModel.BackgroundWorker backgroundWorkerfwdatasend;
        private System.ComponentModel.BackgroundWorker backgroundWorkerCheckVer;
        /// <summary>
        /// No-response watchdog: armed after each successful write and disarmed at the top of every
        /// handled reply, so it ticks only when the device stays silent for its whole interval.
        /// </summary>
        private System.Windows.Forms.Timer timersendsuccessnoresponse;
        /// <summary>
        /// Started once a version query has been written; if no accepted version reply stops it
        /// first, its tick reports failure.
        /// </summary>
        private System.Windows.Forms.Timer timerCheckVer;
        private CustomProgressBar.CustomProgressBar progressBarupdate;
        private TransparentRichTextBox rtbNotereset;

        /// <summary>
        /// Pressing Tab turns on focus rectangles for both buttons, and they stay on afterwards, so
        /// focus is drawn only once the keyboard has been used to move it.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Tab)
            {
                buttonCancel.ShowFocusRect = true;
                buttonUpdate.ShowFocusRect = true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Fills the labels, colours and background before the form is shown, branching on the dock
        /// PID string. For dock PID 0F36 it also relabels the buttons and starts the update at
        /// once, so that case needs no click.
        /// </summary>
        private async void MouseUpdate_Load(object sender, EventArgs e)
        {
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint, true);   // 控件將自行繪製，而不是由操作系統繪製
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true); // 抑制擦除背景消息
            this.SetStyle(ControlStyles.DoubleBuffer, true); // 雙緩衝 
            

            // Common.fordummy only adds a suffix to the title; the format string from
            // ResourceStr.Title receives the upper-cased product name.
            if (Common.fordummy == true)
            {
                labelHeader.Text = string.Format(ResourceStr.Title.ToUpper(), Common.updateInfo.GetProductName().ToUpper() + "(DUMMY)");
            }
            else
            {
                labelHeader.Text = string.Format(ResourceStr.Title.ToUpper(), Common.updateInfo.GetProductName().ToUpper());
            }
            // The window caption copies the header text.
            this.Text = labelHeader.Text;
            labelHeader.ForeColor = Common.greendarktheme;
            // A negative stored comparison means the device version is older than the target, so
            // the target version is drawn in the theme green; otherwise both lines are grey.
            if (Common.updateInfo.GetMouseSameVer() < 0)
            {
                labelCurFWver.ForeColor = Common.lightgray;
                labeltargetver.ForeColor = Common.greendarktheme;
            }
            else
            {
                labelCurFWver.ForeColor = Common.lightgray;
                labeltargetver.ForeColor = Common.lightgray;
            }

            labeltargetver.Text = ResourceStr.newver + Common.GetNewFWVer(Common.updateInfo.GetCurMouseFWVer()); 

            // Only the label prefix varies by dock PID: 0249 uses the kbver text, 0F2C and 0F36
            // the device text, and any other value the mouse text.
            if(Common.updateInfo.GetDockPID()=="0249")
            {
                labelCurFWver.Text = ResourceStr.kbver + Common.updateInfo.GetCurMouseFWVer(); 
            }
            else if (Common.updateInfo.GetDockPID() == "0F2C")
            {
                labelCurFWver.Text = ResourceStr.devicever + Common.updateInfo.GetCurMouseFWVer();
            }
            else if (Common.updateInfo.GetDockPID() == "0F36")
            {
                labelCurFWver.Text = ResourceStr.devicever + Common.updateInfo.GetCurMouseFWVer();
            }
            else
            {
                labelCurFWver.Text = ResourceStr.mousever + Common.updateInfo.GetCurMouseFWVer(); 
            }

            labelUpdateInfor.ForeColor = Common.lightgray;
            labelUpdateprogress.Visible = false; labelUpdateprogress.ForeColor = Common.lightgray;
            buttonCancel.ForeColor = Common.btnfontcolor; buttonUpdate.ForeColor = Common.btnfontcolor;
            buttonCancel.Text = ResourceStr.skip; buttonUpdate.Text = ResourceStr.update;
            
            // Picks the background image by dock PID; an unmatched PID keeps the image set in
            // InitializeComponent.
            if(Common.updateInfo.GetDockPID() == "0249")
            {
                this.BackgroundImage = Properties.Resources.protype;
            }
            else if (Common.updateInfo.GetDockPID()=="0083")
            {
                this.BackgroundImage = Properties.Resources.shrinkbasiliskxhyperspeed;
            }
            else if (Common.updateInfo.GetDockPID() == "0062")
            {
                // For dock PID 0062 the prompt, info, progress and success controls all move 10
                // pixels down together, keeping their spacing.
                labelPromptMessage.Location = new Point(labelPromptMessage.Location.X, labelPromptMessage.Location.Y + 10);
                labelUpdateInfor.Location = new Point(labelUpdateInfor.Location.X, labelUpdateInfor.Location.Y + 10);
                labelUpdateprogress.Location = new Point(labelUpdateprogress.Location.X, labelUpdateprogress.Location.Y + 10);
                labelUpdateSucess.Location = new Point(labelUpdateSucess.Location.X, labelUpdateSucess.Location.Y + 10);
                progressBarupdate.Location = new Point(progressBarupdate.Location.X, progressBarupdate.Location.Y+10);
                this.BackgroundImage = Properties.Resources.atheris;
            }
            else if (Common.updateInfo.GetDockPID() == "0094")
            {
                this.BackgroundImage = Properties.Resources.shrinkorochiV2;
            }
            else if (Common.updateInfo.GetDockPID() == "0F2C")
            {
                this.BackgroundImage = Properties.Resources.galdania_chromaARGBWireless;
            }
            else if (Common.updateInfo.GetDockPID() == "009C")
            {
                this.BackgroundImage = Properties.Resources.dav2xhyper;
            }
            else if (Common.updateInfo.GetDockPID() == "0F36")
            {
                this.BackgroundImage = Properties.Resources.galdania_chromapillow;
                // With these labels, a click on the update button takes the exit branch of
                // buttonUpdate_Click and closes the form; StartUpdate disables both buttons first.
                buttonCancel.Text = ResourceStr.cancel; buttonUpdate.Text = ResourceStr.exit;
                // Load returns at the first GATT call inside StartUpdate that has to wait; the
                // first Thread.Sleep there still runs before that.
                await StartUpdate();
            }
            
        }

        /// <summary>
        /// The button's current text decides its action: next goes to the summary page, exit goes
        /// to the close page, and any other text, such as update, starts the transfer.
        /// </summary>
        private async void buttonUpdate_Click(object sender, EventArgs e)
        {
            if (buttonUpdate.Text == ResourceStr.next)
            {
                Common.NextPage = PageIndex.FormSummary;
                //  Close the Form
                Close();

            }
            else if (buttonUpdate.Text == ResourceStr.exit)
            {
                Common.NextPage = PageIndex.Close;
                //  Close the Form
                Close();
            }
            else
            {
                await StartUpdate();
            }
        }
        /// <summary>
        /// Resets the retry counter, block index and both CRCs, disables the buttons and shows the
        /// progress bar, then subscribes to the control characteristic and switches its
        /// notifications off and on before starting the first select. An error from the
        /// subscription or descriptor writes is shown in a message box and no worker starts.
        /// </summary>
        async  Task StartUpdate()
        {

            // Runs on the UI thread, so the form does not respond during this second.
            Thread.Sleep(1000);
            updaterfailretry = 0;
            delayornot = false;
            buttonCancel.Enabled = false;
            buttonUpdate.Enabled = false;
            buttonUpdate.BackgroundImage = Properties.Resources.button_update_disabled;
            buttonCancel.BackgroundImage = Properties.Resources.button_cancel_disabled;
            this.progressBarupdate.Visible = true;
            labelPromptMessage.ForeColor = Common.greendarktheme;
            curpktno = 0;
            initpktcrc.ResetCRC();
            Fwdatacrc.ResetCRC();
            labelUpdateprogress.Visible = true; labelUpdateInfor.ForeColor = Common.lightgray; labelUpdateprogress.ForeColor = Common.lightgray;
            Common.SetProgressValue(progressBarupdate, 0);

            // Only the prompt text depends on the dock PID.
            if (Common.updateInfo.GetDockPID() == "0F2C")
            {
                labelPromptMessage.Text = ResourceStr.NounplugARGB;
            }
            else if(Common.updateInfo.GetDockPID() == "009C")
            {
                labelPromptMessage.Text = ResourceStr.Nounplugmouse;
            }
            else
            {
                labelPromptMessage.Text = ResourceStr.Nounplug;
            }
            
            try
            {
                // Subscribed before notifications are enabled, so the first reply already finds
                // the handler in place.
                Common.dfuctlCharacteristic.ValueChanged += DfuctlCharacteristic_ValueChanged;

                // Notifications are written None and, a second later, Notify; the no-response tick
                // repeats the same off-on sequence.
                await Common.dfuctlCharacteristic.WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue.None);

                Thread.Sleep(1000);


                await Common.dfuctlCharacteristic.WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue.Notify);

                // IsBusy only covers a worker that has not yet left its synchronous start, because
                // these async DoWork handlers count as finished once they first yield at an await.
                if (backgroundWorkerSelInitPKT.IsBusy != true)
                {
                    backgroundWorkerSelInitPKT.RunWorkerAsync();
                }
            }
            catch (Exception err)
            {
                MessageBox.Show("MouseUpdate_ButtonUpdater:" + err.Message);
            }
        }
        /// <summary>
        /// Fills every byte of the array with 0xFF in place; an empty array is left unchanged.
        /// </summary>
        static void DataDefault(byte[] data)
        {
            for (int i = 0; i < data.GetLength(0); i++)
                data[i] = 0xFF;
        }

        private void backgroundWorkerCheckDfu_DoWork(object sender, DoWorkEventArgs e)
        {
            
        }

        private void backgroundWorkerCheckDfu_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            
        }

        /// <summary>
        /// The hover, focus and press handlers below only swap the button's background image; Enter
        /// and Leave mirror MouseEnter and MouseLeave for keyboard focus.
        /// </summary>
        private void buttonCancel_MouseEnter(object sender, EventArgs e)
        {
            buttonCancel.BackgroundImage = Properties.Resources.button_cancel_hover;
        }

        private void buttonCancel_MouseLeave(object sender, EventArgs e)
        {
            buttonCancel.BackgroundImage = Properties.Resources.button_cancel_normal;
        }
        private void buttonUpdate_MouseEnter(object sender, EventArgs e)
        {
            buttonUpdate.BackgroundImage = Properties.Resources.button_update_hover;
        }

        private void buttonUpdate_MouseLeave(object sender, EventArgs e)
        {
            buttonUpdate.BackgroundImage = Properties.Resources.button_update_normal;
        }

        /// <summary>
        /// Chooses the next page by the mouse PID: 0F36 goes to the close page and anything else to
        /// the summary. Close then ends this form with that page recorded in Common.NextPage.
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

            //  Close the Form
            Close();
        }
        /// <summary>
        /// First step of the init-packet phase: sets STATE_SEL_INITPKT, then writes the two-byte
        /// request for the system part to the control characteristic. On success the watchdog is
        /// armed and the reply is handled in the STATE_SEL_INITPKT case; on failure MouseFail
        /// decides whether to retry.
        /// </summary>
        async private void backgroundWorkerSelInitPKT_DoWork(object sender, DoWorkEventArgs e)
        {
            curState = eState.STATE_SEL_INITPKT;

            // Disarmed before the write so a tick from an earlier step cannot fire while this one
            // is in progress.
            SetNoResponseTimer(false);

            DataWriter writer;

            try
            {
                writer = new DataWriter();

                //Write Device CTL CMD firmware update request
                byte[] data = new byte[2];
                data[0] = (byte)eFU_Ctl_OP_Code.Firmware_Request;
                data[1] = (byte)eFU_CND_Part.Syspart_CND;
                writer.WriteBytes(data);
                status = await Common.dfuctlCharacteristic.WriteValueAsync(writer.DetachBuffer());
            }
            catch (Exception err)
            {
                // Any exception from the write, such as a lost connection, is folded into a failed
                // status.
                status = GattCommunicationStatus.Unreachable;
            }

            if (status != GattCommunicationStatus.Success)
            {
                MouseFail();
                return;
            }

            //Start Timer for procress
            SetNoResponseTimer(true);
        }

        /// <summary>
        /// Writes the six-byte header that announces the next init-packet block: opcode, part, then
        /// the block length as four bytes. The device's reply lands in the STATE_SEND_INITPKT case,
        /// which starts sending the block.
        /// </summary>
        async private void backgroundWorkerCreate_DoWork(object sender, DoWorkEventArgs e)
        {
            SetNoResponseTimer(false);
            DataWriter dataWriter = new DataWriter();

            byte[] data = new byte[6];
            byte[] lendata;

            data[0] = (byte)eFU_Image_OP_Code.Update_Image_Start_image_init;
            data[1] = (byte)eFU_CND_Part.Syspart_CND;

            int blocklen = 0;

            // Every block but the last is initpktmax bytes long, and the last carries what is left.
            // With a 300-byte init packet and initpktmax 256, block 0 is 256 bytes and block 1 is
            // 300 - 256 = 44; with a 512-byte one, block 1 is a full 256.
            if (curpktno == initpkttotal - 1)
                blocklen = (int)(Common.GetInitPKTLen() - curpktno * initpktmax);
            else
                blocklen = (int)initpktmax;

            // GetBytes uses host byte order, little-endian on the usual Windows processors, so a
            // length of 256 goes out as 00 01 00 00 in bytes 2..5.
            lendata = BitConverter.GetBytes(blocklen);

            data[2] = lendata[0];
            data[3] = lendata[1];
            data[4] = lendata[2];
            data[5] = lendata[3];

            dataWriter.WriteBytes(data);

            try
            {
                status = await Common.dfuctlCharacteristic.WriteValueAsync(dataWriter.DetachBuffer());
            }
            catch (Exception err)
            { 
                status = GattCommunicationStatus.Unreachable;
            }

            // Success arms the watchdog for the header's reply; failure goes to MouseFail.
            if (status != GattCommunicationStatus.Success)
            {
                MouseFail();
            }
            else
            {
                SetNoResponseTimer(true);
            }

        }
        /// <summary>
        /// Sends one init-packet block. The length comes as the worker argument, the file is read
        /// from the block's start, and the bytes go out in writes of at most 20 bytes without
        /// response on the packet characteristic, each added to initpktcrc. Afterwards the block
        /// index rises and byte 3 on the control characteristic asks the device for its CRC.
        /// </summary>
        async  private void backgroundWorkerinitpktdatasend_DoWork(object sender, DoWorkEventArgs e)
        {
            SetNoResponseTimer(false);

            int len = Convert.ToInt32(e.Argument);
            // Common.GetFWFileName(true) names the init-packet file; the image sender passes
            // false.
            FileStream binary = File.OpenRead(Common.GetFWFileName(true));
            // Seeks to the start of the current block. The long cast keeps curpktno * initpktmax
            // from wrapping on large images.
            binary.Position = (long)curpktno * initpktmax;

            // The handler for this progress report is empty, so the init packet moves no progress
            // display.
            backgroundWorkerinitpktdatasend.ReportProgress(0);

            DataWriter dataWriter = new DataWriter();
            byte[] data = new byte[20];
            int rlen = 0;
            int offset = 0;
            // With a 44-byte block the loop writes 20, 20 and then 4 bytes.
            while (len > offset)
            {
                // Never asks for more than the rest of the block; the loop advances by the count
                // actually read.
                rlen = binary.Read(data, 0, Math.Min(20, len - offset));
                byte[] dataslice;
                // A short read is copied into an exact-length slice, so the CRC and the write
                // cover only the bytes read and not stale bytes left in the 20-byte buffer.
                if (rlen < 20)
                {
                    dataslice = new byte[rlen];
                    Array.Copy(data, dataslice, rlen);
                    initpktcrc.AddData(dataslice);
                    dataWriter.WriteBytes(dataslice);

                }
                else
                {
                    initpktcrc.AddData(data);
                    dataWriter.WriteBytes(data);
                }


                offset += rlen;

                try
                {
                    // DetachBuffer empties the writer, so each write carries only this chunk.
                    status = await Common.dfupktCharacteristic.WriteValueAsync(dataWriter.DetachBuffer(), GattWriteOption.WriteWithoutResponse);
                }
                catch (Exception err)
                { 
                    status = GattCommunicationStatus.Unreachable;
                }

                if (status != GattCommunicationStatus.Success)
                {
                    // The file is closed before MouseFail so a restart can open it again.
                    binary.Close();
                    MouseFail();
                    return;
                }
            }
            binary.Close();
            // Counted only after every chunk of the block went out; a failure above leaves the
            // index for MouseFail to reset.
            this.curpktno++;

            if (status == GattCommunicationStatus.Success)
            {
                // The writer is empty again after DetachBuffer, so this buffer holds only the
                // single byte 3. That byte is written to the control characteristic after the
                // block; the device answers it as it answers the select, with its CRC.
                curState = eState.STATE_SEL_INITPKT;
                dataWriter.WriteByte(3);
                try
                {
                    status = await Common.dfuctlCharacteristic.WriteValueAsync(dataWriter.DetachBuffer());
                }
                catch (Exception err)
                {
                    status = GattCommunicationStatus.Unreachable;
                }

                if (status != GattCommunicationStatus.Success)
                {
                    MouseFail();
                }
                else
                {
                    SetNoResponseTimer(true);
                }
            }

        }

        private void backgroundWorkerinitpktdatasend_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }


        /// <summary>
        /// Writes the single-byte execute command to the control characteristic. It serves both
        /// phases: its reply arrives in STATE_SEND_INITPKT or STATE_SEND_FWDATA with curpktno equal
        /// to the total, which moves on to the image or finishes the update.
        /// </summary>
        async private void backgroundWorkerexcutecmd_DoWork(object sender, DoWorkEventArgs e)
        {

            
            SetNoResponseTimer(false);
            DataWriter writer = new DataWriter();

            //Write Device CTL CMD update request
            writer.WriteByte((byte)eFU_Ctl_OP_Code.Execute_and_Disconnect);

            try
            {
                status = await Common.dfuctlCharacteristic.WriteValueAsync(writer.DetachBuffer());
            }
            catch (Exception err)
            {
                status = GattCommunicationStatus.Unreachable;
            }

            if (status != GattCommunicationStatus.Success)
            {
                MouseFail();
                return;
            }

            // Armed only after a successful write, as in every worker.
            SetNoResponseTimer(true);
        }
     
        /// <summary>
        /// Same request as the init-packet select but for the application part; the reply is
        /// handled in STATE_SEL_FWDATA.
        /// </summary>
        async private void backgroundWorkerSelFWdata_DoWork(object sender, DoWorkEventArgs e)
        {
            curState = eState.STATE_SEL_FWDATA;

            SetNoResponseTimer(false);

            DataWriter writer;

            try
            {
                writer = new DataWriter();

                //Write Device CTL CMD firmware update request
                byte[] data = new byte[2];
                data[0] = (byte)eFU_Ctl_OP_Code.Firmware_Request;
                data[1] = (byte)eFU_CND_Part.AppPart_CND;
                writer.WriteBytes(data);
                status = await Common.dfuctlCharacteristic.WriteValueAsync(writer.DetachBuffer());
            }
            catch (Exception err)
            { 
                status = GattCommunicationStatus.Unreachable;
            }

            if (status != GattCommunicationStatus.Success)
            {
                MouseFail();
                return;
            }

            //Start Timer for procress
            SetNoResponseTimer(true);
        }

        /// <summary>
        /// Application-image counterpart of the init-packet header: the same six-byte layout with
        /// the application opcode and part, sized from fwdatamax and Common.GetFWLen().
        /// </summary>
        async private void backgroundWorkerCreateFWdata_DoWork(object sender, DoWorkEventArgs e)
        {

            SetNoResponseTimer(false);
            DataWriter dataWriter = new DataWriter();

            byte[] data = new byte[6];
            byte[] lendata;

            data[0] = (byte)eFU_Image_OP_Code.Update_Image_Start_application;
            data[1] = (byte)eFU_CND_Part.AppPart_CND;

            int blocklen = 0;

            // Same rule for the application image. With a 70000-byte image and fwdatamax 4096,
            // blocks 0..16 are 4096 bytes and block 17 is 70000 - 17 * 4096 = 368.
            if (curpktno == fwdatatotal - 1)
                blocklen = (int)(Common.GetFWLen() - curpktno * fwdatamax);
            else
                blocklen = (int)fwdatamax;

            lendata = BitConverter.GetBytes(blocklen);

            data[2] = lendata[0];
            data[3] = lendata[1];
            data[4] = lendata[2];
            data[5] = lendata[3];

            dataWriter.WriteBytes(data);

            try
            {
                status = await Common.dfuctlCharacteristic.WriteValueAsync(dataWriter.DetachBuffer());
            }
            catch (Exception err)
            {
                status = GattCommunicationStatus.Unreachable;
            }

            if (status != GattCommunicationStatus.Success)
            {
                MouseFail();
            }
            else
            {
                SetNoResponseTimer(true);
            }

        }
        /// <summary>
        /// Sends one application-image block in 20-byte writes without response and updates the
        /// progress bar from the file position after each write. It then raises curpktno and writes
        /// byte 3 for the device's CRC, which is answered in STATE_SEL_FWDATA.
        /// </summary>
        async private void backgroundWorkerfwdatasend_DoWork(object sender, DoWorkEventArgs e)
        {
            // The worker thread takes the application's culture so the ResourceStr text it sets
            // comes in the chosen language.
            Thread.CurrentThread.CurrentUICulture = CLocalize.getInstance().getCulture();

            SetNoResponseTimer(false);
            // Set before the first await, so RunWorkerCompleted sees 1 when the handler yields.
            e.Result = 1;
            int len = Convert.ToInt32(e.Argument);
            FileStream binary = File.OpenRead(Common.GetFWFileName(false));
            // As for the init packet, the block starts curpktno * fwdatamax bytes into the file.
            binary.Position = (long)curpktno * fwdatamax;
            Common.SetCtrText(labelUpdateInfor, ResourceStr.updatefw, Common.lightgray);

            DataWriter dataWriter = new DataWriter();
            // Number of writes, rounded up: 4096 bytes give 204 full writes plus one of 16 bytes,
            // so 205; 4080 bytes give exactly 204.
            int count = len / 20;// 传输次数
            if ((len % 20) != 0) count++;
            byte[] data = new byte[20];
            for (int num = 0; num < count; num++)
            {
                // Cleared each time, so a short read leaves zeros in what is sent rather than the
                // previous chunk's bytes.
                Array.Clear(data, 0, 20);
                // The last partial chunk gets its own array of len % 20 bytes, 16 in the example
                // above, so the CRC and the write match the block's true length.
                if (num == count - 1 && (len % 20) != 0) { data = new byte[len % 20]; }
                binary.Read(data, 0, data.Length);
                Fwdatacrc.AddData(data);
                dataWriter.WriteBytes(data);

                // Before Windows 10 each write is preceded by a 20 ms pause; on a 4096-byte block
                // that adds about 4 seconds.
                if (device.IsWin10orGreater() == false)
                {
                    Thread.Sleep(20);
                }

                try
                {
                    status = await Common.dfupktCharacteristic.WriteValueAsync(dataWriter.DetachBuffer(), GattWriteOption.WriteWithoutResponse);
                }
                catch (Exception err)
                {
                    status = GattCommunicationStatus.Unreachable;
                }

                if (status == GattCommunicationStatus.Success)
                {
                    // Percent of the whole image, since the position is measured from the file
                    // start: position 35000 in a 70000-byte image shows 50%. The int cast
                    // truncates, so 99.9% shows 99.
                    Common.SetProgressValue(progressBarupdate, (int)(binary.Position * 100 / Common.GetFWLen()));
                    Common.SetCtrText(labelUpdateprogress, (int)(binary.Position * 100 / Common.GetFWLen()) + "%", Common.lightgray);
                }
                else
                {
                    binary.Close();
                    MouseFail();
                    return;
                }

            }
            // Block done: the file is closed and the index moves on before the CRC request.
            binary.Close(); curpktno++;

            // The CRC reply to byte 3 is handled as a select reply, which checks Fwdatacrc and
            // then sends the next header or the execute.
            curState = eState.STATE_SEL_FWDATA;
            dataWriter.WriteByte(3);
            try
            {
                status = await Common.dfuctlCharacteristic.WriteValueAsync(dataWriter.DetachBuffer());
            }
            catch (Exception err)
            {
                status = GattCommunicationStatus.Unreachable;
            }

            if (status != GattCommunicationStatus.Success)
            {
                MouseFail();
            }
            else
            {
                SetNoResponseTimer(true);
            }

        }

        /// <summary>
        /// Starts a new application-part select only when the result is 0; the send worker sets 1
        /// before its first await.
        /// </summary>
        private void backgroundWorkerfwdatasend_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (Convert.ToInt32(e.Result) == 0)
            {
                if (backgroundWorkerSelFWdata.IsBusy != true)
                {
                    backgroundWorkerSelFWdata.RunWorkerAsync();
                }
            }
        }
        /// <summary>
        /// Handles notifications from the read characteristic while a version query is pending. An
        /// accepted reply stops the check timer and stores the version, then either offers the
        /// update when the device is older or shows the up-to-date state with the next or exit
        /// label. Any exception inside, including one from a reply too short for index 7, is caught
        /// and ignored.
        /// </summary>
        private void RdCharacteristic_ValueChanged(GattCharacteristic sender, GattValueChangedEventArgs args)
        {
            Thread.CurrentThread.CurrentUICulture = CLocalize.getInstance().getCulture();

            byte[] reply;

            // Copies the notification payload into a new array.
            CryptographicBuffer.CopyToByteArray(args.CharacteristicValue, out reply);
     

            if (this.curcmd == FWCMD.GET_FWVER)
            {
                try
                {
                    string curfw = "";
                    // Only replies with byte 0 at least 1 and byte 7 equal to 0x02 are accepted;
                    // any other reply is ignored and timerCheckVer keeps running.
                    if (reply[0] >= 1 && reply[7] == 0x02)
                    {
                        timerCheckVer.Stop(); timerCheckVer.Enabled = false;
                        // Bytes 0, 1 and 2 become the three version parts, the last two padded to
                        // two digits, so 1, 2, 3 gives 1.02.03.
                        curfw = string.Format("{0:D}.{1:D2}.{2:D2}", reply[0], reply[1], reply[2]);
                        Common.updateInfo.SetCurMouseFWVer(curfw);
                        // The versions are compared part by part as numbers. "1.02.03" against
                        // "1.03.00" is negative, so the update is offered; zero or positive is
                        // treated as up to date.
                        int result = new Version(curfw).CompareTo(new Version(Common.GetNewFWVer(Common.updateInfo.GetCurMouseFWVer())));
                        Common.updateInfo.SetMouseSameVer(result);
                        // Older firmware: the update button is enabled again and the current and
                        // target versions are shown, the target in green.
                        if (result < 0)
                        {
                            EnableMyButton(buttonUpdate, true, Properties.Resources.button_update_normal);
                            if (Common.updateInfo.GetDockPID() == "0249")
                            {
                                Common.SetCtrText(labelCurFWver, ResourceStr.kbver + curfw, Common.lightgray);
                            }
                            else if(Common.updateInfo.GetDockPID() == "0F2C" ||Common.updateInfo.GetDockPID() == "0F36")
                            {
                                Common.SetCtrText(labelCurFWver, ResourceStr.devicever + curfw, Common.lightgray);
                            }
                            else
                            {
                                Common.SetCtrText(labelCurFWver, ResourceStr.mousever + curfw, Common.lightgray);
                            }
                            Common.SetCtrText(labeltargetver, ResourceStr.newver + Common.GetNewFWVer(Common.updateInfo.GetCurMouseFWVer()), Common.greendarktheme);
                        }
                        else
                        {
                            // Same or newer firmware: the success text is shown, and a note chosen
                            // by the mouse PID fills rtbNotereset.
                            Common.SetControlVisible(labelUpdateSucess,true);
                            Common.SetCtrText(labelUpdateSucess, ResourceStr.updatesuccessful, Common.greendarktheme);

                            if (Common.updateInfo.GetMousePID() == "0F2D")
                            {
                                // This handler runs off the UI thread, so the rich-text edits are
                                // queued to it with BeginInvoke; the box is hidden while its font,
                                // alignment and text change, then shown again.
                                this.BeginInvoke((MethodInvoker)delegate ()
                                {
                                    this.rtbNotereset.Visible = false;
                                    this.rtbNotereset.SelectionFont = new Font(this.rtbNotereset.Font, FontStyle.Regular);
                                    this.rtbNotereset.SelectionAlignment = HorizontalAlignment.Center;
                                    this.rtbNotereset.ForeColor = Color.White;
                                    this.rtbNotereset.Text = ResourceStr.ARGBnoneedupdate;
                                    this.rtbNotereset.SelectAll();
                                    this.rtbNotereset.Visible = true;
                                });
                            }
                            else if(Common.updateInfo.GetMousePID() == "009D")
                            {
                                this.BeginInvoke((MethodInvoker)delegate ()
                                {
                                    this.rtbNotereset.Visible = false;
                                    this.rtbNotereset.SelectionFont = new Font(this.rtbNotereset.Font, FontStyle.Regular);
                                    this.rtbNotereset.SelectionAlignment = HorizontalAlignment.Center;
                                    this.rtbNotereset.ForeColor = Color.White;
                                    this.rtbNotereset.Text = ResourceStr.mousenoneedupdate;
                                    this.rtbNotereset.SelectAll();
                                    this.rtbNotereset.Visible = true;
                                });
                            }
                            else if (Common.updateInfo.GetMousePID() == "0F36")
                            {
                                this.BeginInvoke((MethodInvoker)delegate ()
                                {
                                    this.rtbNotereset.Visible = false;
                                    this.rtbNotereset.SelectionFont = new Font(this.rtbNotereset.Font, FontStyle.Regular);
                                    this.rtbNotereset.SelectionAlignment = HorizontalAlignment.Center;
                                    this.rtbNotereset.ForeColor = Color.White;
                                    this.rtbNotereset.Text = ResourceStr.devicewithnewver;
                                    this.rtbNotereset.SelectAll();
                                    this.rtbNotereset.Visible = true;
                                });
                            }
                            else
                            {
                                // Other mouse PIDs show no note.
                                Common.SetControlVisible(rtbNotereset, false);
                            }
                            // The current-version line is hidden and the target line takes the
                            // prefix chosen by dock PID, so a single grey version line remains.
                            Common.SetControlVisible(labelCurFWver, false);
                            
                            if (Common.updateInfo.GetDockPID() == "0249")
                            {
                                Common.SetCtrText(labeltargetver, ResourceStr.kbver + Common.GetNewFWVer(Common.updateInfo.GetCurMouseFWVer()), Common.lightgray);
                            }
                            else if (Common.updateInfo.GetDockPID() == "0F2C" || Common.updateInfo.GetDockPID() == "0F36")
                            {
                                Common.SetCtrText(labeltargetver, ResourceStr.devicever + Common.GetNewFWVer(Common.updateInfo.GetCurMouseFWVer()), Common.lightgray);
                            }
                            else
                            {
                                Common.SetCtrText(labeltargetver, ResourceStr.mousever + Common.GetNewFWVer(Common.updateInfo.GetCurMouseFWVer()), Common.lightgray);
                            }

                            // Dock PID 0F36 ends with exit, which leads to the close page from
                            // buttonUpdate_Click; the others end with next, which leads to the
                            // summary.
                            if (Common.updateInfo.GetDockPID() == "0F36")
                            {
                                Common.SetCtrText(buttonUpdate, ResourceStr.exit, Common.btnfontcolor);
                            }
                            else
                            {
                                Common.SetCtrText(buttonUpdate, ResourceStr.next, Common.btnfontcolor);
                            }
                            EnableMyButton(buttonUpdate, true, Properties.Resources.button_update_normal);
                            // Records in shared state that this device passed the version check.
                            Common.MousePass = true;
                        }
                    }

                }
                catch (Exception err)
                {
                }
            }

        }

        /// <summary>
        /// Sets both the enabled state and the image; EnableMyButton calls it directly or through
        /// Invoke.
        /// </summary>
        private void EnableMyBTN(MyButton ctrl, bool enable, Image image)
        {
            ctrl.Enabled = enable;
            ctrl.BackgroundImage = image;
        }
        private delegate void EnableCtrldelegate(MyButton ctrl, bool enable, Image img);
        /// <summary>
        /// Off the UI thread the call is marshalled through Invoke. Either way both Enabled and the
        /// image are set.
        /// </summary>
        private void EnableMyButton(MyButton ctrl, bool enable, Image img)
        {
            if (ctrl.InvokeRequired)//是否跨執行緒
            {
                EnableCtrldelegate userMethod = new EnableCtrldelegate(this.EnableMyBTN);
                ctrl.Invoke(userMethod, new object[] { ctrl, enable, img });
            }
            else
            {
                EnableMyBTN(ctrl, enable, img);
            }
        }

        /// <summary>
        /// Sets only the button text; the image argument has no effect here.
        /// </summary>
        private void MyBTNTxt(MyButton ctrl, string txt, Image img)
        {
            ctrl.Text = txt;
        }

        private delegate void CtrlTxtdelegate(MyButton ctrl, string txt, Image img);
        /// <summary>
        /// A call from another thread is marshalled with Invoke, which waits for the UI thread; on
        /// the UI thread the text is set directly.
        /// </summary>
        private void SetMyButtonTxt(MyButton ctrl, string txt, Image img)
        {
            if (ctrl.InvokeRequired)//是否跨執行緒
            {
                CtrlTxtdelegate userMethod = new CtrlTxtdelegate(this.MyBTNTxt);
                ctrl.Invoke(userMethod, new object[] { ctrl, txt, img });
            }
            else
            {
                ctrl.Text = txt;
            }
        }

        /// <summary>
        /// Handles any failed step or bad reply: disarms the watchdog and counts the failure. While
        /// the count is within Common.MSUnReach it restarts the whole transfer from the init-packet
        /// select with the block index and both CRCs reset; beyond that it shows the retry box. It
        /// is called from worker and GATT threads, so it sets the culture and reaches the timer
        /// through SetNoResponseTimer.
        /// </summary>
        private void MouseFail()
        {
            Thread.CurrentThread.CurrentUICulture = CLocalize.getInstance().getCulture();

            SetNoResponseTimer(false);

            updaterfailretry++;
            if (updaterfailretry <= Common.MSUnReach)
            {
                curpktno = 0;
                initpktcrc.ResetCRC(); Fwdatacrc.ResetCRC();
                // The select worker sets STATE_SEL_INITPKT itself when it runs, so the state set
                // here holds only until then.
                curState = eState.STATE_SEL_FWDATA;

                if (backgroundWorkerSelInitPKT.IsBusy != true)
                {
                    backgroundWorkerSelInitPKT.RunWorkerAsync();
                }


            }
            else
            {
                ShowUpdateFailMsgBox();
            }
        }

        /// <summary>
        /// Retry closes this form with a next page chosen to start over. When
        /// Common.iswin8point1(device) is true it goes to the remove page; otherwise Common.dfuconn
        /// is cleared and a connect page is chosen by dock PID. Cancel shows the failure text in
        /// red and enables only the cancel button.
        /// </summary>
        private void ShowUpdateFailMsgBox()
        {

            if (MessageBox.Show(ResourceStr.mousefail, this.Text, MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Retry)
            {
                if (Common.iswin8point1(device))
                {
                    Common.NextPage = PageIndex.RemoveDFUMS;
                    Common.CloseWinForm(this);
                }
                else
                {
                    Common.dfuconn = false;
                    if (Common.updateInfo.GetDockPID() == "0F36")
                    {
                        Common.NextPage = PageIndex.ConectAtherisMS;
                    }
                    else
                    {
                        Common.NextPage = PageIndex.ConectDFUMS;
                    }
                    Common.CloseWinForm(this);
                }
            }
            else
            {
                Common.SetCtrText(labelUpdateInfor, ResourceStr.updatefail, Color.Red);
                EnableMyButton(buttonCancel, true, Properties.Resources.button_cancel_normal);
            }
        }
        /// <summary>
        /// A forms timer ticks only on the thread that runs the form's message loop, so the workers
        /// and the notification handler arm and stop the no-response timer there.
        /// </summary>
        private void SetNoResponseTimer(bool enabled)
        {
            Common.OnUIThread(this, () => timersendsuccessnoresponse.Enabled = enabled);
        }

        /// <summary>
        /// Fires when 10 seconds pass after a successful write with no notification. Notifications
        /// are switched off and back on with a 1-second gap. If re-enabling succeeds the transfer
        /// restarts from block 0; if it fails, the timer is armed again for the next try. Past
        /// Common.MAX_RETRY, the retry/cancel box is shown.
        /// </summary>
        private async void timersendsuccessnoresponse_Tick(object sender, EventArgs e)
        {
            // Stopped at once so the interval cannot elapse again while the awaits below let the
            // message loop run.
            timersendsuccessnoresponse.Enabled = false;
            timersendsuccessnoresponse.Stop();
            Thread.CurrentThread.CurrentUICulture = CLocalize.getInstance().getCulture();

            // Shares the counter with MouseFail, so earlier failures leave fewer timeouts before
            // the retry box.
            updaterfailretry++;

            if (updaterfailretry <= Common.MAX_RETRY)
            {
                try
                {
                    await Common.dfuctlCharacteristic.WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue.None);

                    // This pause blocks the UI thread for a second between the two descriptor
                    // writes.
                    Thread.Sleep(1000);


                    if (await Common.dfuctlCharacteristic.WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue.Notify) == GattCommunicationStatus.Success)
                    {
                        // Notifications are back on: the transfer starts again from block 0 of the
                        // init packet with both CRCs reset.
                        curpktno = 0;
                        initpktcrc.ResetCRC(); Fwdatacrc.ResetCRC();
                        if (backgroundWorkerSelInitPKT.IsBusy != true)
                        {
                            backgroundWorkerSelInitPKT.RunWorkerAsync();
                        }
                    }
                    else
                    {
                        // Rearming keeps the tick as the retry loop: each later tick counts one
                        // more attempt.
                        timersendsuccessnoresponse.Start();
                    }
                }
                catch (Exception err)
                {
                    timersendsuccessnoresponse.Start();
                }
            }
            else
            {
                ShowUpdateFailMsgBox();
            }


        }

        /// <summary>
        /// Handles every notification on the control characteristic. Byte 0 is the reply opcode and
        /// byte 1 the status, so a payload needs at least 2 bytes. Only Firmware_Request_reply is
        /// acted on and any other opcode is ignored. A non-success status goes to MouseFail; a
        /// success is dispatched by curState to the next worker.
        /// </summary>
        private void DfuctlCharacteristic_ValueChanged(GattCharacteristic sender, GattValueChangedEventArgs args)
        {
            Thread.CurrentThread.CurrentUICulture = CLocalize.getInstance().getCulture();

            // DataReader reads the whole notification into input.
            DataReader dataReader = DataReader.FromBuffer(args.CharacteristicValue);
            byte[] input = new byte[dataReader.UnconsumedBufferLength];
            dataReader.ReadBytes(input);

            eFU_Ctl_OP_Code iCurCmd = (eFU_Ctl_OP_Code)input[0];
            eFU_Status_Codes iStatus = (eFU_Status_Codes)input[1];
            switch (iCurCmd)
            {
                case eFU_Ctl_OP_Code.Firmware_Request_reply:
                    if (iStatus != eFU_Status_Codes.Success)
                    {
                        MouseFail();
                        break;
                    }
                    else
                    {
                        switch (curState)
                        {
                            case eState.STATE_SEL_INITPKT:
                                SetNoResponseTimer(false);
                                // Bytes 2..5 of the reply are read as a host-order UInt32, and
                                // bytes 6..9 give the block size, so a success reply must be at
                                // least 10 bytes long.
                                SelCRC32 = BitConverter.ToUInt32(input, 2);
                                // An all-ones value restarts the transfer from block 0 with both
                                // CRCs reset and progress shown as 0%. A value that differs from
                                // the CRC of what was sent fails; otherwise bytes 6..9 give the
                                // block size, and the next block header or the execute follows.
                                if (SelCRC32 == 0xFFFFFFFF)
                                {
                                    curpktno = 0;
                                    initpktcrc.ResetCRC(); Fwdatacrc.ResetCRC();

                                    Common.SetProgressValue(this.progressBarupdate, 0);
                                    Common.SetCtrText(labelUpdateprogress, 0 + "%", Common.lightgray);
                                    curState = eState.STATE_SEL_FWDATA;
                                    if (backgroundWorkerSelInitPKT.IsBusy != true)
                                    {
                                        backgroundWorkerSelInitPKT.RunWorkerAsync();
                                    }

                                }
                                else if (SelCRC32 != initpktcrc.Value)
                                {
                                    MouseFail();
                                }
                                else
                                {
                                    initpktmax = BitConverter.ToUInt32(input, 6);
                                    // Rounded-up division: a 300-byte init packet with a block
                                    // size of 256 gives (300 + 255) / 256 = 2 blocks. The block
                                    // size must be nonzero for this division.
                                    initpkttotal = (int)((Common.GetInitPKTLen() + initpktmax - 1) / initpktmax);
                                    curState = eState.STATE_SEND_INITPKT;
                                    // Blocks remain: the next header is written. All blocks sent
                                    // and the CRC matched: the execute command follows.
                                    if (curpktno < initpkttotal)
                                    {
                                        if (backgroundWorkerCreate.IsBusy != true)
                                        {
                                            backgroundWorkerCreate.RunWorkerAsync();
                                        }
                                    }
                                    else if (backgroundWorkerexcutecmd.IsBusy != true)
                                    {
                                        backgroundWorkerexcutecmd.RunWorkerAsync();
                                    }
                                }

                                break;
                            case eState.STATE_SEL_FWDATA:
                                SetNoResponseTimer(false);
                                // Same reply layout as for the init packet, checked against
                                // Fwdatacrc.
                                SelCRC32 = BitConverter.ToUInt32(input, 2);
                                if (SelCRC32 == 0xFFFFFFFF)
                                {
                                    // Only the block index goes back to 0 here before the
                                    // application select is sent again; Fwdatacrc and the progress
                                    // display keep their values.
                                    curpktno = 0;
                                    if (backgroundWorkerSelFWdata.IsBusy != true)
                                    {
                                        backgroundWorkerSelFWdata.RunWorkerAsync();
                                    }

                                }
                                else if (SelCRC32 != Fwdatacrc.Value)
                                {
                                    MouseFail();
                                }
                                else
                                {
                                    fwdatamax = BitConverter.ToUInt32(input, 6);
                                    // A 70000-byte image with a 4096-byte block size gives (70000
                                    // + 4095) / 4096 = 18 blocks.
                                    fwdatatotal = (int)((Common.GetFWLen() + fwdatamax - 1) / fwdatamax);
                                    curState = eState.STATE_SEND_FWDATA;
                                    if (curpktno < fwdatatotal)
                                    {
                                        if (backgroundWorkerCreateFWdata.IsBusy != true)
                                        {
                                            backgroundWorkerCreateFWdata.RunWorkerAsync();
                                        }
                                    }
                                    else if (backgroundWorkerexcutecmd.IsBusy != true)
                                    {
                                        backgroundWorkerexcutecmd.RunWorkerAsync();
                                    }
                                }
                                break;

                            case eState.STATE_SEND_INITPKT:
                                SetNoResponseTimer(false);
                                // The reply to a block header: the block's bytes follow. The reply
                                // to the execute: on to the application image.
                                if (curpktno < initpkttotal)
                                {
                                    if (backgroundWorkerinitpktdatasend.IsBusy != true)
                                    {
                                        // The block length is the smaller of the block size and
                                        // what remains: with 300 bytes, a size of 256 and curpktno
                                        // 1 it is min(256, 44) = 44.
                                        backgroundWorkerinitpktdatasend.RunWorkerAsync((int)Math.Min(initpktmax, Common.GetInitPKTLen() - curpktno * initpktmax));
                                    }
                                    break;
                                }
                                // The execute of the init packet was answered: the index restarts
                                // at 0 for the application image and its select follows.
                                curpktno = 0;
                                curState = eState.STATE_SEL_FWDATA;

                                if (backgroundWorkerSelFWdata.IsBusy != true)
                                {
                                    backgroundWorkerSelFWdata.RunWorkerAsync();
                                }

                                break;
                            case eState.STATE_SEND_FWDATA:
                                SetNoResponseTimer(false);
                                // The reply to a block header: the block's bytes follow. The reply
                                // to the execute of the image: the mouse restarts with it, and the
                                // version is read back once it is connected again.
                                if (curpktno < fwdatatotal)
                                {
                                    if (backgroundWorkerfwdatasend.IsBusy != true)
                                    {
                                        // With a 70000-byte image, size 4096 and curpktno 17 this
                                        // is min(4096, 368) = 368.
                                        backgroundWorkerfwdatasend.RunWorkerAsync((int)Math.Min(fwdatamax, Common.GetFWLen() - curpktno * fwdatamax));
                                    }
                                    break;
                                }
                                // The execute of the image was answered. Common.reconnect is the
                                // flag MouseUpdate_Shown checks before it queries the version.
                                Common.reconnect = true;
                                Common.NextPage = PageIndex.ConectAtherisMS;
                                Common.CloseWinForm(this);
                                break;
                            default:
                                break;
                        }

                    }
                    break;
                default:
                    break;
            }


        }

        /// <summary>
        /// Version check run as a worker. It subscribes the read handler, then up to five times
        /// waits a second, switches read notifications off and on, and writes the eight-byte query;
        /// the first successful query starts the 5-second timerCheckVer and ends the loop. Nothing
        /// happens when Common.Service is null, and an exception only moves on to the next attempt.
        /// </summary>
        async private void backgroundWorkerCheckVer_DoWork(object sender, DoWorkEventArgs e)
        {


            GattCommunicationStatus status;

            // Subscribed before notifications are switched on, so the reply finds the handler in
            // place.
            Common.rdCharacteristic.ValueChanged += RdCharacteristic_ValueChanged;

            if (Common.Service != null)
            {
                for (int count = 0; count < 5; count++)
                {
                    Thread.Sleep(1000);
                    try
                    {

                        status = await Common.rdCharacteristic.WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue.None);

                        Thread.Sleep(1000);


                        status = await Common.rdCharacteristic.WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue.Notify);
                        if (status == GattCommunicationStatus.Success)
                        {
                            curcmd = FWCMD.GET_FWVER;

                            DataWriter writer = new DataWriter();
                            byte[] data = new byte[8];
                            // The query is eight bytes, all zero except byte 5.
                            data[5] = 0x81;

                            writer.WriteBytes(data);
                            status = await Common.wrCharacteristic.WriteValueAsync(writer.DetachBuffer());

                            if (status == GattCommunicationStatus.Success)
                            {
                                // From here either an accepted reply stops the timer or its tick
                                // reports failure.
                                timerCheckVer.Enabled = true; timerCheckVer.Start();
                                break;
                            }

                        }

                    }
                    catch (Exception err)
                    {

                    }


                }
            }


        }

        /// <summary>
        /// Fits the header and buttons to the actual window size. Then, if Common.reconnect is set,
        /// it clears the flag and writes the version query, finding the service again when a write
        /// throws.
        /// </summary>
        private async void MouseUpdate_Shown(object sender, EventArgs e)
        {
            // Closing the window without a choice leaves the flow at the close page; the buttons
            // overwrite this.
            Common.NextPage = PageIndex.Close;
            // Layout values are scaled against the designed width of 730.
            float scale = this.Width / 730f;
            // The header font drops one point at a time until the label fits beside the logo with
            // a 50-pixel margin; at width 730 the limit is 730 - Common.logowidth - 50. AutoSize
            // recomputes the label width after each change.
            while (labelHeader.Width > this.Width - Common.logowidth * scale - 50f)
            {
                labelHeader.Font = new Font(labelHeader.Font.FontFamily, labelHeader.Font.Size - 1f);
            }
            // The update button sits 40 pixels from the right edge and Common.hspacebtnbottom from
            // the bottom; cancel sits to its left with Common.wspacebutton between them.
            buttonUpdate.Location = new Point(this.Size.Width - buttonUpdate.Width - 40, this.Size.Height - buttonUpdate.Height - Common.hspacebtnbottom);
            buttonCancel.Location = new Point(buttonUpdate.Location.X - Common.wspacebutton - buttonCancel.Width, buttonUpdate.Location.Y);

            // No watchdog from an earlier step may run on this form.
            timersendsuccessnoresponse.Enabled = false;
            timersendsuccessnoresponse.Stop();

            if (Common.reconnect)
            {
                Common.reconnect = false;
                try
                {
                    Common.rdCharacteristic.ValueChanged += RdCharacteristic_ValueChanged;

                    // Up to Common.MAX_RETRY query writes; a successful write ends the loop, and
                    // the reply is left to RdCharacteristic_ValueChanged.
                    for (int retry = 0; retry < Common.MAX_RETRY; retry++)
                    {
                        try
                        {
                            curcmd = FWCMD.GET_FWVER;

                            DataWriter writer = new DataWriter();
                            byte[] data = new byte[8];
                            data[5] = 0x81;

                            writer.WriteBytes(data);
                            if (await Common.wrCharacteristic.WriteValueAsync(writer.DetachBuffer()) == GattCommunicationStatus.Success)
                            {
                                break;
                            }
                        }
                        catch (Exception err)
                        {
                            // A failing write drops the service and both characteristics, then
                            // looks again for GATT services with the stored service UUID.
                            Common.Service.Dispose();
                            Common.Service = null;
                            Common.wrCharacteristic = null;
                            Common.rdCharacteristic = null;

                            int index = 0;
                            string deviceId = "";
                            DeviceInformationCollection devices = await DeviceInformation.FindAllAsync(GattDeviceService.GetDeviceSelectorFromUuid(Common.razerserviceguid), null);
                            if (devices.Count > 0)
                            {
                                for (int i = 0; i < devices.Count; i++)
                                {
                                    deviceId = devices[i].Id.ToUpper();
                                    // A device matches only when its Id contains both the stored
                                    // VID and PID; Windows writes their hex digits in lower case,
                                    // so the Id is upper-cased first, as the package's are.
                                    if (deviceId.Contains(Common.updateInfo.GetMouseVID()) && deviceId.Contains(Common.updateInfo.GetMousePID()))
                                    {
                                        // The 12 characters just before the first '#' after "PID"
                                        // in the upper-cased Id are read as a hexadecimal number,
                                        // and one is added before Common.SetDFUMac stores it. If
                                        // fewer than 12 characters precede that '#', Substring
                                        // throws and the outer catch ends the whole loop.
                                        index = deviceId.IndexOf('#', deviceId.IndexOf("PID")) - 12;
                                        Common.SetDFUMac(Convert.ToUInt64(deviceId.Substring(index, 12), 16) + 1);
                                        Common.Service = await GattDeviceService.FromIdAsync(devices[i].Id);
                                        if (Common.Service != null)
                                        {
                                            try
                                            {
                                                // The first characteristic with each UUID is taken.
                                                // If none is found, the field stays null as set
                                                // above. The version reply comes on the new read
                                                // characteristic, so it gets the handler and its
                                                // notifications are switched on.
                                                IReadOnlyList<GattCharacteristic> wrCharacteristics = Common.Service.GetCharacteristics(Common.razerwrCharacteristicguid);
                                                if (wrCharacteristics.Count > 0)
                                                {
                                                    Common.wrCharacteristic = wrCharacteristics[0];
                                                }
                                                IReadOnlyList<GattCharacteristic> rdCharacteristics = Common.Service.GetCharacteristics(Common.razerrdCharacteristicguid);
                                                if (rdCharacteristics.Count > 0)
                                                {
                                                    Common.rdCharacteristic = rdCharacteristics[0];
                                                    Common.rdCharacteristic.ValueChanged += RdCharacteristic_ValueChanged;
                                                    await Common.rdCharacteristic.WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue.Notify);
                                                }
                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // No service with that UUID was found, so Common.mouseconn is
                                // cleared.
                                Common.mouseconn = false;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Reached only when no accepted version reply arrived within 5 seconds: the failure text
        /// goes into the note box in red and cancel is enabled.
        /// </summary>
        private void timerCheckVer_Tick(object sender, EventArgs e)
        {
            timerCheckVer.Enabled = false;
            timerCheckVer.Stop();
            Common.SetCtrText(rtbNotereset, ResourceStr.updatefail, Color.Red);
            EnableMyButton(buttonCancel, true, Properties.Resources.button_cancel_normal);
        }

        /// <summary>
        /// Records the press point first, so a drag started on the button also moves the window.
        /// </summary>
        private void buttonCancel_MouseDown(object sender, MouseEventArgs e)
        {
            MouseUpdate_MouseDown(sender, e);
            buttonCancel.BackgroundImage = Properties.Resources.button_cancel_clicked;
        }


        private void buttonUpdate_MouseDown(object sender, MouseEventArgs e)
        {
            MouseUpdate_MouseDown(sender, e);
            buttonUpdate.BackgroundImage = Properties.Resources.button_update_click;
        }

        private void buttonCancel_Enter(object sender, EventArgs e)
        {
            buttonCancel.BackgroundImage = Properties.Resources.button_cancel_hover;
        }

        private void buttonCancel_Leave(object sender, EventArgs e)
        {

            buttonCancel.BackgroundImage = Properties.Resources.button_cancel_normal;
        }

        private void buttonUpdate_Enter(object sender, EventArgs e)
        {
            buttonUpdate.BackgroundImage = Properties.Resources.button_update_hover;
        }

        private void buttonUpdate_Leave(object sender, EventArgs e)
        {
            buttonUpdate.BackgroundImage = Properties.Resources.button_update_normal;
        }
        
        /// <summary>
        /// Stores the press point for dragging the borderless window; the Trace line goes to any
        /// attached listeners.
        /// </summary>
        private void MouseUpdate_MouseDown(object sender, MouseEventArgs e)
        {
            Trace.WriteLine(String.Format("MouseDown at: {0},{1}.", e.X, e.Y));
            lastPoint = new Point(e.X, e.Y);
        }

        /// <summary>
        /// While the left button is held, the window moves by the pointer's offset from the press
        /// point: pressing at (10, 5) and moving to (30, 12) shifts it 20 right and 7 down. The
        /// press point stays valid because the control moves with the window.
        /// </summary>
        private void MouseUpdate_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Left += e.X - lastPoint.X;
                this.Top += e.Y - lastPoint.Y;
            }
        }

        /// <summary>
        /// Disposes the components container, and the timers with it, then the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places every control. The no-response timer interval is 10000 ms and the
        /// version-check interval 5000 ms, both starting disabled. Every label, the progress bar
        /// and the buttons send mouse moves to the drag handler, and the form's Load, Shown and
        /// FormClosed handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MouseUpdate));
            this.labelHeader = new System.Windows.Forms.Label();
            this.labelPromptMessage = new System.Windows.Forms.Label();
            this.labelUpdateprogress = new System.Windows.Forms.Label();
            this.labelUpdateInfor = new System.Windows.Forms.Label();
            this.labeltargetver = new System.Windows.Forms.Label();
            this.labelCurFWver = new System.Windows.Forms.Label();
            this.backgroundWorkerCheckDfu = new System.ComponentModel.BackgroundWorker();
            this.labelUpdateSucess = new System.Windows.Forms.Label();
            this.labelCheckkb = new System.Windows.Forms.Label();
            this.backgroundWorkerSelInitPKT = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerCreate = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerinitpktdatasend = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerexcutecmd = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerSelFWdata = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerCreateFWdata = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerfwdatasend = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerCheckVer = new System.ComponentModel.BackgroundWorker();
            this.timersendsuccessnoresponse = new System.Windows.Forms.Timer(this.components);
            this.timerCheckVer = new System.Windows.Forms.Timer(this.components);
            this.progressBarupdate = new CustomProgressBar.CustomProgressBar();
            this.buttonUpdate = new MyButton();
            this.buttonCancel = new MyButton();
            this.rtbNotereset = new TransparentRichTextBox();
            this.SuspendLayout();
            // 
            // labelHeader
            // 
            this.labelHeader.AutoSize = true;
            this.labelHeader.BackColor = System.Drawing.Color.Transparent;
            this.labelHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.labelHeader.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelHeader.Location = new System.Drawing.Point(35, 28);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(356, 24);
            this.labelHeader.TabIndex = 4;
            this.labelHeader.Text = "IXTELIN TURRET FIRMWARE UPDATER";
            this.labelHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseUpdate_MouseDown);
            this.labelHeader.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MouseUpdate_MouseMove);
            // 
            // labelPromptMessage
            // 
            this.labelPromptMessage.BackColor = System.Drawing.Color.Transparent;
            this.labelPromptMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.labelPromptMessage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelPromptMessage.Location = new System.Drawing.Point(40, 319);
            this.labelPromptMessage.Name = "labelPromptMessage";
            this.labelPromptMessage.Size = new System.Drawing.Size(651, 30);
            this.labelPromptMessage.TabIndex = 20;
            this.labelPromptMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelPromptMessage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseUpdate_MouseDown);
            this.labelPromptMessage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MouseUpdate_MouseMove);
            // 
            // labelUpdateprogress
            // 
            this.labelUpdateprogress.BackColor = System.Drawing.Color.Transparent;
            this.labelUpdateprogress.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.labelUpdateprogress.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelUpdateprogress.Location = new System.Drawing.Point(622, 360);
            this.labelUpdateprogress.Name = "labelUpdateprogress";
            this.labelUpdateprogress.Size = new System.Drawing.Size(69, 18);
            this.labelUpdateprogress.TabIndex = 19;
            this.labelUpdateprogress.Text = "0%";
            this.labelUpdateprogress.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelUpdateprogress.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseUpdate_MouseDown);
            this.labelUpdateprogress.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MouseUpdate_MouseMove);
            // 
            // labelUpdateInfor
            // 
            this.labelUpdateInfor.BackColor = System.Drawing.Color.Transparent;
            this.labelUpdateInfor.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.labelUpdateInfor.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelUpdateInfor.Location = new System.Drawing.Point(40, 360);
            this.labelUpdateInfor.Name = "labelUpdateInfor";
            this.labelUpdateInfor.Size = new System.Drawing.Size(295, 18);
            this.labelUpdateInfor.TabIndex = 18;
            this.labelUpdateInfor.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseUpdate_MouseDown);
            this.labelUpdateInfor.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MouseUpdate_MouseMove);
            // 
            // labeltargetver
            // 
            this.labeltargetver.AutoSize = true;
            this.labeltargetver.BackColor = System.Drawing.Color.Transparent;
            this.labeltargetver.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.labeltargetver.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labeltargetver.Location = new System.Drawing.Point(39, 529);
            this.labeltargetver.Name = "labeltargetver";
            this.labeltargetver.Size = new System.Drawing.Size(106, 18);
            this.labeltargetver.TabIndex = 25;
            this.labeltargetver.Text = "Latest Version:";
            this.labeltargetver.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseUpdate_MouseDown);
            this.labeltargetver.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MouseUpdate_MouseMove);
            // 
            // labelCurFWver
            // 
            this.labelCurFWver.AutoSize = true;
            this.labelCurFWver.BackColor = System.Drawing.Color.Transparent;
            this.labelCurFWver.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.labelCurFWver.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelCurFWver.Location = new System.Drawing.Point(39, 499);
            this.labelCurFWver.Name = "labelCurFWver";
            this.labelCurFWver.Size = new System.Drawing.Size(111, 18);
            this.labelCurFWver.TabIndex = 24;
            this.labelCurFWver.Text = "Device Version:";
            this.labelCurFWver.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseUpdate_MouseDown);
            this.labelCurFWver.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MouseUpdate_MouseMove);
            // 
            // backgroundWorkerCheckDfu
            // 
            this.backgroundWorkerCheckDfu.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerCheckDfu_DoWork);
            this.backgroundWorkerCheckDfu.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerCheckDfu_RunWorkerCompleted);
            // 
            // labelUpdateSucess
            // 
            this.labelUpdateSucess.BackColor = System.Drawing.Color.Transparent;
            this.labelUpdateSucess.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.labelUpdateSucess.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelUpdateSucess.Location = new System.Drawing.Point(38, 318);
            this.labelUpdateSucess.Name = "labelUpdateSucess";
            this.labelUpdateSucess.Size = new System.Drawing.Size(653, 42);
            this.labelUpdateSucess.TabIndex = 26;
            this.labelUpdateSucess.Text = "label1";
            this.labelUpdateSucess.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelUpdateSucess.Visible = false;
            this.labelUpdateSucess.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseUpdate_MouseDown);
            this.labelUpdateSucess.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MouseUpdate_MouseMove);
            // 
            // labelCheckkb
            // 
            this.labelCheckkb.BackColor = System.Drawing.Color.Transparent;
            this.labelCheckkb.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.labelCheckkb.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelCheckkb.Location = new System.Drawing.Point(38, 420);
            this.labelCheckkb.Name = "labelCheckkb";
            this.labelCheckkb.Size = new System.Drawing.Size(653, 25);
            this.labelCheckkb.TabIndex = 27;
            this.labelCheckkb.Text = "label1";
            this.labelCheckkb.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelCheckkb.Visible = false;
            this.labelCheckkb.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseUpdate_MouseDown);
            this.labelCheckkb.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MouseUpdate_MouseMove);
            // 
            // backgroundWorkerSelInitPKT
            // 
            this.backgroundWorkerSelInitPKT.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerSelInitPKT_DoWork);
            // 
            // backgroundWorkerCreate
            // 
            this.backgroundWorkerCreate.WorkerReportsProgress = true;
            this.backgroundWorkerCreate.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerCreate_DoWork);
            // 
            // backgroundWorkerinitpktdatasend
            // 
            this.backgroundWorkerinitpktdatasend.WorkerReportsProgress = true;
            this.backgroundWorkerinitpktdatasend.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerinitpktdatasend_DoWork);
            this.backgroundWorkerinitpktdatasend.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerinitpktdatasend_ProgressChanged);
            // 
            // backgroundWorkerexcutecmd
            // 
            this.backgroundWorkerexcutecmd.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerexcutecmd_DoWork);
            // 
            // backgroundWorkerSelFWdata
            // 
            this.backgroundWorkerSelFWdata.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerSelFWdata_DoWork);
            // 
            // backgroundWorkerCreateFWdata
            // 
            this.backgroundWorkerCreateFWdata.WorkerReportsProgress = true;
            this.backgroundWorkerCreateFWdata.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerCreateFWdata_DoWork);
            // 
            // backgroundWorkerfwdatasend
            // 
            this.backgroundWorkerfwdatasend.WorkerReportsProgress = true;
            this.backgroundWorkerfwdatasend.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerfwdatasend_DoWork);
            this.backgroundWorkerfwdatasend.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerfwdatasend_RunWorkerCompleted);
            // 
            // backgroundWorkerCheckVer
            // 
            this.backgroundWorkerCheckVer.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerCheckVer_DoWork);
            // 
            // timersendsuccessnoresponse
            // 
            this.timersendsuccessnoresponse.Interval = 10000;
            this.timersendsuccessnoresponse.Tick += new System.EventHandler(this.timersendsuccessnoresponse_Tick);
            // 
            // timerCheckVer
            // 
            this.timerCheckVer.Interval = 5000;
            this.timerCheckVer.Tick += new System.EventHandler(this.timerCheckVer_Tick);
            // 
            // progressBarupdate
            // 
            this.progressBarupdate.BackColor = System.Drawing.Color.Transparent;
            this.progressBarupdate.Location = new System.Drawing.Point(40, 384);
            this.progressBarupdate.Margin = new System.Windows.Forms.Padding(0);
            this.progressBarupdate.Maximum = 100;
            this.progressBarupdate.Minimum = 0;
            this.progressBarupdate.Name = "progressBarupdate";
            this.progressBarupdate.ProgressBarBorderColor = System.Drawing.Color.Transparent;
            this.progressBarupdate.ProgressBarColor = System.Drawing.Color.FromArgb(68, 214, 44);
            this.progressBarupdate.ProgressFont = new System.Drawing.Font("Arial", 10F);
            this.progressBarupdate.Size = new System.Drawing.Size(651, 7);
            this.progressBarupdate.TabIndex = 29;
            this.progressBarupdate.TabStop = false;
            this.progressBarupdate.Value = 0;
            this.progressBarupdate.Visible = false;
            this.progressBarupdate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseUpdate_MouseDown);
            this.progressBarupdate.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MouseUpdate_MouseMove);
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.AutoSize = true;
            this.buttonUpdate.BackColor = System.Drawing.Color.Transparent;
            this.buttonUpdate.BackgroundImage = Properties.Resources.button_update_normal;
            this.buttonUpdate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonUpdate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonUpdate.EnabledSet = true;
            this.buttonUpdate.FlatAppearance.BorderSize = 0;
            this.buttonUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonUpdate.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.buttonUpdate.ForeColor = System.Drawing.Color.White;
            this.buttonUpdate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonUpdate.Location = new System.Drawing.Point(601, 521);
            this.buttonUpdate.Margin = new System.Windows.Forms.Padding(0);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.ShowFocusRect = false;
            this.buttonUpdate.Size = new System.Drawing.Size(104, 41);
            this.buttonUpdate.TabIndex = 23;
            this.buttonUpdate.Text = "UPDATE";
            this.buttonUpdate.UseVisualStyleBackColor = false;
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            this.buttonUpdate.Enter += new System.EventHandler(this.buttonUpdate_Enter);
            this.buttonUpdate.Leave += new System.EventHandler(this.buttonUpdate_Leave);
            this.buttonUpdate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonUpdate_MouseDown);
            this.buttonUpdate.MouseEnter += new System.EventHandler(this.buttonUpdate_MouseEnter);
            this.buttonUpdate.MouseLeave += new System.EventHandler(this.buttonUpdate_MouseLeave);
            this.buttonUpdate.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MouseUpdate_MouseMove);
            // 
            // buttonCancel
            // 
            this.buttonCancel.AutoSize = true;
            this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.BackgroundImage = Properties.Resources.button_cancel_normal;
            this.buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonCancel.EnabledSet = true;
            this.buttonCancel.FlatAppearance.BorderSize = 0;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.buttonCancel.ForeColor = System.Drawing.Color.White;
            this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCancel.Location = new System.Drawing.Point(496, 521);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(0);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.ShowFocusRect = false;
            this.buttonCancel.Size = new System.Drawing.Size(104, 41);
            this.buttonCancel.TabIndex = 22;
            this.buttonCancel.Text = "SKIP";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.buttonCancel.Enter += new System.EventHandler(this.buttonCancel_Enter);
            this.buttonCancel.Leave += new System.EventHandler(this.buttonCancel_Leave);
            this.buttonCancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonCancel_MouseDown);
            this.buttonCancel.MouseEnter += new System.EventHandler(this.buttonCancel_MouseEnter);
            this.buttonCancel.MouseLeave += new System.EventHandler(this.buttonCancel_MouseLeave);
            this.buttonCancel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MouseUpdate_MouseMove);
            // 
            // rtbNotereset
            // 
            this.rtbNotereset.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbNotereset.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.rtbNotereset.Location = new System.Drawing.Point(38, 366);
            this.rtbNotereset.Name = "rtbNotereset";
            this.rtbNotereset.ReadOnly = true;
            this.rtbNotereset.Size = new System.Drawing.Size(653, 97);
            this.rtbNotereset.TabIndex = 30;
            this.rtbNotereset.TabStop = false;
            this.rtbNotereset.Text = "";
            // 
            // MouseUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = Properties.Resources.shrinkbasiliskxhyperspeed;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(730, 574);
            this.Controls.Add(this.rtbNotereset);
            this.Controls.Add(this.progressBarupdate);
            this.Controls.Add(this.labelCheckkb);
            this.Controls.Add(this.labelUpdateSucess);
            this.Controls.Add(this.labeltargetver);
            this.Controls.Add(this.labelCurFWver);
            this.Controls.Add(this.buttonUpdate);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelPromptMessage);
            this.Controls.Add(this.labelUpdateprogress);
            this.Controls.Add(this.labelUpdateInfor);
            this.Controls.Add(this.labelHeader);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MouseUpdate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MouseUpdate";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MouseUpdate_FormClosed);
            this.Load += new System.EventHandler(this.MouseUpdate_Load);
            this.Shown += new System.EventHandler(this.MouseUpdate_Shown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseUpdate_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MouseUpdate_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Fills rtbNotereset with a reset note and bolds the phrase ResourceStr.nopoweroff. That
        /// phrase must occur in the note text, because IndexOf returns -1 otherwise and
        /// SelectionStart does not accept it. SelectAll then selects the whole text.
        /// </summary>
        private void ShowGlitterWirelessResetNote()
        {
            rtbNotereset.SelectionAlignment = HorizontalAlignment.Center;
            rtbNotereset.ForeColor = Color.White;
            this.rtbNotereset.Text = ResourceStr.glitterwirelessreset;
            this.rtbNotereset.SelectionStart = rtbNotereset.Text.IndexOf(ResourceStr.nopoweroff);
            this.rtbNotereset.SelectionLength = ResourceStr.nopoweroff.Length;
            this.rtbNotereset.SelectionFont = new Font(rtbNotereset.Font, FontStyle.Bold);
            this.rtbNotereset.SelectAll();
        }
        /// <summary>
        /// Same pattern with ResourceStr.mousereset as the text and ResourceStr.noswitchoffmouse as
        /// the bold phrase.
        /// </summary>
        private void ShowMouseResetNote()
        {
            rtbNotereset.SelectionAlignment = HorizontalAlignment.Center;
            rtbNotereset.ForeColor = Color.White;
           this.rtbNotereset.Text = ResourceStr.mousereset;
           this.rtbNotereset.SelectionStart = rtbNotereset.Text.IndexOf(ResourceStr.noswitchoffmouse);
           this.rtbNotereset.SelectionLength = ResourceStr.noswitchoffmouse.Length;
           this.rtbNotereset.SelectionFont = new Font(rtbNotereset.Font, FontStyle.Bold);
           this.rtbNotereset.SelectAll();
        }
        /// <summary>
        /// Sets the note text with no bold phrase.
        /// </summary>
        private void ShowParisResetNote()
        {
            rtbNotereset.SelectionAlignment = HorizontalAlignment.Center;
            rtbNotereset.ForeColor = Color.White;
            this.rtbNotereset.Text = ResourceStr.parisreset;
        }

        private void MouseUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// Closes this form; Common.NextPage keeps whatever value was last set.
        /// </summary>
        private void CloseForm()
        {
           
            this.Close();
        }
    }

}
