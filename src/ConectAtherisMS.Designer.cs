namespace AtherisCustomerFWU
{
    partial class ConectAtherisMS
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConectAtherisMS));
            this.labelHeader = new System.Windows.Forms.Label();
            this.labelswitchtobt = new System.Windows.Forms.Label();
            this.labelPairAtheris = new System.Windows.Forms.Label();
            this.backgroundWorkerCheckMSconn = new System.ComponentModel.BackgroundWorker();
            this.labelenterpairingmode = new System.Windows.Forms.Label();
            this.rtbenterpairingmode = new TransparentRichTextBox();
            this.rtbselectdevice = new TransparentRichTextBox();
            this.linkLabelopenbtsetting = new UILinkLabel();
            this.buttonNext = new CustomerFirmwareUpdater.MyButton();
            this.buttonCancel = new CustomerFirmwareUpdater.MyButton();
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
            this.labelHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConectAtherisMS_MouseDown);
            this.labelHeader.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConectAtherisMS_MouseMove);
            // 
            // labelswitchtobt
            // 
            this.labelswitchtobt.BackColor = System.Drawing.Color.Transparent;
            this.labelswitchtobt.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.labelswitchtobt.ForeColor = System.Drawing.Color.White;
            this.labelswitchtobt.Location = new System.Drawing.Point(286, 115);
            this.labelswitchtobt.Name = "labelswitchtobt";
            this.labelswitchtobt.Size = new System.Drawing.Size(383, 96);
            this.labelswitchtobt.TabIndex = 5;
            this.labelswitchtobt.Text = "label1";
            this.labelswitchtobt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelswitchtobt.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConectAtherisMS_MouseDown);
            this.labelswitchtobt.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConectAtherisMS_MouseMove);
            // 
            // labelPairAtheris
            // 
            this.labelPairAtheris.BackColor = System.Drawing.Color.Transparent;
            this.labelPairAtheris.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.labelPairAtheris.ForeColor = System.Drawing.Color.White;
            this.labelPairAtheris.Location = new System.Drawing.Point(283, 570);
            this.labelPairAtheris.Name = "labelPairAtheris";
            this.labelPairAtheris.Size = new System.Drawing.Size(383, 96);
            this.labelPairAtheris.TabIndex = 7;
            this.labelPairAtheris.Text = "label1";
            this.labelPairAtheris.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelPairAtheris.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConectAtherisMS_MouseDown);
            this.labelPairAtheris.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConectAtherisMS_MouseMove);
            // 
            // backgroundWorkerCheckMSconn
            // 
            this.backgroundWorkerCheckMSconn.WorkerSupportsCancellation = true;
            this.backgroundWorkerCheckMSconn.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerCheckMSconn_DoWork);
            // 
            // labelenterpairingmode
            // 
            this.labelenterpairingmode.BackColor = System.Drawing.Color.Transparent;
            this.labelenterpairingmode.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.labelenterpairingmode.ForeColor = System.Drawing.Color.White;
            this.labelenterpairingmode.Location = new System.Drawing.Point(286, 254);
            this.labelenterpairingmode.Name = "labelenterpairingmode";
            this.labelenterpairingmode.Size = new System.Drawing.Size(380, 131);
            this.labelenterpairingmode.TabIndex = 34;
            this.labelenterpairingmode.Text = "label1";
            this.labelenterpairingmode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelenterpairingmode.Visible = false;
            // 
            // rtbenterpairingmode
            // 
            this.rtbenterpairingmode.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbenterpairingmode.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.rtbenterpairingmode.ForeColor = System.Drawing.Color.White;
            this.rtbenterpairingmode.Location = new System.Drawing.Point(286, 272);
            this.rtbenterpairingmode.Name = "rtbenterpairingmode";
            this.rtbenterpairingmode.ReadOnly = true;
            this.rtbenterpairingmode.Size = new System.Drawing.Size(383, 96);
            this.rtbenterpairingmode.TabIndex = 33;
            this.rtbenterpairingmode.TabStop = false;
            this.rtbenterpairingmode.Text = "";
            // 
            // rtbselectdevice
            // 
            this.rtbselectdevice.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbselectdevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtbselectdevice.Location = new System.Drawing.Point(286, 375);
            this.rtbselectdevice.Name = "rtbselectdevice";
            this.rtbselectdevice.ReadOnly = true;
            this.rtbselectdevice.Size = new System.Drawing.Size(383, 63);
            this.rtbselectdevice.TabIndex = 32;
            this.rtbselectdevice.TabStop = false;
            this.rtbselectdevice.Text = "";
            this.rtbselectdevice.Visible = false;
            // 
            // linkLabelopenbtsetting
            // 
            this.linkLabelopenbtsetting.ActiveLinkColor = System.Drawing.Color.Gray;
            this.linkLabelopenbtsetting.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelopenbtsetting.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.linkLabelopenbtsetting.ForeColor = System.Drawing.Color.White;
            this.linkLabelopenbtsetting.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.linkLabelopenbtsetting.LinkColor = System.Drawing.Color.White;
            this.linkLabelopenbtsetting.Location = new System.Drawing.Point(286, 430);
            this.linkLabelopenbtsetting.Margin = new System.Windows.Forms.Padding(0);
            this.linkLabelopenbtsetting.Name = "linkLabelopenbtsetting";
            this.linkLabelopenbtsetting.ShowFocusRect = false;
            this.linkLabelopenbtsetting.Size = new System.Drawing.Size(383, 81);
            this.linkLabelopenbtsetting.TabIndex = 31;
            this.linkLabelopenbtsetting.TabStop = true;
            this.linkLabelopenbtsetting.Text = "linkLabel1";
            this.linkLabelopenbtsetting.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkLabelopenbtsetting.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelopenbtsetting_LinkClicked);
            this.linkLabelopenbtsetting.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConectAtherisMS_MouseDown);
            this.linkLabelopenbtsetting.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConectAtherisMS_MouseMove);
            // 
            // buttonNext
            // 
            this.buttonNext.AutoSize = true;
            this.buttonNext.BackColor = System.Drawing.Color.Transparent;
            this.buttonNext.BackgroundImage = AtherisCustomerFWU.Properties.Resources.button_update_normal;
            this.buttonNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonNext.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonNext.Enabled = false;
            this.buttonNext.EnabledSet = true;
            this.buttonNext.FlatAppearance.BorderSize = 0;
            this.buttonNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.buttonNext.ForeColor = System.Drawing.Color.White;
            this.buttonNext.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonNext.Location = new System.Drawing.Point(597, 735);
            this.buttonNext.Margin = new System.Windows.Forms.Padding(0);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.ShowFocusRect = false;
            this.buttonNext.Size = new System.Drawing.Size(104, 41);
            this.buttonNext.TabIndex = 27;
            this.buttonNext.TabStop = false;
            this.buttonNext.Text = "NEXT";
            this.buttonNext.UseVisualStyleBackColor = false;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            this.buttonNext.Enter += new System.EventHandler(this.buttonNext_Enter);
            this.buttonNext.Leave += new System.EventHandler(this.buttonNext_Leave);
            this.buttonNext.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonNext_MouseDown);
            this.buttonNext.MouseEnter += new System.EventHandler(this.buttonNext_MouseEnter);
            this.buttonNext.MouseLeave += new System.EventHandler(this.buttonNext_MouseLeave);
            this.buttonNext.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConectAtherisMS_MouseMove);
            // 
            // buttonCancel
            // 
            this.buttonCancel.AutoSize = true;
            this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.BackgroundImage = AtherisCustomerFWU.Properties.Resources.button_cancel_normal;
            this.buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonCancel.EnabledSet = true;
            this.buttonCancel.FlatAppearance.BorderSize = 0;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.buttonCancel.ForeColor = System.Drawing.Color.White;
            this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCancel.Location = new System.Drawing.Point(492, 735);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(0);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.ShowFocusRect = false;
            this.buttonCancel.Size = new System.Drawing.Size(104, 41);
            this.buttonCancel.TabIndex = 26;
            this.buttonCancel.Text = "SKIP";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.buttonCancel.Enter += new System.EventHandler(this.buttonCancel_Enter);
            this.buttonCancel.Leave += new System.EventHandler(this.buttonCancel_Leave);
            this.buttonCancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonCancel_MouseDown);
            this.buttonCancel.MouseEnter += new System.EventHandler(this.buttonCancel_MouseEnter);
            this.buttonCancel.MouseLeave += new System.EventHandler(this.buttonCancel_MouseLeave);
            this.buttonCancel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConectAtherisMS_MouseMove);
            // 
            // ConectAtherisMS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.BackgroundImage = AtherisCustomerFWU.Properties.Resources.connbasiliskxmouse;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(730, 776);
            this.Controls.Add(this.labelenterpairingmode);
            this.Controls.Add(this.rtbenterpairingmode);
            this.Controls.Add(this.rtbselectdevice);
            this.Controls.Add(this.linkLabelopenbtsetting);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelPairAtheris);
            this.Controls.Add(this.labelswitchtobt);
            this.Controls.Add(this.labelHeader);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ConectAtherisMS";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ConectAtherisMS_FormClosed);
            this.Load += new System.EventHandler(this.ConectAtherisMS_Load);
            this.Shown += new System.EventHandler(this.ConectAtherisMS_Shown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConectAtherisMS_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConectAtherisMS_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelHeader;
        private System.Windows.Forms.Label labelswitchtobt;
        private System.Windows.Forms.Label labelPairAtheris;
        private CustomerFirmwareUpdater.MyButton buttonNext;
        private CustomerFirmwareUpdater.MyButton buttonCancel;
        private UILinkLabel linkLabelopenbtsetting;
        private System.ComponentModel.BackgroundWorker backgroundWorkerCheckMSconn;
        private TransparentRichTextBox rtbselectdevice;
        private TransparentRichTextBox rtbenterpairingmode;
        private System.Windows.Forms.Label labelenterpairingmode;
    }
}
