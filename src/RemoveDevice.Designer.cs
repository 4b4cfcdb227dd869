namespace AtherisCustomerFWU
{
    partial class RemoveDevice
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoveDevice));
            this.labelHeader = new System.Windows.Forms.Label();
            this.labelpreviouslyconnected = new System.Windows.Forms.Label();
            this.labelremovedevicefromapp = new System.Windows.Forms.Label();
            this.linkLabelBT = new UILinkLabel();
            this.buttonNext = new CustomerFirmwareUpdater.MyButton();
            this.buttonCancel = new CustomerFirmwareUpdater.MyButton();
            this.labelremovedevice = new System.Windows.Forms.Label();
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
            this.labelHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RemoveDevice_MouseDown);
            this.labelHeader.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RemoveDevice_MouseMove);
            // 
            // labelpreviouslyconnected
            // 
            this.labelpreviouslyconnected.BackColor = System.Drawing.Color.Transparent;
            this.labelpreviouslyconnected.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.labelpreviouslyconnected.ForeColor = System.Drawing.Color.White;
            this.labelpreviouslyconnected.Location = new System.Drawing.Point(268, 122);
            this.labelpreviouslyconnected.Name = "labelpreviouslyconnected";
            this.labelpreviouslyconnected.Size = new System.Drawing.Size(405, 86);
            this.labelpreviouslyconnected.TabIndex = 5;
            this.labelpreviouslyconnected.Text = resources.GetString("labelpreviouslyconnected.Text");
            this.labelpreviouslyconnected.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelpreviouslyconnected.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RemoveDevice_MouseDown);
            this.labelpreviouslyconnected.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RemoveDevice_MouseMove);
            // 
            // labelremovedevicefromapp
            // 
            this.labelremovedevicefromapp.BackColor = System.Drawing.Color.Transparent;
            this.labelremovedevicefromapp.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.labelremovedevicefromapp.ForeColor = System.Drawing.Color.White;
            this.labelremovedevicefromapp.Location = new System.Drawing.Point(268, 427);
            this.labelremovedevicefromapp.Name = "labelremovedevicefromapp";
            this.labelremovedevicefromapp.Size = new System.Drawing.Size(405, 90);
            this.labelremovedevicefromapp.TabIndex = 28;
            this.labelremovedevicefromapp.Text = "To remove the ARGB controller from your phone, open the Ixtelin Chroma RGB app. On its settings, tap “Known Devices”, swipe on the “Chroma Wireless ARGB Controller”, and tap the trash icon. ";
            this.labelremovedevicefromapp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // linkLabelBT
            // 
            this.linkLabelBT.ActiveLinkColor = System.Drawing.Color.Gray;
            this.linkLabelBT.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelBT.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.linkLabelBT.ForeColor = System.Drawing.Color.White;
            this.linkLabelBT.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.linkLabelBT.LinkColor = System.Drawing.Color.White;
            this.linkLabelBT.Location = new System.Drawing.Point(270, 338);
            this.linkLabelBT.Name = "linkLabelBT";
            this.linkLabelBT.ShowFocusRect = false;
            this.linkLabelBT.Size = new System.Drawing.Size(376, 29);
            this.linkLabelBT.TabIndex = 39;
            this.linkLabelBT.TabStop = true;
            this.linkLabelBT.Text = "Open Bluetooth && other devices";
            this.linkLabelBT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkLabelBT.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelBT_LinkClicked);
            // 
            // buttonNext
            // 
            this.buttonNext.AutoSize = true;
            this.buttonNext.BackColor = System.Drawing.Color.Transparent;
            this.buttonNext.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.button_update_normal;
            this.buttonNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonNext.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonNext.EnabledSet = true;
            this.buttonNext.FlatAppearance.BorderSize = 0;
            this.buttonNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.buttonNext.ForeColor = System.Drawing.Color.White;
            this.buttonNext.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonNext.Location = new System.Drawing.Point(599, 589);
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
            this.buttonNext.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RemoveDevice_MouseMove);
            // 
            // buttonCancel
            // 
            this.buttonCancel.AutoSize = true;
            this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.button_cancel_normal;
            this.buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonCancel.EnabledSet = true;
            this.buttonCancel.FlatAppearance.BorderSize = 0;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.buttonCancel.ForeColor = System.Drawing.Color.White;
            this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCancel.Location = new System.Drawing.Point(494, 589);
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
            this.buttonCancel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RemoveDevice_MouseMove);
            // 
            // labelremovedevice
            // 
            this.labelremovedevice.BackColor = System.Drawing.Color.Transparent;
            this.labelremovedevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.labelremovedevice.ForeColor = System.Drawing.Color.White;
            this.labelremovedevice.Location = new System.Drawing.Point(270, 261);
            this.labelremovedevice.Name = "labelremovedevice";
            this.labelremovedevice.Size = new System.Drawing.Size(405, 72);
            this.labelremovedevice.TabIndex = 41;
            this.labelremovedevice.Text = "To remove it from Windows, on your computer’s Bluetooth settings, select \"Ixtelin ARGB\" and click the \"Remove device\" button.";
            this.labelremovedevice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RemoveDevice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.removal;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(730, 800);
            this.Controls.Add(this.labelremovedevice);
            this.Controls.Add(this.linkLabelBT);
            this.Controls.Add(this.labelremovedevicefromapp);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelpreviouslyconnected);
            this.Controls.Add(this.labelHeader);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RemoveDevice";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ConectDFUMS";
            this.Load += new System.EventHandler(this.RemoveDevice_Load);
            this.Shown += new System.EventHandler(this.RemoveDevice_Shown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RemoveDevice_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RemoveDevice_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label labelHeader;
        private System.Windows.Forms.Label labelpreviouslyconnected;
        private CustomerFirmwareUpdater.MyButton buttonNext;
        private CustomerFirmwareUpdater.MyButton buttonCancel;
        private System.Windows.Forms.Label labelremovedevicefromapp;
        private UILinkLabel linkLabelBT;
        private System.Windows.Forms.Label labelremovedevice;
    }
}
