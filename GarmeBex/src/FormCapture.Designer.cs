namespace GarmeBex
{
    partial class FormCapture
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
            this.picLive = new System.Windows.Forms.PictureBox();
            this.panelSide = new System.Windows.Forms.Panel();
            this.viewImages = new GarmeBex.ViewCaptureImages();
            this.lblPatientInfo = new System.Windows.Forms.Label();
            this.btnCapture = new System.Windows.Forms.Button();
            this.btnCompare = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picLive)).BeginInit();
            this.panelSide.SuspendLayout();
            this.SuspendLayout();
            // 
            // picLive
            // 
            this.picLive.BackColor = System.Drawing.Color.Black;
            this.picLive.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picLive.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picLive.Name = "picLive";
            // 
            // panelSide
            // 
            this.panelSide.Controls.Add(this.viewImages);
            this.panelSide.Controls.Add(this.lblPatientInfo);
            this.panelSide.Controls.Add(this.btnCapture);
            this.panelSide.Controls.Add(this.btnCompare);
            this.panelSide.Controls.Add(this.btnOK);
            this.panelSide.Controls.Add(this.btnCancel);
            this.panelSide.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelSide.Name = "panelSide";
            this.panelSide.Size = new System.Drawing.Size(300, 640);
            // 
            // lblPatientInfo
            // 
            this.lblPatientInfo.Location = new System.Drawing.Point(6, 6);
            this.lblPatientInfo.Name = "lblPatientInfo";
            this.lblPatientInfo.Size = new System.Drawing.Size(288, 20);
            // 
            // viewImages
            // 
            this.viewImages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.viewImages.Location = new System.Drawing.Point(6, 30);
            this.viewImages.Name = "viewImages";
            this.viewImages.Size = new System.Drawing.Size(288, 524);
            this.viewImages.GroupSelected += new GarmeBex.GroupSelectDelegate(this.viewImages_GroupSelected);
            // 
            // btnCapture
            // 
            this.btnCapture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCapture.Location = new System.Drawing.Point(6, 562);
            this.btnCapture.Name = "btnCapture";
            this.btnCapture.Size = new System.Drawing.Size(140, 32);
            this.btnCapture.Click += new System.EventHandler(this.btnCapture_Click);
            // 
            // btnCompare
            // 
            this.btnCompare.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCompare.Enabled = false;
            this.btnCompare.Location = new System.Drawing.Point(154, 562);
            this.btnCompare.Name = "btnCompare";
            this.btnCompare.Size = new System.Drawing.Size(140, 32);
            this.btnCompare.Click += new System.EventHandler(this.btnCompare_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOK.Location = new System.Drawing.Point(6, 600);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(140, 32);
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(154, 600);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(140, 32);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FormCapture
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(1024, 640);
            this.Controls.Add(this.picLive);
            this.Controls.Add(this.panelSide);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "FormCapture";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCapture_FormClosing);
            this.Load += new System.EventHandler(this.FormCapture_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picLive)).EndInit();
            this.panelSide.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox picLive;
        private System.Windows.Forms.Panel panelSide;
        private GarmeBex.ViewCaptureImages viewImages;
        private System.Windows.Forms.Label lblPatientInfo;
        private System.Windows.Forms.Button btnCapture;
        private System.Windows.Forms.Button btnCompare;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
