namespace AtherisCustomerFWU
{
    partial class FormWelcome
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormWelcome));
            this.labelNote4 = new System.Windows.Forms.Label();
            this.labelNote3 = new System.Windows.Forms.Label();
            this.labelNote2 = new System.Windows.Forms.Label();
            this.labelPleaseNote = new System.Windows.Forms.Label();
            this.labelWelcomeMSG1 = new System.Windows.Forms.Label();
            this.labelHeader = new System.Windows.Forms.Label();
            this.backgroundWorkerCheckBT = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerCloseIxtelinApps = new System.ComponentModel.BackgroundWorker();
            this.buttonCancel = new CustomerFirmwareUpdater.MyButton();
            this.buttonNext = new CustomerFirmwareUpdater.MyButton();
            this.linkLabelNote1 = new AtherisCustomerFWU.UILinkLabel();
            this.SuspendLayout();
            // 
            // labelNote4
            // 
            this.labelNote4.BackColor = System.Drawing.Color.Transparent;
            this.labelNote4.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNote4.Location = new System.Drawing.Point(37, 468);
            this.labelNote4.Name = "labelNote4";
            this.labelNote4.Size = new System.Drawing.Size(681, 20);
            this.labelNote4.TabIndex = 28;
            this.labelNote4.Text = "label1";
            this.labelNote4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseDown);
            this.labelNote4.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseMove);
            // 
            // labelNote3
            // 
            this.labelNote3.BackColor = System.Drawing.Color.Transparent;
            this.labelNote3.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNote3.Location = new System.Drawing.Point(37, 441);
            this.labelNote3.Name = "labelNote3";
            this.labelNote3.Size = new System.Drawing.Size(681, 20);
            this.labelNote3.TabIndex = 27;
            this.labelNote3.Text = "label1";
            this.labelNote3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseDown);
            this.labelNote3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseMove);
            // 
            // labelNote2
            // 
            this.labelNote2.BackColor = System.Drawing.Color.Transparent;
            this.labelNote2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNote2.Location = new System.Drawing.Point(37, 414);
            this.labelNote2.Name = "labelNote2";
            this.labelNote2.Size = new System.Drawing.Size(681, 20);
            this.labelNote2.TabIndex = 26;
            this.labelNote2.Text = "label1";
            this.labelNote2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseDown);
            this.labelNote2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseMove);
            // 
            // labelPleaseNote
            // 
            this.labelPleaseNote.BackColor = System.Drawing.Color.Transparent;
            this.labelPleaseNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPleaseNote.Location = new System.Drawing.Point(37, 360);
            this.labelPleaseNote.Name = "labelPleaseNote";
            this.labelPleaseNote.Size = new System.Drawing.Size(681, 20);
            this.labelPleaseNote.TabIndex = 25;
            this.labelPleaseNote.Text = "label1";
            this.labelPleaseNote.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseDown);
            this.labelPleaseNote.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseMove);
            // 
            // labelWelcomeMSG1
            // 
            this.labelWelcomeMSG1.BackColor = System.Drawing.Color.Transparent;
            this.labelWelcomeMSG1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelWelcomeMSG1.Location = new System.Drawing.Point(37, 313);
            this.labelWelcomeMSG1.Name = "labelWelcomeMSG1";
            this.labelWelcomeMSG1.Size = new System.Drawing.Size(681, 20);
            this.labelWelcomeMSG1.TabIndex = 23;
            this.labelWelcomeMSG1.Text = "label1";
            this.labelWelcomeMSG1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseDown);
            this.labelWelcomeMSG1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseMove);
            // 
            // labelHeader
            // 
            this.labelHeader.AutoSize = true;
            this.labelHeader.BackColor = System.Drawing.Color.Transparent;
            this.labelHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.labelHeader.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelHeader.Location = new System.Drawing.Point(36, 28);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(356, 24);
            this.labelHeader.TabIndex = 22;
            this.labelHeader.Text = "IXTELIN TURRET FIRMWARE UPDATER";
            this.labelHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseDown);
            this.labelHeader.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseMove);
            // 
            // backgroundWorkerCheckBT
            // 
            this.backgroundWorkerCheckBT.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerCheckBT_DoWork);
            this.backgroundWorkerCheckBT.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerCheckBT_RunWorkerCompleted);
            // 
            // backgroundWorkerCloseIxtelinApps
            // 
            this.backgroundWorkerCloseIxtelinApps.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerCloseIxtelinApps_DoWork);
            this.backgroundWorkerCloseIxtelinApps.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerCloseIxtelinApps_RunWorkerCompleted);
            // 
            // buttonCancel
            // 
            this.buttonCancel.AutoSize = true;
            this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.button_cancel_normal;
            this.buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.buttonCancel.EnabledSet = true;
            this.buttonCancel.FlatAppearance.BorderSize = 0;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.buttonCancel.ForeColor = System.Drawing.Color.White;
            this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCancel.Location = new System.Drawing.Point(496, 524);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(0);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.ShowFocusRect = false;
            this.buttonCancel.Size = new System.Drawing.Size(104, 41);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.buttonCancel.Enter += new System.EventHandler(this.buttonCancel_Enter);
            this.buttonCancel.Leave += new System.EventHandler(this.buttonCancel_Leave);
            this.buttonCancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonCancel_MouseDown);
            this.buttonCancel.MouseEnter += new System.EventHandler(this.buttonCancel_MouseEnter);
            this.buttonCancel.MouseLeave += new System.EventHandler(this.buttonCancel_MouseLeave);
            this.buttonCancel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseMove);
            // 
            // buttonNext
            // 
            this.buttonNext.AutoSize = true;
            this.buttonNext.BackColor = System.Drawing.Color.Transparent;
            this.buttonNext.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.button_update_normal;
            this.buttonNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonNext.Cursor = System.Windows.Forms.Cursors.Default;
            this.buttonNext.EnabledSet = true;
            this.buttonNext.FlatAppearance.BorderSize = 0;
            this.buttonNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.buttonNext.ForeColor = System.Drawing.Color.White;
            this.buttonNext.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonNext.Location = new System.Drawing.Point(612, 524);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.ShowFocusRect = false;
            this.buttonNext.Size = new System.Drawing.Size(104, 41);
            this.buttonNext.TabIndex = 3;
            this.buttonNext.UseVisualStyleBackColor = false;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            this.buttonNext.Enter += new System.EventHandler(this.buttonNext_Enter);
            this.buttonNext.Leave += new System.EventHandler(this.buttonNext_Leave);
            this.buttonNext.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonNext_MouseDown);
            this.buttonNext.MouseEnter += new System.EventHandler(this.buttonNext_MouseEnter);
            this.buttonNext.MouseLeave += new System.EventHandler(this.buttonNext_MouseLeave);
            this.buttonNext.MouseMove += new System.Windows.Forms.MouseEventHandler(this.buttonNext_MouseMove);
            // 
            // linkLabelNote1
            // 
            this.linkLabelNote1.ActiveLinkColor = System.Drawing.Color.Gray;
            this.linkLabelNote1.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelNote1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabelNote1.ForeColor = System.Drawing.Color.White;
            this.linkLabelNote1.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.linkLabelNote1.LinkColor = System.Drawing.Color.White;
            this.linkLabelNote1.Location = new System.Drawing.Point(37, 387);
            this.linkLabelNote1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.linkLabelNote1.Name = "linkLabelNote1";
            this.linkLabelNote1.ShowFocusRect = false;
            this.linkLabelNote1.Size = new System.Drawing.Size(681, 20);
            this.linkLabelNote1.TabIndex = 1;
            this.linkLabelNote1.TabStop = true;
            this.linkLabelNote1.Text = "linkLabel1";
            this.linkLabelNote1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelNote1_LinkClicked);
            this.linkLabelNote1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseDown);
            this.linkLabelNote1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseMove);
            // 
            // FormWelcome
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.shrinkbasiliskxhyperspeed;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(730, 574);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.linkLabelNote1);
            this.Controls.Add(this.labelNote4);
            this.Controls.Add(this.labelNote3);
            this.Controls.Add(this.labelNote2);
            this.Controls.Add(this.labelPleaseNote);
            this.Controls.Add(this.labelWelcomeMSG1);
            this.Controls.Add(this.labelHeader);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FormWelcome";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormWelcome";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormWelcome_FormClosed);
            this.Load += new System.EventHandler(this.FormWelcome_Load);
            this.Shown += new System.EventHandler(this.FormWelcome_Shown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private UILinkLabel linkLabelNote1;
        private System.Windows.Forms.Label labelNote4;
        private System.Windows.Forms.Label labelNote3;
        private System.Windows.Forms.Label labelNote2;
        private System.Windows.Forms.Label labelPleaseNote;
        private System.Windows.Forms.Label labelWelcomeMSG1;
        private System.Windows.Forms.Label labelHeader;
        private System.ComponentModel.BackgroundWorker backgroundWorkerCheckBT;
        private System.ComponentModel.BackgroundWorker backgroundWorkerCloseIxtelinApps;
        private CustomerFirmwareUpdater.MyButton buttonNext;
        private CustomerFirmwareUpdater.MyButton buttonCancel;
    }
}
