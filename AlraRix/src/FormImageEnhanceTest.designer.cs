namespace AlraRix
{
    using System;
    
    
    partial class FormImageEnhanceTest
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormImageEnhanceTest));
            this.picProc = new GalriTra.Controls.CtrlImage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnDeviceSetup = new System.Windows.Forms.Button();
            this.btnAcquire = new System.Windows.Forms.Button();
            this.lblImageInfo = new System.Windows.Forms.Label();
            this.btnImageSave = new System.Windows.Forms.Button();
            this.btnImageLoad = new System.Windows.Forms.Button();
            this.cbDeviceModel = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnProcApply = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panelSharpen = new System.Windows.Forms.Panel();
            this.trackReliefHorzLevel = new System.Windows.Forms.TrackBar();
            this.label6 = new System.Windows.Forms.Label();
            this.lblReliefHorzLevelVal = new System.Windows.Forms.Label();
            this.chkReliefHorz = new System.Windows.Forms.CheckBox();
            this.trackSharpFilterStrength = new System.Windows.Forms.TrackBar();
            this.trackSharpEdgeSize = new System.Windows.Forms.TrackBar();
            this.trackSharpenLevel = new System.Windows.Forms.TrackBar();
            this.lblSharpEdgeSizeText = new System.Windows.Forms.Label();
            this.lblSharpEdgeSizeVal = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.chkSharpEdge = new System.Windows.Forms.CheckBox();
            this.lblSharpFilterStrengthVal = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.chkSharpFilter = new System.Windows.Forms.CheckBox();
            this.lblSharpenEdgeVal = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.trackSharpenEdge = new System.Windows.Forms.TrackBar();
            this.chkSharpen = new System.Windows.Forms.CheckBox();
            this.lblSharpenLevelVal = new System.Windows.Forms.Label();
            this.panelLevel = new System.Windows.Forms.Panel();
            this.trackHiLightingSize = new System.Windows.Forms.TrackBar();
            this.trackContEnhanceLevel = new System.Windows.Forms.TrackBar();
            this.trackContEnhanceSize = new System.Windows.Forms.TrackBar();
            this.trackHiContrastLevel = new System.Windows.Forms.TrackBar();
            this.trackHiContrastSize = new System.Windows.Forms.TrackBar();
            this.trackPreGammaLevel = new System.Windows.Forms.TrackBar();
            this.chkPreGamma = new System.Windows.Forms.CheckBox();
            this.lblPreGammaLevelVal = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblHiContrastLevelVal = new System.Windows.Forms.Label();
            this.lblHiContrastSizeVal = new System.Windows.Forms.Label();
            this.chkHiContrast = new System.Windows.Forms.CheckBox();
            this.chkHiLighting = new System.Windows.Forms.CheckBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.lblHiLightingSizeVal = new System.Windows.Forms.Label();
            this.lblContEnhanceSizeVal = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.chkContEnhance = new System.Windows.Forms.CheckBox();
            this.lblContEnhanceLevelVal = new System.Windows.Forms.Label();
            this.panelBlur = new System.Windows.Forms.Panel();
            this.trackT1Level = new System.Windows.Forms.TrackBar();
            this.trackT1Size = new System.Windows.Forms.TrackBar();
            this.label18 = new System.Windows.Forms.Label();
            this.lblT1SizeVal = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.chkT1 = new System.Windows.Forms.CheckBox();
            this.lblT1LevelVal = new System.Windows.Forms.Label();
            this.trackNlMeansSearch = new System.Windows.Forms.TrackBar();
            this.trackNlMeansTemplate = new System.Windows.Forms.TrackBar();
            this.trackNlMeansStrength = new System.Windows.Forms.TrackBar();
            this.trackGaussianSize = new System.Windows.Forms.TrackBar();
            this.trackExtBlurSize = new System.Windows.Forms.TrackBar();
            this.trackMedianSize = new System.Windows.Forms.TrackBar();
            this.trackSamplingSize = new System.Windows.Forms.TrackBar();
            this.chkSampling = new System.Windows.Forms.CheckBox();
            this.lblSamplingSizeVal = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.chkFastNlMeans = new System.Windows.Forms.CheckBox();
            this.chkMedian = new System.Windows.Forms.CheckBox();
            this.lblMedianSizeVal = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.lblNlMeansSearchVal = new System.Windows.Forms.Label();
            this.chkExtBlur = new System.Windows.Forms.CheckBox();
            this.lblExtBlurSizeVal = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.lblNlMeansTemplateVal = new System.Windows.Forms.Label();
            this.chkGaussian = new System.Windows.Forms.CheckBox();
            this.lblGaussianSizeVal = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.lblNlMeansStrengthVal = new System.Windows.Forms.Label();
            this.trackScaleSize = new System.Windows.Forms.TrackBar();
            this.chkScale = new System.Windows.Forms.CheckBox();
            this.lblScaleSizeVal = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.panelCrop = new System.Windows.Forms.Panel();
            this.nudCropTop = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.nudCropLeft = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.nudCropRight = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.nudCropBottom = new System.Windows.Forms.NumericUpDown();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.label28 = new System.Windows.Forms.Label();
            this.lblSettingInfo = new System.Windows.Forms.Label();
            this.btnProcSave = new System.Windows.Forms.Button();
            this.btnProcInit = new System.Windows.Forms.Button();
            this.lblProcessingTime = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.label27 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.label25 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label24 = new System.Windows.Forms.Label();
            this.lblBrightnessText = new System.Windows.Forms.Label();
            this.trackContrast = new System.Windows.Forms.TrackBar();
            this.lblBrightnessVal = new System.Windows.Forms.Label();
            this.lblContrastText = new System.Windows.Forms.Label();
            this.trackBrightness = new System.Windows.Forms.TrackBar();
            this.lblContrastVal = new System.Windows.Forms.Label();
            this.lblGammaVal = new System.Windows.Forms.Label();
            this.trackGamma = new System.Windows.Forms.TrackBar();
            this.lblGammaText = new System.Windows.Forms.Label();
            this.panelAdjust = new System.Windows.Forms.Panel();
            this.btnAdjustReset = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panelSharpen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackReliefHorzLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackSharpFilterStrength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackSharpEdgeSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackSharpenLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackSharpenEdge)).BeginInit();
            this.panelLevel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackHiLightingSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackContEnhanceLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackContEnhanceSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackHiContrastLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackHiContrastSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackPreGammaLevel)).BeginInit();
            this.panelBlur.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackT1Level)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackT1Size)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackNlMeansSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackNlMeansTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackNlMeansStrength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackGaussianSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackExtBlurSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackMedianSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackSamplingSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackScaleSize)).BeginInit();
            this.panelCrop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCropTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCropLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCropRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCropBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackContrast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBrightness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackGamma)).BeginInit();
            this.panelAdjust.SuspendLayout();
            this.SuspendLayout();
            // 
            // picProc
            // 
            this.picProc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.picProc.BackColor = System.Drawing.SystemColors.Window;
            this.picProc.FitWindow = true;
            this.picProc.ImageNo = 0;
            this.picProc.ImageNoColor = System.Drawing.Color.White;
            this.picProc.Location = new System.Drawing.Point(12, 111);
            this.picProc.Name = "picProc";
            this.picProc.Selected = false;
            this.picProc.ShowImageNo = false;
            this.picProc.Size = new System.Drawing.Size(730, 748);
            this.picProc.SourceDateTime = new System.DateTime(2019, 5, 3, 14, 35, 45, 620);
            this.picProc.TabIndex = 0;
            this.picProc.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.btnDeviceSetup);
            this.groupBox1.Controls.Add(this.btnAcquire);
            this.groupBox1.Controls.Add(this.lblImageInfo);
            this.groupBox1.Controls.Add(this.btnImageSave);
            this.groupBox1.Controls.Add(this.btnImageLoad);
            this.groupBox1.Controls.Add(this.cbDeviceModel);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(730, 52);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Device Setup";
            // 
            // btnDeviceSetup
            // 
            this.btnDeviceSetup.Location = new System.Drawing.Point(314, 16);
            this.btnDeviceSetup.Name = "btnDeviceSetup";
            this.btnDeviceSetup.Size = new System.Drawing.Size(26, 26);
            this.btnDeviceSetup.TabIndex = 99;
            this.btnDeviceSetup.Text = "?";
            this.btnDeviceSetup.UseVisualStyleBackColor = true;
            this.btnDeviceSetup.Click += new System.EventHandler(this.btnDeviceSetup_Click);
            // 
            // btnAcquire
            // 
            this.btnAcquire.Location = new System.Drawing.Point(218, 16);
            this.btnAcquire.Name = "btnAcquire";
            this.btnAcquire.Size = new System.Drawing.Size(90, 26);
            this.btnAcquire.TabIndex = 98;
            this.btnAcquire.Text = "Acquire Image";
            this.btnAcquire.UseVisualStyleBackColor = true;
            this.btnAcquire.Click += new System.EventHandler(this.btnAcquire_Click);
            // 
            // lblImageInfo
            // 
            this.lblImageInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblImageInfo.Location = new System.Drawing.Point(356, 23);
            this.lblImageInfo.Name = "lblImageInfo";
            this.lblImageInfo.Size = new System.Drawing.Size(206, 13);
            this.lblImageInfo.TabIndex = 97;
            this.lblImageInfo.Text = "Image Type: Unknown";
            this.lblImageInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnImageSave
            // 
            this.btnImageSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnImageSave.Location = new System.Drawing.Point(649, 16);
            this.btnImageSave.Name = "btnImageSave";
            this.btnImageSave.Size = new System.Drawing.Size(75, 26);
            this.btnImageSave.TabIndex = 4;
            this.btnImageSave.Text = "Save Image";
            this.btnImageSave.UseVisualStyleBackColor = true;
            this.btnImageSave.Click += new System.EventHandler(this.btnImageSave_Click);
            // 
            // btnImageLoad
            // 
            this.btnImageLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnImageLoad.Location = new System.Drawing.Point(568, 16);
            this.btnImageLoad.Name = "btnImageLoad";
            this.btnImageLoad.Size = new System.Drawing.Size(75, 26);
            this.btnImageLoad.TabIndex = 3;
            this.btnImageLoad.Text = "Load Image";
            this.btnImageLoad.UseVisualStyleBackColor = true;
            this.btnImageLoad.Click += new System.EventHandler(this.btnImageLoad_Click);
            // 
            // cbDeviceModel
            // 
            this.cbDeviceModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDeviceModel.FormattingEnabled = true;
            this.cbDeviceModel.Location = new System.Drawing.Point(55, 20);
            this.cbDeviceModel.Name = "cbDeviceModel";
            this.cbDeviceModel.Size = new System.Drawing.Size(157, 21);
            this.cbDeviceModel.TabIndex = 1;
            this.cbDeviceModel.SelectedIndexChanged += new System.EventHandler(this.cbDeviceModel_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Device:";
            // 
            // btnProcApply
            // 
            this.btnProcApply.Location = new System.Drawing.Point(102, 16);
            this.btnProcApply.Name = "btnProcApply";
            this.btnProcApply.Size = new System.Drawing.Size(90, 26);
            this.btnProcApply.TabIndex = 4;
            this.btnProcApply.Text = "Apply Preset";
            this.btnProcApply.UseVisualStyleBackColor = true;
            this.btnProcApply.Click += new System.EventHandler(this.btnProcApply_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.panelSharpen);
            this.groupBox2.Controls.Add(this.panelLevel);
            this.groupBox2.Controls.Add(this.panelBlur);
            this.groupBox2.Controls.Add(this.panelCrop);
            this.groupBox2.Controls.Add(this.pictureBox4);
            this.groupBox2.Controls.Add(this.label28);
            this.groupBox2.Controls.Add(this.lblSettingInfo);
            this.groupBox2.Controls.Add(this.btnProcSave);
            this.groupBox2.Controls.Add(this.btnProcInit);
            this.groupBox2.Controls.Add(this.lblProcessingTime);
            this.groupBox2.Controls.Add(this.pictureBox3);
            this.groupBox2.Controls.Add(this.label27);
            this.groupBox2.Controls.Add(this.pictureBox2);
            this.groupBox2.Controls.Add(this.label25);
            this.groupBox2.Controls.Add(this.pictureBox1);
            this.groupBox2.Controls.Add(this.label24);
            this.groupBox2.Controls.Add(this.btnProcApply);
            this.groupBox2.Location = new System.Drawing.Point(749, 14);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(443, 845);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Image Processing";
            // 
            // panelSharpen
            // 
            this.panelSharpen.Controls.Add(this.trackReliefHorzLevel);
            this.panelSharpen.Controls.Add(this.label6);
            this.panelSharpen.Controls.Add(this.lblReliefHorzLevelVal);
            this.panelSharpen.Controls.Add(this.chkReliefHorz);
            this.panelSharpen.Controls.Add(this.trackSharpFilterStrength);
            this.panelSharpen.Controls.Add(this.trackSharpEdgeSize);
            this.panelSharpen.Controls.Add(this.trackSharpenLevel);
            this.panelSharpen.Controls.Add(this.lblSharpEdgeSizeText);
            this.panelSharpen.Controls.Add(this.lblSharpEdgeSizeVal);
            this.panelSharpen.Controls.Add(this.label29);
            this.panelSharpen.Controls.Add(this.chkSharpEdge);
            this.panelSharpen.Controls.Add(this.lblSharpFilterStrengthVal);
            this.panelSharpen.Controls.Add(this.label13);
            this.panelSharpen.Controls.Add(this.chkSharpFilter);
            this.panelSharpen.Controls.Add(this.lblSharpenEdgeVal);
            this.panelSharpen.Controls.Add(this.label10);
            this.panelSharpen.Controls.Add(this.trackSharpenEdge);
            this.panelSharpen.Controls.Add(this.chkSharpen);
            this.panelSharpen.Controls.Add(this.lblSharpenLevelVal);
            this.panelSharpen.Location = new System.Drawing.Point(5, 673);
            this.panelSharpen.Name = "panelSharpen";
            this.panelSharpen.Size = new System.Drawing.Size(432, 161);
            this.panelSharpen.TabIndex = 105;
            // 
            // trackReliefHorzLevel
            // 
            this.trackReliefHorzLevel.LargeChange = 1;
            this.trackReliefHorzLevel.Location = new System.Drawing.Point(184, 128);
            this.trackReliefHorzLevel.Maximum = 5;
            this.trackReliefHorzLevel.Minimum = 1;
            this.trackReliefHorzLevel.Name = "trackReliefHorzLevel";
            this.trackReliefHorzLevel.Size = new System.Drawing.Size(244, 45);
            this.trackReliefHorzLevel.TabIndex = 39;
            this.trackReliefHorzLevel.Value = 1;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(101, 136);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(36, 13);
            this.label6.TabIndex = 41;
            this.label6.Text = "Level:";
            // 
            // lblReliefHorzLevelVal
            // 
            this.lblReliefHorzLevelVal.Location = new System.Drawing.Point(146, 136);
            this.lblReliefHorzLevelVal.Name = "lblReliefHorzLevelVal";
            this.lblReliefHorzLevelVal.Size = new System.Drawing.Size(32, 12);
            this.lblReliefHorzLevelVal.TabIndex = 40;
            this.lblReliefHorzLevelVal.Text = "None";
            this.lblReliefHorzLevelVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chkReliefHorz
            // 
            this.chkReliefHorz.AutoSize = true;
            this.chkReliefHorz.Location = new System.Drawing.Point(5, 135);
            this.chkReliefHorz.Name = "chkReliefHorz";
            this.chkReliefHorz.Size = new System.Drawing.Size(53, 17);
            this.chkReliefHorz.TabIndex = 38;
            this.chkReliefHorz.Text = "Relief";
            this.chkReliefHorz.UseVisualStyleBackColor = true;
            // 
            // trackSharpFilterStrength
            // 
            this.trackSharpFilterStrength.LargeChange = 1;
            this.trackSharpFilterStrength.Location = new System.Drawing.Point(183, 94);
            this.trackSharpFilterStrength.Maximum = 5;
            this.trackSharpFilterStrength.Minimum = 1;
            this.trackSharpFilterStrength.Name = "trackSharpFilterStrength";
            this.trackSharpFilterStrength.Size = new System.Drawing.Size(244, 45);
            this.trackSharpFilterStrength.TabIndex = 91;
            this.trackSharpFilterStrength.Value = 1;
            // 
            // trackSharpEdgeSize
            // 
            this.trackSharpEdgeSize.LargeChange = 1;
            this.trackSharpEdgeSize.Location = new System.Drawing.Point(184, 64);
            this.trackSharpEdgeSize.Maximum = 15;
            this.trackSharpEdgeSize.Minimum = 1;
            this.trackSharpEdgeSize.Name = "trackSharpEdgeSize";
            this.trackSharpEdgeSize.Size = new System.Drawing.Size(244, 45);
            this.trackSharpEdgeSize.TabIndex = 35;
            this.trackSharpEdgeSize.Value = 1;
            // 
            // trackSharpenLevel
            // 
            this.trackSharpenLevel.Location = new System.Drawing.Point(184, 34);
            this.trackSharpenLevel.Maximum = 500;
            this.trackSharpenLevel.Minimum = 10;
            this.trackSharpenLevel.Name = "trackSharpenLevel";
            this.trackSharpenLevel.Size = new System.Drawing.Size(244, 45);
            this.trackSharpenLevel.TabIndex = 22;
            this.trackSharpenLevel.Value = 10;
            // 
            // lblSharpEdgeSizeText
            // 
            this.lblSharpEdgeSizeText.AutoSize = true;
            this.lblSharpEdgeSizeText.Location = new System.Drawing.Point(108, 72);
            this.lblSharpEdgeSizeText.Name = "lblSharpEdgeSizeText";
            this.lblSharpEdgeSizeText.Size = new System.Drawing.Size(30, 13);
            this.lblSharpEdgeSizeText.TabIndex = 37;
            this.lblSharpEdgeSizeText.Text = "Size:";
            // 
            // lblSharpEdgeSizeVal
            // 
            this.lblSharpEdgeSizeVal.Location = new System.Drawing.Point(146, 72);
            this.lblSharpEdgeSizeVal.Name = "lblSharpEdgeSizeVal";
            this.lblSharpEdgeSizeVal.Size = new System.Drawing.Size(32, 12);
            this.lblSharpEdgeSizeVal.TabIndex = 36;
            this.lblSharpEdgeSizeVal.Text = "None";
            this.lblSharpEdgeSizeVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(84, 101);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(53, 13);
            this.label29.TabIndex = 93;
            this.label29.Text = "Strength:";
            // 
            // chkSharpEdge
            // 
            this.chkSharpEdge.AutoSize = true;
            this.chkSharpEdge.Location = new System.Drawing.Point(5, 71);
            this.chkSharpEdge.Name = "chkSharpEdge";
            this.chkSharpEdge.Size = new System.Drawing.Size(50, 17);
            this.chkSharpEdge.TabIndex = 34;
            this.chkSharpEdge.Text = "Edge";
            this.chkSharpEdge.UseVisualStyleBackColor = true;
            // 
            // lblSharpFilterStrengthVal
            // 
            this.lblSharpFilterStrengthVal.Location = new System.Drawing.Point(145, 102);
            this.lblSharpFilterStrengthVal.Name = "lblSharpFilterStrengthVal";
            this.lblSharpFilterStrengthVal.Size = new System.Drawing.Size(32, 12);
            this.lblSharpFilterStrengthVal.TabIndex = 92;
            this.lblSharpFilterStrengthVal.Text = "None";
            this.lblSharpFilterStrengthVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(102, 42);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(36, 13);
            this.label13.TabIndex = 33;
            this.label13.Text = "Level:";
            // 
            // chkSharpFilter
            // 
            this.chkSharpFilter.AutoSize = true;
            this.chkSharpFilter.Location = new System.Drawing.Point(4, 101);
            this.chkSharpFilter.Name = "chkSharpFilter";
            this.chkSharpFilter.Size = new System.Drawing.Size(50, 17);
            this.chkSharpFilter.TabIndex = 90;
            this.chkSharpFilter.Text = "Filter";
            this.chkSharpFilter.UseVisualStyleBackColor = true;
            // 
            // lblSharpenEdgeVal
            // 
            this.lblSharpenEdgeVal.Location = new System.Drawing.Point(146, 10);
            this.lblSharpenEdgeVal.Name = "lblSharpenEdgeVal";
            this.lblSharpenEdgeVal.Size = new System.Drawing.Size(32, 12);
            this.lblSharpenEdgeVal.TabIndex = 26;
            this.lblSharpenEdgeVal.Text = "None";
            this.lblSharpenEdgeVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(103, 10);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(35, 13);
            this.label10.TabIndex = 24;
            this.label10.Text = "Edge:";
            // 
            // trackSharpenEdge
            // 
            this.trackSharpenEdge.Location = new System.Drawing.Point(184, 3);
            this.trackSharpenEdge.Maximum = 100;
            this.trackSharpenEdge.Minimum = 10;
            this.trackSharpenEdge.Name = "trackSharpenEdge";
            this.trackSharpenEdge.Size = new System.Drawing.Size(244, 45);
            this.trackSharpenEdge.TabIndex = 25;
            this.trackSharpenEdge.Value = 10;
            // 
            // chkSharpen
            // 
            this.chkSharpen.AutoSize = true;
            this.chkSharpen.Location = new System.Drawing.Point(5, 9);
            this.chkSharpen.Name = "chkSharpen";
            this.chkSharpen.Size = new System.Drawing.Size(47, 17);
            this.chkSharpen.TabIndex = 28;
            this.chkSharpen.Text = "High";
            this.chkSharpen.UseVisualStyleBackColor = true;
            // 
            // lblSharpenLevelVal
            // 
            this.lblSharpenLevelVal.Location = new System.Drawing.Point(146, 42);
            this.lblSharpenLevelVal.Name = "lblSharpenLevelVal";
            this.lblSharpenLevelVal.Size = new System.Drawing.Size(32, 12);
            this.lblSharpenLevelVal.TabIndex = 23;
            this.lblSharpenLevelVal.Text = "None";
            this.lblSharpenLevelVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelLevel
            // 
            this.panelLevel.Controls.Add(this.trackHiLightingSize);
            this.panelLevel.Controls.Add(this.trackContEnhanceLevel);
            this.panelLevel.Controls.Add(this.trackContEnhanceSize);
            this.panelLevel.Controls.Add(this.trackHiContrastLevel);
            this.panelLevel.Controls.Add(this.trackHiContrastSize);
            this.panelLevel.Controls.Add(this.trackPreGammaLevel);
            this.panelLevel.Controls.Add(this.chkPreGamma);
            this.panelLevel.Controls.Add(this.lblPreGammaLevelVal);
            this.panelLevel.Controls.Add(this.label19);
            this.panelLevel.Controls.Add(this.label11);
            this.panelLevel.Controls.Add(this.label7);
            this.panelLevel.Controls.Add(this.lblHiContrastLevelVal);
            this.panelLevel.Controls.Add(this.lblHiContrastSizeVal);
            this.panelLevel.Controls.Add(this.chkHiContrast);
            this.panelLevel.Controls.Add(this.chkHiLighting);
            this.panelLevel.Controls.Add(this.label20);
            this.panelLevel.Controls.Add(this.label12);
            this.panelLevel.Controls.Add(this.lblHiLightingSizeVal);
            this.panelLevel.Controls.Add(this.lblContEnhanceSizeVal);
            this.panelLevel.Controls.Add(this.label9);
            this.panelLevel.Controls.Add(this.chkContEnhance);
            this.panelLevel.Controls.Add(this.lblContEnhanceLevelVal);
            this.panelLevel.Location = new System.Drawing.Point(6, 109);
            this.panelLevel.Name = "panelLevel";
            this.panelLevel.Size = new System.Drawing.Size(432, 209);
            this.panelLevel.TabIndex = 106;
            // 
            // trackHiLightingSize
            // 
            this.trackHiLightingSize.Location = new System.Drawing.Point(184, 165);
            this.trackHiLightingSize.Maximum = 100;
            this.trackHiLightingSize.Minimum = 1;
            this.trackHiLightingSize.Name = "trackHiLightingSize";
            this.trackHiLightingSize.Size = new System.Drawing.Size(244, 45);
            this.trackHiLightingSize.TabIndex = 100;
            this.trackHiLightingSize.Value = 1;
            // 
            // trackContEnhanceLevel
            // 
            this.trackContEnhanceLevel.Location = new System.Drawing.Point(184, 133);
            this.trackContEnhanceLevel.Maximum = 100;
            this.trackContEnhanceLevel.Minimum = 1;
            this.trackContEnhanceLevel.Name = "trackContEnhanceLevel";
            this.trackContEnhanceLevel.Size = new System.Drawing.Size(244, 45);
            this.trackContEnhanceLevel.TabIndex = 19;
            this.trackContEnhanceLevel.Value = 1;
            // 
            // trackContEnhanceSize
            // 
            this.trackContEnhanceSize.LargeChange = 1;
            this.trackContEnhanceSize.Location = new System.Drawing.Point(184, 102);
            this.trackContEnhanceSize.Maximum = 6;
            this.trackContEnhanceSize.Minimum = 1;
            this.trackContEnhanceSize.Name = "trackContEnhanceSize";
            this.trackContEnhanceSize.Size = new System.Drawing.Size(244, 45);
            this.trackContEnhanceSize.TabIndex = 16;
            this.trackContEnhanceSize.Value = 1;
            // 
            // trackHiContrastLevel
            // 
            this.trackHiContrastLevel.LargeChange = 1;
            this.trackHiContrastLevel.Location = new System.Drawing.Point(185, 70);
            this.trackHiContrastLevel.Maximum = 5;
            this.trackHiContrastLevel.Minimum = 1;
            this.trackHiContrastLevel.Name = "trackHiContrastLevel";
            this.trackHiContrastLevel.Size = new System.Drawing.Size(244, 45);
            this.trackHiContrastLevel.TabIndex = 13;
            this.trackHiContrastLevel.Value = 1;
            // 
            // trackHiContrastSize
            // 
            this.trackHiContrastSize.Location = new System.Drawing.Point(185, 38);
            this.trackHiContrastSize.Maximum = 300;
            this.trackHiContrastSize.Minimum = 1;
            this.trackHiContrastSize.Name = "trackHiContrastSize";
            this.trackHiContrastSize.Size = new System.Drawing.Size(244, 45);
            this.trackHiContrastSize.TabIndex = 10;
            this.trackHiContrastSize.Value = 1;
            // 
            // trackPreGammaLevel
            // 
            this.trackPreGammaLevel.LargeChange = 30;
            this.trackPreGammaLevel.Location = new System.Drawing.Point(184, 4);
            this.trackPreGammaLevel.Maximum = 200;
            this.trackPreGammaLevel.Minimum = 10;
            this.trackPreGammaLevel.Name = "trackPreGammaLevel";
            this.trackPreGammaLevel.Size = new System.Drawing.Size(244, 45);
            this.trackPreGammaLevel.SmallChange = 10;
            this.trackPreGammaLevel.TabIndex = 109;
            this.trackPreGammaLevel.Value = 100;
            // 
            // chkPreGamma
            // 
            this.chkPreGamma.AutoSize = true;
            this.chkPreGamma.Location = new System.Drawing.Point(5, 11);
            this.chkPreGamma.Name = "chkPreGamma";
            this.chkPreGamma.Size = new System.Drawing.Size(77, 17);
            this.chkPreGamma.TabIndex = 108;
            this.chkPreGamma.Text = "PreGamma";
            this.chkPreGamma.UseVisualStyleBackColor = true;
            // 
            // lblPreGammaLevelVal
            // 
            this.lblPreGammaLevelVal.Location = new System.Drawing.Point(146, 12);
            this.lblPreGammaLevelVal.Name = "lblPreGammaLevelVal";
            this.lblPreGammaLevelVal.Size = new System.Drawing.Size(32, 12);
            this.lblPreGammaLevelVal.TabIndex = 110;
            this.lblPreGammaLevelVal.Text = "None";
            this.lblPreGammaLevelVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(108, 12);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(36, 13);
            this.label19.TabIndex = 111;
            this.label19.Text = "Level:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(102, 78);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(36, 13);
            this.label11.TabIndex = 31;
            this.label11.Text = "Level:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(108, 47);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(30, 13);
            this.label7.TabIndex = 29;
            this.label7.Text = "Size:";
            // 
            // lblHiContrastLevelVal
            // 
            this.lblHiContrastLevelVal.Location = new System.Drawing.Point(147, 78);
            this.lblHiContrastLevelVal.Name = "lblHiContrastLevelVal";
            this.lblHiContrastLevelVal.Size = new System.Drawing.Size(32, 12);
            this.lblHiContrastLevelVal.TabIndex = 14;
            this.lblHiContrastLevelVal.Text = "None";
            this.lblHiContrastLevelVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblHiContrastSizeVal
            // 
            this.lblHiContrastSizeVal.Location = new System.Drawing.Point(147, 48);
            this.lblHiContrastSizeVal.Name = "lblHiContrastSizeVal";
            this.lblHiContrastSizeVal.Size = new System.Drawing.Size(32, 12);
            this.lblHiContrastSizeVal.TabIndex = 11;
            this.lblHiContrastSizeVal.Text = "None";
            this.lblHiContrastSizeVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chkHiContrast
            // 
            this.chkHiContrast.AutoSize = true;
            this.chkHiContrast.Location = new System.Drawing.Point(5, 47);
            this.chkHiContrast.Name = "chkHiContrast";
            this.chkHiContrast.Size = new System.Drawing.Size(77, 17);
            this.chkHiContrast.TabIndex = 24;
            this.chkHiContrast.Text = "HiContrast";
            this.chkHiContrast.UseVisualStyleBackColor = true;
            // 
            // chkHiLighting
            // 
            this.chkHiLighting.AutoSize = true;
            this.chkHiLighting.Location = new System.Drawing.Point(5, 171);
            this.chkHiLighting.Name = "chkHiLighting";
            this.chkHiLighting.Size = new System.Drawing.Size(87, 17);
            this.chkHiLighting.TabIndex = 102;
            this.chkHiLighting.Text = "High Lighting";
            this.chkHiLighting.UseVisualStyleBackColor = true;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(107, 172);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(30, 13);
            this.label20.TabIndex = 99;
            this.label20.Text = "Size:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(104, 141);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(36, 13);
            this.label12.TabIndex = 32;
            this.label12.Text = "Level:";
            // 
            // lblHiLightingSizeVal
            // 
            this.lblHiLightingSizeVal.Location = new System.Drawing.Point(146, 172);
            this.lblHiLightingSizeVal.Name = "lblHiLightingSizeVal";
            this.lblHiLightingSizeVal.Size = new System.Drawing.Size(32, 12);
            this.lblHiLightingSizeVal.TabIndex = 101;
            this.lblHiLightingSizeVal.Text = "None";
            this.lblHiLightingSizeVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblContEnhanceSizeVal
            // 
            this.lblContEnhanceSizeVal.Location = new System.Drawing.Point(146, 112);
            this.lblContEnhanceSizeVal.Name = "lblContEnhanceSizeVal";
            this.lblContEnhanceSizeVal.Size = new System.Drawing.Size(32, 12);
            this.lblContEnhanceSizeVal.TabIndex = 17;
            this.lblContEnhanceSizeVal.Text = "None";
            this.lblContEnhanceSizeVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(110, 112);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(30, 13);
            this.label9.TabIndex = 30;
            this.label9.Text = "Size:";
            // 
            // chkContEnhance
            // 
            this.chkContEnhance.AutoSize = true;
            this.chkContEnhance.Location = new System.Drawing.Point(5, 111);
            this.chkContEnhance.Name = "chkContEnhance";
            this.chkContEnhance.Size = new System.Drawing.Size(97, 17);
            this.chkContEnhance.TabIndex = 26;
            this.chkContEnhance.Text = "Cont. Enhance";
            this.chkContEnhance.UseVisualStyleBackColor = true;
            // 
            // lblContEnhanceLevelVal
            // 
            this.lblContEnhanceLevelVal.Location = new System.Drawing.Point(146, 141);
            this.lblContEnhanceLevelVal.Name = "lblContEnhanceLevelVal";
            this.lblContEnhanceLevelVal.Size = new System.Drawing.Size(32, 12);
            this.lblContEnhanceLevelVal.TabIndex = 20;
            this.lblContEnhanceLevelVal.Text = "None";
            this.lblContEnhanceLevelVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelBlur
            // 
            this.panelBlur.Controls.Add(this.trackT1Level);
            this.panelBlur.Controls.Add(this.trackT1Size);
            this.panelBlur.Controls.Add(this.label18);
            this.panelBlur.Controls.Add(this.lblT1SizeVal);
            this.panelBlur.Controls.Add(this.label30);
            this.panelBlur.Controls.Add(this.chkT1);
            this.panelBlur.Controls.Add(this.lblT1LevelVal);
            this.panelBlur.Controls.Add(this.trackNlMeansSearch);
            this.panelBlur.Controls.Add(this.trackNlMeansTemplate);
            this.panelBlur.Controls.Add(this.trackNlMeansStrength);
            this.panelBlur.Controls.Add(this.trackGaussianSize);
            this.panelBlur.Controls.Add(this.trackExtBlurSize);
            this.panelBlur.Controls.Add(this.trackMedianSize);
            this.panelBlur.Controls.Add(this.trackSamplingSize);
            this.panelBlur.Controls.Add(this.chkSampling);
            this.panelBlur.Controls.Add(this.lblSamplingSizeVal);
            this.panelBlur.Controls.Add(this.label8);
            this.panelBlur.Controls.Add(this.chkFastNlMeans);
            this.panelBlur.Controls.Add(this.chkMedian);
            this.panelBlur.Controls.Add(this.lblMedianSizeVal);
            this.panelBlur.Controls.Add(this.label26);
            this.panelBlur.Controls.Add(this.label15);
            this.panelBlur.Controls.Add(this.lblNlMeansSearchVal);
            this.panelBlur.Controls.Add(this.chkExtBlur);
            this.panelBlur.Controls.Add(this.lblExtBlurSizeVal);
            this.panelBlur.Controls.Add(this.label22);
            this.panelBlur.Controls.Add(this.label23);
            this.panelBlur.Controls.Add(this.label16);
            this.panelBlur.Controls.Add(this.lblNlMeansTemplateVal);
            this.panelBlur.Controls.Add(this.chkGaussian);
            this.panelBlur.Controls.Add(this.lblGaussianSizeVal);
            this.panelBlur.Controls.Add(this.label14);
            this.panelBlur.Controls.Add(this.lblNlMeansStrengthVal);
            this.panelBlur.Controls.Add(this.trackScaleSize);
            this.panelBlur.Controls.Add(this.chkScale);
            this.panelBlur.Controls.Add(this.lblScaleSizeVal);
            this.panelBlur.Controls.Add(this.label17);
            this.panelBlur.Location = new System.Drawing.Point(6, 334);
            this.panelBlur.Name = "panelBlur";
            this.panelBlur.Size = new System.Drawing.Size(432, 320);
            this.panelBlur.TabIndex = 105;
            // 
            // trackT1Level
            // 
            this.trackT1Level.Location = new System.Drawing.Point(185, 277);
            this.trackT1Level.Maximum = 50;
            this.trackT1Level.Minimum = 2;
            this.trackT1Level.Name = "trackT1Level";
            this.trackT1Level.Size = new System.Drawing.Size(244, 45);
            this.trackT1Level.TabIndex = 114;
            this.trackT1Level.Value = 2;
            // 
            // trackT1Size
            // 
            this.trackT1Size.Location = new System.Drawing.Point(185, 246);
            this.trackT1Size.Maximum = 255;
            this.trackT1Size.Minimum = -255;
            this.trackT1Size.Name = "trackT1Size";
            this.trackT1Size.Size = new System.Drawing.Size(244, 45);
            this.trackT1Size.TabIndex = 112;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(105, 285);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(36, 13);
            this.label18.TabIndex = 118;
            this.label18.Text = "Level:";
            // 
            // lblT1SizeVal
            // 
            this.lblT1SizeVal.Location = new System.Drawing.Point(147, 256);
            this.lblT1SizeVal.Name = "lblT1SizeVal";
            this.lblT1SizeVal.Size = new System.Drawing.Size(32, 12);
            this.lblT1SizeVal.TabIndex = 113;
            this.lblT1SizeVal.Text = "None";
            this.lblT1SizeVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(111, 256);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(30, 13);
            this.label30.TabIndex = 117;
            this.label30.Text = "Size:";
            // 
            // chkT1
            // 
            this.chkT1.AutoSize = true;
            this.chkT1.Location = new System.Drawing.Point(5, 258);
            this.chkT1.Name = "chkT1";
            this.chkT1.Size = new System.Drawing.Size(38, 17);
            this.chkT1.TabIndex = 116;
            this.chkT1.Text = "T1";
            this.chkT1.UseVisualStyleBackColor = true;
            // 
            // lblT1LevelVal
            // 
            this.lblT1LevelVal.Location = new System.Drawing.Point(147, 285);
            this.lblT1LevelVal.Name = "lblT1LevelVal";
            this.lblT1LevelVal.Size = new System.Drawing.Size(32, 12);
            this.lblT1LevelVal.TabIndex = 115;
            this.lblT1LevelVal.Text = "None";
            this.lblT1LevelVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // trackNlMeansSearch
            // 
            this.trackNlMeansSearch.LargeChange = 1;
            this.trackNlMeansSearch.Location = new System.Drawing.Point(185, 217);
            this.trackNlMeansSearch.Maximum = 15;
            this.trackNlMeansSearch.Minimum = 1;
            this.trackNlMeansSearch.Name = "trackNlMeansSearch";
            this.trackNlMeansSearch.Size = new System.Drawing.Size(244, 45);
            this.trackNlMeansSearch.TabIndex = 76;
            this.trackNlMeansSearch.Value = 1;
            // 
            // trackNlMeansTemplate
            // 
            this.trackNlMeansTemplate.LargeChange = 1;
            this.trackNlMeansTemplate.Location = new System.Drawing.Point(184, 185);
            this.trackNlMeansTemplate.Maximum = 15;
            this.trackNlMeansTemplate.Minimum = 1;
            this.trackNlMeansTemplate.Name = "trackNlMeansTemplate";
            this.trackNlMeansTemplate.Size = new System.Drawing.Size(244, 45);
            this.trackNlMeansTemplate.TabIndex = 71;
            this.trackNlMeansTemplate.Value = 1;
            // 
            // trackNlMeansStrength
            // 
            this.trackNlMeansStrength.LargeChange = 1;
            this.trackNlMeansStrength.Location = new System.Drawing.Point(184, 155);
            this.trackNlMeansStrength.Maximum = 15;
            this.trackNlMeansStrength.Minimum = 3;
            this.trackNlMeansStrength.Name = "trackNlMeansStrength";
            this.trackNlMeansStrength.Size = new System.Drawing.Size(244, 45);
            this.trackNlMeansStrength.TabIndex = 69;
            this.trackNlMeansStrength.Value = 3;
            // 
            // trackGaussianSize
            // 
            this.trackGaussianSize.LargeChange = 2;
            this.trackGaussianSize.Location = new System.Drawing.Point(184, 126);
            this.trackGaussianSize.Maximum = 25;
            this.trackGaussianSize.Minimum = 1;
            this.trackGaussianSize.Name = "trackGaussianSize";
            this.trackGaussianSize.Size = new System.Drawing.Size(244, 45);
            this.trackGaussianSize.TabIndex = 43;
            this.trackGaussianSize.Value = 1;
            // 
            // trackExtBlurSize
            // 
            this.trackExtBlurSize.LargeChange = 2;
            this.trackExtBlurSize.Location = new System.Drawing.Point(184, 95);
            this.trackExtBlurSize.Maximum = 35;
            this.trackExtBlurSize.Minimum = 1;
            this.trackExtBlurSize.Name = "trackExtBlurSize";
            this.trackExtBlurSize.Size = new System.Drawing.Size(244, 45);
            this.trackExtBlurSize.TabIndex = 39;
            this.trackExtBlurSize.Value = 1;
            // 
            // trackMedianSize
            // 
            this.trackMedianSize.LargeChange = 1;
            this.trackMedianSize.Location = new System.Drawing.Point(184, 66);
            this.trackMedianSize.Maximum = 2;
            this.trackMedianSize.Minimum = 1;
            this.trackMedianSize.Name = "trackMedianSize";
            this.trackMedianSize.Size = new System.Drawing.Size(244, 45);
            this.trackMedianSize.TabIndex = 47;
            this.trackMedianSize.Value = 1;
            // 
            // trackSamplingSize
            // 
            this.trackSamplingSize.LargeChange = 2;
            this.trackSamplingSize.Location = new System.Drawing.Point(184, 35);
            this.trackSamplingSize.Maximum = 30;
            this.trackSamplingSize.Minimum = 1;
            this.trackSamplingSize.Name = "trackSamplingSize";
            this.trackSamplingSize.Size = new System.Drawing.Size(244, 45);
            this.trackSamplingSize.TabIndex = 105;
            this.trackSamplingSize.Value = 1;
            // 
            // chkSampling
            // 
            this.chkSampling.AutoSize = true;
            this.chkSampling.Location = new System.Drawing.Point(5, 42);
            this.chkSampling.Name = "chkSampling";
            this.chkSampling.Size = new System.Drawing.Size(68, 17);
            this.chkSampling.TabIndex = 104;
            this.chkSampling.Text = "Sampling";
            this.chkSampling.UseVisualStyleBackColor = true;
            // 
            // lblSamplingSizeVal
            // 
            this.lblSamplingSizeVal.Location = new System.Drawing.Point(146, 43);
            this.lblSamplingSizeVal.Name = "lblSamplingSizeVal";
            this.lblSamplingSizeVal.Size = new System.Drawing.Size(32, 12);
            this.lblSamplingSizeVal.TabIndex = 106;
            this.lblSamplingSizeVal.Text = "None";
            this.lblSamplingSizeVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(108, 43);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(30, 13);
            this.label8.TabIndex = 107;
            this.label8.Text = "Size:";
            // 
            // chkFastNlMeans
            // 
            this.chkFastNlMeans.AutoSize = true;
            this.chkFastNlMeans.Location = new System.Drawing.Point(5, 164);
            this.chkFastNlMeans.Name = "chkFastNlMeans";
            this.chkFastNlMeans.Size = new System.Drawing.Size(72, 17);
            this.chkFastNlMeans.TabIndex = 73;
            this.chkFastNlMeans.Text = "Denoising";
            this.chkFastNlMeans.UseVisualStyleBackColor = true;
            // 
            // chkMedian
            // 
            this.chkMedian.AutoSize = true;
            this.chkMedian.Location = new System.Drawing.Point(5, 73);
            this.chkMedian.Name = "chkMedian";
            this.chkMedian.Size = new System.Drawing.Size(60, 17);
            this.chkMedian.TabIndex = 46;
            this.chkMedian.Text = "Median";
            this.chkMedian.UseVisualStyleBackColor = true;
            // 
            // lblMedianSizeVal
            // 
            this.lblMedianSizeVal.Location = new System.Drawing.Point(146, 74);
            this.lblMedianSizeVal.Name = "lblMedianSizeVal";
            this.lblMedianSizeVal.Size = new System.Drawing.Size(32, 12);
            this.lblMedianSizeVal.TabIndex = 48;
            this.lblMedianSizeVal.Text = "None";
            this.lblMedianSizeVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(80, 223);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(58, 13);
            this.label26.TabIndex = 78;
            this.label26.Text = "Param #2:";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(108, 74);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(30, 13);
            this.label15.TabIndex = 49;
            this.label15.Text = "Size:";
            // 
            // lblNlMeansSearchVal
            // 
            this.lblNlMeansSearchVal.Location = new System.Drawing.Point(147, 223);
            this.lblNlMeansSearchVal.Name = "lblNlMeansSearchVal";
            this.lblNlMeansSearchVal.Size = new System.Drawing.Size(32, 12);
            this.lblNlMeansSearchVal.TabIndex = 77;
            this.lblNlMeansSearchVal.Text = "None";
            this.lblNlMeansSearchVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chkExtBlur
            // 
            this.chkExtBlur.AutoSize = true;
            this.chkExtBlur.Location = new System.Drawing.Point(5, 102);
            this.chkExtBlur.Name = "chkExtBlur";
            this.chkExtBlur.Size = new System.Drawing.Size(67, 17);
            this.chkExtBlur.TabIndex = 38;
            this.chkExtBlur.Text = "Ext. Blur";
            this.chkExtBlur.UseVisualStyleBackColor = true;
            // 
            // lblExtBlurSizeVal
            // 
            this.lblExtBlurSizeVal.Location = new System.Drawing.Point(146, 103);
            this.lblExtBlurSizeVal.Name = "lblExtBlurSizeVal";
            this.lblExtBlurSizeVal.Size = new System.Drawing.Size(32, 12);
            this.lblExtBlurSizeVal.TabIndex = 40;
            this.lblExtBlurSizeVal.Text = "None";
            this.lblExtBlurSizeVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(80, 192);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(58, 13);
            this.label22.TabIndex = 75;
            this.label22.Text = "Param #1:";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(85, 165);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(53, 13);
            this.label23.TabIndex = 74;
            this.label23.Text = "Strength:";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(108, 103);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(30, 13);
            this.label16.TabIndex = 41;
            this.label16.Text = "Size:";
            // 
            // lblNlMeansTemplateVal
            // 
            this.lblNlMeansTemplateVal.Location = new System.Drawing.Point(146, 193);
            this.lblNlMeansTemplateVal.Name = "lblNlMeansTemplateVal";
            this.lblNlMeansTemplateVal.Size = new System.Drawing.Size(32, 12);
            this.lblNlMeansTemplateVal.TabIndex = 72;
            this.lblNlMeansTemplateVal.Text = "None";
            this.lblNlMeansTemplateVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chkGaussian
            // 
            this.chkGaussian.AutoSize = true;
            this.chkGaussian.Location = new System.Drawing.Point(5, 133);
            this.chkGaussian.Name = "chkGaussian";
            this.chkGaussian.Size = new System.Drawing.Size(69, 17);
            this.chkGaussian.TabIndex = 42;
            this.chkGaussian.Text = "Gaussian";
            this.chkGaussian.UseVisualStyleBackColor = true;
            // 
            // lblGaussianSizeVal
            // 
            this.lblGaussianSizeVal.Location = new System.Drawing.Point(146, 134);
            this.lblGaussianSizeVal.Name = "lblGaussianSizeVal";
            this.lblGaussianSizeVal.Size = new System.Drawing.Size(32, 12);
            this.lblGaussianSizeVal.TabIndex = 44;
            this.lblGaussianSizeVal.Text = "None";
            this.lblGaussianSizeVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(108, 134);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(30, 13);
            this.label14.TabIndex = 45;
            this.label14.Text = "Size:";
            // 
            // lblNlMeansStrengthVal
            // 
            this.lblNlMeansStrengthVal.Location = new System.Drawing.Point(146, 165);
            this.lblNlMeansStrengthVal.Name = "lblNlMeansStrengthVal";
            this.lblNlMeansStrengthVal.Size = new System.Drawing.Size(32, 12);
            this.lblNlMeansStrengthVal.TabIndex = 70;
            this.lblNlMeansStrengthVal.Text = "None";
            this.lblNlMeansStrengthVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // trackScaleSize
            // 
            this.trackScaleSize.LargeChange = 1;
            this.trackScaleSize.Location = new System.Drawing.Point(183, 4);
            this.trackScaleSize.Minimum = 1;
            this.trackScaleSize.Name = "trackScaleSize";
            this.trackScaleSize.Size = new System.Drawing.Size(244, 45);
            this.trackScaleSize.TabIndex = 109;
            this.trackScaleSize.Value = 1;
            // 
            // chkScale
            // 
            this.chkScale.AutoSize = true;
            this.chkScale.Location = new System.Drawing.Point(4, 11);
            this.chkScale.Name = "chkScale";
            this.chkScale.Size = new System.Drawing.Size(51, 17);
            this.chkScale.TabIndex = 108;
            this.chkScale.Text = "Scale";
            this.chkScale.UseVisualStyleBackColor = true;
            // 
            // lblScaleSizeVal
            // 
            this.lblScaleSizeVal.Location = new System.Drawing.Point(145, 12);
            this.lblScaleSizeVal.Name = "lblScaleSizeVal";
            this.lblScaleSizeVal.Size = new System.Drawing.Size(32, 12);
            this.lblScaleSizeVal.TabIndex = 110;
            this.lblScaleSizeVal.Text = "None";
            this.lblScaleSizeVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(107, 12);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(30, 13);
            this.label17.TabIndex = 111;
            this.label17.Text = "Size:";
            // 
            // panelCrop
            // 
            this.panelCrop.Controls.Add(this.nudCropTop);
            this.panelCrop.Controls.Add(this.label2);
            this.panelCrop.Controls.Add(this.nudCropLeft);
            this.panelCrop.Controls.Add(this.label3);
            this.panelCrop.Controls.Add(this.label4);
            this.panelCrop.Controls.Add(this.nudCropRight);
            this.panelCrop.Controls.Add(this.label5);
            this.panelCrop.Controls.Add(this.nudCropBottom);
            this.panelCrop.Location = new System.Drawing.Point(5, 58);
            this.panelCrop.Name = "panelCrop";
            this.panelCrop.Size = new System.Drawing.Size(432, 36);
            this.panelCrop.TabIndex = 104;
            // 
            // nudCropTop
            // 
            this.nudCropTop.Increment = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nudCropTop.Location = new System.Drawing.Point(147, 8);
            this.nudCropTop.Name = "nudCropTop";
            this.nudCropTop.Size = new System.Drawing.Size(47, 21);
            this.nudCropTop.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(30, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Left:";
            // 
            // nudCropLeft
            // 
            this.nudCropLeft.Increment = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nudCropLeft.Location = new System.Drawing.Point(45, 8);
            this.nudCropLeft.Name = "nudCropLeft";
            this.nudCropLeft.Size = new System.Drawing.Size(47, 21);
            this.nudCropLeft.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(112, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Top:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(216, 10);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(36, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Right:";
            // 
            // nudCropRight
            // 
            this.nudCropRight.Increment = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nudCropRight.Location = new System.Drawing.Point(258, 8);
            this.nudCropRight.Name = "nudCropRight";
            this.nudCropRight.Size = new System.Drawing.Size(47, 21);
            this.nudCropRight.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(327, 10);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(45, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "Bottom:";
            // 
            // nudCropBottom
            // 
            this.nudCropBottom.Increment = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nudCropBottom.Location = new System.Drawing.Point(378, 8);
            this.nudCropBottom.Name = "nudCropBottom";
            this.nudCropBottom.Size = new System.Drawing.Size(47, 21);
            this.nudCropBottom.TabIndex = 3;
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pictureBox4.Location = new System.Drawing.Point(59, 663);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(375, 2);
            this.pictureBox4.TabIndex = 89;
            this.pictureBox4.TabStop = false;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(6, 657);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(47, 13);
            this.label28.TabIndex = 88;
            this.label28.Text = "Sharpen";
            // 
            // lblSettingInfo
            // 
            this.lblSettingInfo.Location = new System.Drawing.Point(293, 14);
            this.lblSettingInfo.Name = "lblSettingInfo";
            this.lblSettingInfo.Size = new System.Drawing.Size(140, 13);
            this.lblSettingInfo.TabIndex = 96;
            this.lblSettingInfo.Text = "Preset Type: Unknown";
            this.lblSettingInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnProcSave
            // 
            this.btnProcSave.Location = new System.Drawing.Point(198, 16);
            this.btnProcSave.Name = "btnProcSave";
            this.btnProcSave.Size = new System.Drawing.Size(90, 26);
            this.btnProcSave.TabIndex = 95;
            this.btnProcSave.Text = "Save Preset";
            this.btnProcSave.UseVisualStyleBackColor = true;
            this.btnProcSave.Click += new System.EventHandler(this.btnProcSave_Click);
            // 
            // btnProcInit
            // 
            this.btnProcInit.Location = new System.Drawing.Point(6, 16);
            this.btnProcInit.Name = "btnProcInit";
            this.btnProcInit.Size = new System.Drawing.Size(90, 26);
            this.btnProcInit.TabIndex = 94;
            this.btnProcInit.Text = "Init. Preset";
            this.btnProcInit.UseVisualStyleBackColor = true;
            this.btnProcInit.Click += new System.EventHandler(this.btnProcInit_Click);
            // 
            // lblProcessingTime
            // 
            this.lblProcessingTime.Location = new System.Drawing.Point(296, 31);
            this.lblProcessingTime.Name = "lblProcessingTime";
            this.lblProcessingTime.Size = new System.Drawing.Size(137, 13);
            this.lblProcessingTime.TabIndex = 81;
            this.lblProcessingTime.Text = "Process Time: 0.0s";
            this.lblProcessingTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pictureBox3.Location = new System.Drawing.Point(45, 326);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(388, 2);
            this.pictureBox3.TabIndex = 87;
            this.pictureBox3.TabStop = false;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(6, 320);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(25, 13);
            this.label27.TabIndex = 86;
            this.label27.Text = "Blur";
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pictureBox2.Location = new System.Drawing.Point(46, 98);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(387, 2);
            this.pictureBox2.TabIndex = 85;
            this.pictureBox2.TabStop = false;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(6, 93);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(32, 13);
            this.label25.TabIndex = 84;
            this.label25.Text = "Level";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pictureBox1.Location = new System.Drawing.Point(76, 50);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(357, 2);
            this.pictureBox1.TabIndex = 83;
            this.pictureBox1.TabStop = false;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(6, 44);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(63, 13);
            this.label24.TabIndex = 82;
            this.label24.Text = "Image Crop";
            // 
            // lblBrightnessText
            // 
            this.lblBrightnessText.Location = new System.Drawing.Point(6, 9);
            this.lblBrightnessText.Name = "lblBrightnessText";
            this.lblBrightnessText.Size = new System.Drawing.Size(60, 13);
            this.lblBrightnessText.TabIndex = 56;
            this.lblBrightnessText.Text = "Brightness:";
            // 
            // trackContrast
            // 
            this.trackContrast.Location = new System.Drawing.Point(332, 7);
            this.trackContrast.Maximum = 255;
            this.trackContrast.Minimum = -255;
            this.trackContrast.Name = "trackContrast";
            this.trackContrast.Size = new System.Drawing.Size(112, 45);
            this.trackContrast.TabIndex = 50;
            // 
            // lblBrightnessVal
            // 
            this.lblBrightnessVal.Location = new System.Drawing.Point(72, 9);
            this.lblBrightnessVal.Name = "lblBrightnessVal";
            this.lblBrightnessVal.Size = new System.Drawing.Size(32, 13);
            this.lblBrightnessVal.TabIndex = 54;
            this.lblBrightnessVal.Text = "None";
            this.lblBrightnessVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblContrastText
            // 
            this.lblContrastText.Location = new System.Drawing.Point(228, 9);
            this.lblContrastText.Name = "lblContrastText";
            this.lblContrastText.Size = new System.Drawing.Size(60, 13);
            this.lblContrastText.TabIndex = 52;
            this.lblContrastText.Text = "Contrast:";
            // 
            // trackBrightness
            // 
            this.trackBrightness.Location = new System.Drawing.Point(110, 7);
            this.trackBrightness.Maximum = 255;
            this.trackBrightness.Minimum = -255;
            this.trackBrightness.Name = "trackBrightness";
            this.trackBrightness.Size = new System.Drawing.Size(112, 45);
            this.trackBrightness.TabIndex = 53;
            // 
            // lblContrastVal
            // 
            this.lblContrastVal.Location = new System.Drawing.Point(294, 9);
            this.lblContrastVal.Name = "lblContrastVal";
            this.lblContrastVal.Size = new System.Drawing.Size(32, 13);
            this.lblContrastVal.TabIndex = 51;
            this.lblContrastVal.Text = "None";
            this.lblContrastVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblGammaVal
            // 
            this.lblGammaVal.Location = new System.Drawing.Point(516, 9);
            this.lblGammaVal.Name = "lblGammaVal";
            this.lblGammaVal.Size = new System.Drawing.Size(38, 13);
            this.lblGammaVal.TabIndex = 5;
            this.lblGammaVal.Text = "None";
            this.lblGammaVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // trackGamma
            // 
            this.trackGamma.Location = new System.Drawing.Point(560, 7);
            this.trackGamma.Maximum = 255;
            this.trackGamma.Minimum = -255;
            this.trackGamma.Name = "trackGamma";
            this.trackGamma.Size = new System.Drawing.Size(112, 45);
            this.trackGamma.TabIndex = 4;
            // 
            // lblGammaText
            // 
            this.lblGammaText.Location = new System.Drawing.Point(450, 9);
            this.lblGammaText.Name = "lblGammaText";
            this.lblGammaText.Size = new System.Drawing.Size(60, 13);
            this.lblGammaText.TabIndex = 3;
            this.lblGammaText.Text = "Gamma:";
            // 
            // panelAdjust
            // 
            this.panelAdjust.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelAdjust.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelAdjust.Controls.Add(this.btnAdjustReset);
            this.panelAdjust.Controls.Add(this.lblGammaText);
            this.panelAdjust.Controls.Add(this.trackContrast);
            this.panelAdjust.Controls.Add(this.lblGammaVal);
            this.panelAdjust.Controls.Add(this.trackGamma);
            this.panelAdjust.Controls.Add(this.lblBrightnessText);
            this.panelAdjust.Controls.Add(this.trackBrightness);
            this.panelAdjust.Controls.Add(this.lblContrastVal);
            this.panelAdjust.Controls.Add(this.lblContrastText);
            this.panelAdjust.Controls.Add(this.lblBrightnessVal);
            this.panelAdjust.Location = new System.Drawing.Point(12, 70);
            this.panelAdjust.Name = "panelAdjust";
            this.panelAdjust.Size = new System.Drawing.Size(730, 42);
            this.panelAdjust.TabIndex = 5;
            this.panelAdjust.SizeChanged += new System.EventHandler(this.panelAdjust_SizeChanged);
            // 
            // btnAdjustReset
            // 
            this.btnAdjustReset.Location = new System.Drawing.Point(678, 4);
            this.btnAdjustReset.Name = "btnAdjustReset";
            this.btnAdjustReset.Size = new System.Drawing.Size(45, 32);
            this.btnAdjustReset.TabIndex = 57;
            this.btnAdjustReset.Text = "Reset";
            this.btnAdjustReset.UseVisualStyleBackColor = true;
            this.btnAdjustReset.Click += new System.EventHandler(this.btnAdjustReset_Click);
            // 
            // FormImageEnhanceTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(1204, 871);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.panelAdjust);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.picProc);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormImageEnhanceTest";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CDX-View Image Enhance";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormImageEnhanceTest_FormClosing);
            this.Load += new System.EventHandler(this.FormImageEnhanceTest_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panelSharpen.ResumeLayout(false);
            this.panelSharpen.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackReliefHorzLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackSharpFilterStrength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackSharpEdgeSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackSharpenLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackSharpenEdge)).EndInit();
            this.panelLevel.ResumeLayout(false);
            this.panelLevel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackHiLightingSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackContEnhanceLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackContEnhanceSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackHiContrastLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackHiContrastSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackPreGammaLevel)).EndInit();
            this.panelBlur.ResumeLayout(false);
            this.panelBlur.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackT1Level)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackT1Size)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackNlMeansSearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackNlMeansTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackNlMeansStrength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackGaussianSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackExtBlurSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackMedianSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackSamplingSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackScaleSize)).EndInit();
            this.panelCrop.ResumeLayout(false);
            this.panelCrop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCropTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCropLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCropRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCropBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackContrast)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBrightness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackGamma)).EndInit();
            this.panelAdjust.ResumeLayout(false);
            this.panelAdjust.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        
        private GalriTra.Controls.CtrlImage picProc;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cbDeviceModel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnImageLoad;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.NumericUpDown nudCropBottom;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown nudCropRight;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown nudCropTop;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nudCropLeft;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblGammaText;
        private System.Windows.Forms.Label lblGammaVal;
        private System.Windows.Forms.TrackBar trackGamma;
        private System.Windows.Forms.Label lblSharpenEdgeVal;
        private System.Windows.Forms.TrackBar trackSharpenEdge;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label lblSharpenLevelVal;
        private System.Windows.Forms.TrackBar trackSharpenLevel;
        private System.Windows.Forms.Label lblContEnhanceLevelVal;
        private System.Windows.Forms.TrackBar trackContEnhanceLevel;
        private System.Windows.Forms.Label lblContEnhanceSizeVal;
        private System.Windows.Forms.TrackBar trackContEnhanceSize;
        private System.Windows.Forms.Label lblHiContrastLevelVal;
        private System.Windows.Forms.TrackBar trackHiContrastLevel;
        private System.Windows.Forms.Label lblHiContrastSizeVal;
        private System.Windows.Forms.TrackBar trackHiContrastSize;
        private System.Windows.Forms.CheckBox chkContEnhance;
        private System.Windows.Forms.CheckBox chkHiContrast;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox chkSharpen;
        private System.Windows.Forms.Label lblSharpEdgeSizeText;
        private System.Windows.Forms.TrackBar trackSharpEdgeSize;
        private System.Windows.Forms.Label lblSharpEdgeSizeVal;
        private System.Windows.Forms.CheckBox chkSharpEdge;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TrackBar trackExtBlurSize;
        private System.Windows.Forms.Label lblExtBlurSizeVal;
        private System.Windows.Forms.CheckBox chkExtBlur;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TrackBar trackMedianSize;
        private System.Windows.Forms.Label lblMedianSizeVal;
        private System.Windows.Forms.CheckBox chkMedian;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TrackBar trackGaussianSize;
        private System.Windows.Forms.Label lblGaussianSizeVal;
        private System.Windows.Forms.CheckBox chkGaussian;
        private System.Windows.Forms.Label lblBrightnessText;
        private System.Windows.Forms.TrackBar trackContrast;
        private System.Windows.Forms.Label lblBrightnessVal;
        private System.Windows.Forms.Label lblContrastText;
        private System.Windows.Forms.TrackBar trackBrightness;
        private System.Windows.Forms.Label lblContrastVal;
        private System.Windows.Forms.Button btnProcApply;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label lblNlMeansSearchVal;
        private System.Windows.Forms.TrackBar trackNlMeansSearch;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label lblNlMeansTemplateVal;
        private System.Windows.Forms.TrackBar trackNlMeansTemplate;
        private System.Windows.Forms.TrackBar trackNlMeansStrength;
        private System.Windows.Forms.CheckBox chkFastNlMeans;
        private System.Windows.Forms.Label lblNlMeansStrengthVal;
        private System.Windows.Forms.Label lblProcessingTime;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TrackBar trackSharpFilterStrength;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label lblSharpFilterStrengthVal;
        private System.Windows.Forms.CheckBox chkSharpFilter;
        private System.Windows.Forms.Button btnProcInit;
        private System.Windows.Forms.Button btnProcSave;
        private System.Windows.Forms.Label lblSettingInfo;
        private System.Windows.Forms.Button btnImageSave;
        private System.Windows.Forms.Label lblImageInfo;
        private System.Windows.Forms.CheckBox chkHiLighting;
        private System.Windows.Forms.TrackBar trackHiLightingSize;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label lblHiLightingSizeVal;
        private System.Windows.Forms.Panel panelCrop;
        private System.Windows.Forms.Panel panelSharpen;
        private System.Windows.Forms.Panel panelLevel;
        private System.Windows.Forms.Panel panelBlur;
        private System.Windows.Forms.Panel panelAdjust;
        private System.Windows.Forms.Button btnAdjustReset;
        private System.Windows.Forms.TrackBar trackSamplingSize;
        private System.Windows.Forms.CheckBox chkSampling;
        private System.Windows.Forms.Label lblSamplingSizeVal;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TrackBar trackScaleSize;
        private System.Windows.Forms.CheckBox chkScale;
        private System.Windows.Forms.Label lblScaleSizeVal;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TrackBar trackReliefHorzLevel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblReliefHorzLevelVal;
        private System.Windows.Forms.CheckBox chkReliefHorz;
        private System.Windows.Forms.Button btnAcquire;
        private System.Windows.Forms.Button btnDeviceSetup;
        private System.Windows.Forms.TrackBar trackPreGammaLevel;
        private System.Windows.Forms.CheckBox chkPreGamma;
        private System.Windows.Forms.Label lblPreGammaLevelVal;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TrackBar trackT1Level;
        private System.Windows.Forms.TrackBar trackT1Size;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label lblT1SizeVal;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.CheckBox chkT1;
        private System.Windows.Forms.Label lblT1LevelVal;
    }
}
