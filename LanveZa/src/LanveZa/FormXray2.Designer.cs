namespace LanveZa
{
    partial class FormXray2
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormXray2));
            this.btnScan = new System.Windows.Forms.Button();
            this.btnTestLoad = new System.Windows.Forms.Button();
            this.btnSelectDevice = new System.Windows.Forms.Button();
            this.btnDeviceSetup = new System.Windows.Forms.Button();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.btnSaveAndExit = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.flpanelImages = new System.Windows.Forms.FlowLayoutPanel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.panelTitle = new System.Windows.Forms.Panel();
            this.btnMaximize = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblPatientInfo = new System.Windows.Forms.Label();
            this.lblDetectorType = new System.Windows.Forms.Label();
            this.ctlStatus = new GalriTra.Controls.CtrlStatus();
            this.ctlImage = new GalriTra.Controls.CtrlImage();
            this.lblDetectorSN = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.panelTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnScan
            // 
            this.btnScan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnScan.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnScan.BackgroundImage")));
            this.btnScan.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnScan.Location = new System.Drawing.Point(696, 41);
            this.btnScan.Name = "btnScan";
            this.btnScan.Size = new System.Drawing.Size(70, 60);
            this.btnScan.TabIndex = 3;
            this.btnScan.Text = "Scan";
            this.btnScan.UseVisualStyleBackColor = true;
            this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
            // 
            // btnTestLoad
            // 
            this.btnTestLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTestLoad.Location = new System.Drawing.Point(544, 41);
            this.btnTestLoad.Name = "btnTestLoad";
            this.btnTestLoad.Size = new System.Drawing.Size(70, 24);
            this.btnTestLoad.TabIndex = 1;
            this.btnTestLoad.Text = "Test Load";
            this.btnTestLoad.UseVisualStyleBackColor = true;
            this.btnTestLoad.Click += new System.EventHandler(this.btnTestLoad_Click);
            // 
            // btnSelectDevice
            // 
            this.btnSelectDevice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectDevice.Location = new System.Drawing.Point(544, 76);
            this.btnSelectDevice.Name = "btnSelectDevice";
            this.btnSelectDevice.Size = new System.Drawing.Size(70, 25);
            this.btnSelectDevice.TabIndex = 2;
            this.btnSelectDevice.Text = "Select Device";
            this.btnSelectDevice.UseVisualStyleBackColor = true;
            this.btnSelectDevice.Click += new System.EventHandler(this.btnSelectDevice_Click);
            // 
            // btnDeviceSetup
            // 
            this.btnDeviceSetup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeviceSetup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDeviceSetup.BackgroundImage")));
            this.btnDeviceSetup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnDeviceSetup.Location = new System.Drawing.Point(620, 41);
            this.btnDeviceSetup.Name = "btnDeviceSetup";
            this.btnDeviceSetup.Size = new System.Drawing.Size(70, 60);
            this.btnDeviceSetup.TabIndex = 4;
            this.btnDeviceSetup.Text = "Setup";
            this.btnDeviceSetup.UseVisualStyleBackColor = true;
            this.btnDeviceSetup.Click += new System.EventHandler(this.btnDeviceSetup_Click);
            // 
            // picLogo
            // 
            this.picLogo.BackColor = System.Drawing.SystemColors.Window;
            this.picLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picLogo.Image = global::LanveZa.Properties.Resources.Logo;
            this.picLogo.Location = new System.Drawing.Point(12, 41);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(220, 51);
            this.picLogo.TabIndex = 5;
            this.picLogo.TabStop = false;
            // 
            // btnSaveAndExit
            // 
            this.btnSaveAndExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveAndExit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSaveAndExit.BackgroundImage")));
            this.btnSaveAndExit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSaveAndExit.Location = new System.Drawing.Point(846, 41);
            this.btnSaveAndExit.Name = "btnSaveAndExit";
            this.btnSaveAndExit.Size = new System.Drawing.Size(70, 60);
            this.btnSaveAndExit.TabIndex = 0;
            this.btnSaveAndExit.Text = "Save && Exit";
            this.btnSaveAndExit.UseVisualStyleBackColor = true;
            this.btnSaveAndExit.Click += new System.EventHandler(this.btnSaveAndExit_Click);
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnExit.BackgroundImage")));
            this.btnExit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnExit.Location = new System.Drawing.Point(922, 41);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(70, 60);
            this.btnExit.TabIndex = 1;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemove.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRemove.BackgroundImage")));
            this.btnRemove.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnRemove.Location = new System.Drawing.Point(772, 41);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(70, 60);
            this.btnRemove.TabIndex = 2;
            this.btnRemove.Text = "Delete Image";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // flpanelImages
            // 
            this.flpanelImages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.flpanelImages.BackColor = System.Drawing.SystemColors.Window;
            this.flpanelImages.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flpanelImages.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpanelImages.Location = new System.Drawing.Point(12, 107);
            this.flpanelImages.Name = "flpanelImages";
            this.flpanelImages.Size = new System.Drawing.Size(265, 604);
            this.flpanelImages.TabIndex = 12;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(14, 4);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(96, 25);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "LanveZa";
            // 
            // panelTitle
            // 
            this.panelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelTitle.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panelTitle.BackgroundImage = global::LanveZa.Properties.Resources.Title;
            this.panelTitle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelTitle.Controls.Add(this.btnMaximize);
            this.panelTitle.Controls.Add(this.btnClose);
            this.panelTitle.Controls.Add(this.lblPatientInfo);
            this.panelTitle.Controls.Add(this.lblTitle);
            this.panelTitle.Location = new System.Drawing.Point(0, 0);
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.Size = new System.Drawing.Size(1004, 34);
            this.panelTitle.TabIndex = 16;
            // 
            // btnMaximize
            // 
            this.btnMaximize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMaximize.BackColor = System.Drawing.Color.Transparent;
            this.btnMaximize.BackgroundImage = global::LanveZa.Properties.Resources.ICON_MAX_BLACK_16;
            this.btnMaximize.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnMaximize.FlatAppearance.BorderSize = 0;
            this.btnMaximize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMaximize.Location = new System.Drawing.Point(942, 0);
            this.btnMaximize.Name = "btnMaximize";
            this.btnMaximize.Size = new System.Drawing.Size(30, 24);
            this.btnMaximize.TabIndex = 25;
            this.btnMaximize.UseVisualStyleBackColor = false;
            this.btnMaximize.Click += new System.EventHandler(this.btnMaximize_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.BackgroundImage = global::LanveZa.Properties.Resources.ICON_EXIT_BLACK_16;
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Location = new System.Drawing.Point(972, 0);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(30, 24);
            this.btnClose.TabIndex = 24;
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblPatientInfo
            // 
            this.lblPatientInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPatientInfo.BackColor = System.Drawing.Color.Transparent;
            this.lblPatientInfo.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPatientInfo.Location = new System.Drawing.Point(181, 3);
            this.lblPatientInfo.Name = "lblPatientInfo";
            this.lblPatientInfo.Size = new System.Drawing.Size(757, 25);
            this.lblPatientInfo.TabIndex = 1;
            this.lblPatientInfo.Text = "00000000 - nobody (20, F)";
            this.lblPatientInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDetectorType
            // 
            this.lblDetectorType.AutoSize = true;
            this.lblDetectorType.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDetectorType.Location = new System.Drawing.Point(238, 40);
            this.lblDetectorType.Name = "lblDetectorType";
            this.lblDetectorType.Size = new System.Drawing.Size(135, 19);
            this.lblDetectorType.TabIndex = 18;
            this.lblDetectorType.Text = "Sensor: Unknown";
            // 
            // ctlStatus
            // 
            this.ctlStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ctlStatus.BackColor = System.Drawing.Color.Transparent;
            this.ctlStatus.BlinkingDelay = 500;
            this.ctlStatus.BlinkingMode = false;
            this.ctlStatus.Location = new System.Drawing.Point(287, 107);
            this.ctlStatus.Name = "ctlStatus";
            this.ctlStatus.Size = new System.Drawing.Size(704, 24);
            this.ctlStatus.StatusBackColor = System.Drawing.Color.Transparent;
            this.ctlStatus.StatusText = "status message...";
            this.ctlStatus.StatusTextColor = System.Drawing.SystemColors.ControlText;
            this.ctlStatus.TabIndex = 17;
            // 
            // ctlImage
            // 
            this.ctlImage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ctlImage.BackColor = System.Drawing.SystemColors.WindowText;
            this.ctlImage.SourceDateTime = new System.DateTime(2019, 1, 7, 13, 51, 39, 658);
            this.ctlImage.FitWindow = true;
            this.ctlImage.ImageNo = 0;
            this.ctlImage.ImageNoColor = System.Drawing.Color.White;
            this.ctlImage.Location = new System.Drawing.Point(287, 137);
            this.ctlImage.Name = "ctlImage";
            this.ctlImage.Selected = false;
            this.ctlImage.ShowImageNo = false;
            this.ctlImage.Size = new System.Drawing.Size(704, 574);
            this.ctlImage.TabIndex = 13;
            // 
            // lblDetectorSN
            // 
            this.lblDetectorSN.AutoSize = true;
            this.lblDetectorSN.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDetectorSN.Location = new System.Drawing.Point(238, 63);
            this.lblDetectorSN.Name = "lblDetectorSN";
            this.lblDetectorSN.Size = new System.Drawing.Size(133, 19);
            this.lblDetectorSN.TabIndex = 19;
            this.lblDetectorSN.Text = "S/N:     Unknown";
            // 
            // FormXray2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(1004, 717);
            this.Controls.Add(this.lblDetectorSN);
            this.Controls.Add(this.lblDetectorType);
            this.Controls.Add(this.btnSaveAndExit);
            this.Controls.Add(this.ctlStatus);
            this.Controls.Add(this.panelTitle);
            this.Controls.Add(this.ctlImage);
            this.Controls.Add(this.flpanelImages);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnSelectDevice);
            this.Controls.Add(this.btnDeviceSetup);
            this.Controls.Add(this.picLogo);
            this.Controls.Add(this.btnTestLoad);
            this.Controls.Add(this.btnScan);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FormXray2";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LanveZa";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormXray_FormClosing);
            this.Load += new System.EventHandler(this.FormXray_Load);
            this.Shown += new System.EventHandler(this.FormXray_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.panelTitle.ResumeLayout(false);
            this.panelTitle.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnScan;
        private System.Windows.Forms.Button btnTestLoad;
        private System.Windows.Forms.Button btnSelectDevice;
        private System.Windows.Forms.Button btnDeviceSetup;
        private System.Windows.Forms.PictureBox picLogo;
        private System.Windows.Forms.Button btnSaveAndExit;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.FlowLayoutPanel flpanelImages;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Panel panelTitle;
        private System.Windows.Forms.Label lblPatientInfo;
        private System.Windows.Forms.Label lblDetectorType;
        private GalriTra.Controls.CtrlStatus ctlStatus;
        private GalriTra.Controls.CtrlImage ctlImage;
        private System.Windows.Forms.Label lblDetectorSN;
        private System.Windows.Forms.Button btnMaximize;
        private System.Windows.Forms.Button btnClose;
    }
}
