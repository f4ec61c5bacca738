namespace AlraRix
{
    partial class FormDeviceSetup
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// LanveZa's path has no box here; the dialog hands it back as it was given.
        /// </summary>
        public string LanveZaPath { get; set; }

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
            this.lblCtPano = new System.Windows.Forms.Label();
            this.txtCtPano = new System.Windows.Forms.TextBox();
            this.btnBrowseCtPano = new System.Windows.Forms.Button();
            this.lblSmartPano = new System.Windows.Forms.Label();
            this.txtSmartPano = new System.Windows.Forms.TextBox();
            this.btnBrowseSmartPano = new System.Windows.Forms.Button();
            this.lblSmartCeph = new System.Windows.Forms.Label();
            this.txtSmartCeph = new System.Windows.Forms.TextBox();
            this.btnBrowseSmartCeph = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblCtPano
            // 
            this.lblCtPano.AutoSize = true;
            this.lblCtPano.Location = new System.Drawing.Point(12, 15);
            this.lblCtPano.Name = "lblCtPano";
            this.lblCtPano.Text = "CT Panorama";
            // 
            // txtCtPano
            // 
            this.txtCtPano.Location = new System.Drawing.Point(120, 12);
            this.txtCtPano.Name = "txtCtPano";
            this.txtCtPano.Size = new System.Drawing.Size(330, 21);
            this.txtCtPano.TabIndex = 0;
            // 
            // btnBrowseCtPano
            // 
            this.btnBrowseCtPano.Location = new System.Drawing.Point(456, 11);
            this.btnBrowseCtPano.Name = "btnBrowseCtPano";
            this.btnBrowseCtPano.Size = new System.Drawing.Size(30, 23);
            this.btnBrowseCtPano.TabIndex = 1;
            this.btnBrowseCtPano.Text = "...";
            this.btnBrowseCtPano.Click += new System.EventHandler(this.btnBrowseCtPano_Click);
            // 
            // lblSmartPano
            // 
            this.lblSmartPano.AutoSize = true;
            this.lblSmartPano.Location = new System.Drawing.Point(12, 44);
            this.lblSmartPano.Name = "lblSmartPano";
            this.lblSmartPano.Text = "Smart Panorama";
            // 
            // txtSmartPano
            // 
            this.txtSmartPano.Location = new System.Drawing.Point(120, 41);
            this.txtSmartPano.Name = "txtSmartPano";
            this.txtSmartPano.Size = new System.Drawing.Size(330, 21);
            this.txtSmartPano.TabIndex = 2;
            // 
            // btnBrowseSmartPano
            // 
            this.btnBrowseSmartPano.Location = new System.Drawing.Point(456, 40);
            this.btnBrowseSmartPano.Name = "btnBrowseSmartPano";
            this.btnBrowseSmartPano.Size = new System.Drawing.Size(30, 23);
            this.btnBrowseSmartPano.TabIndex = 3;
            this.btnBrowseSmartPano.Text = "...";
            this.btnBrowseSmartPano.Click += new System.EventHandler(this.btnBrowseSmartPano_Click);
            // 
            // lblSmartCeph
            // 
            this.lblSmartCeph.AutoSize = true;
            this.lblSmartCeph.Location = new System.Drawing.Point(12, 73);
            this.lblSmartCeph.Name = "lblSmartCeph";
            this.lblSmartCeph.Text = "Smart Cephalo";
            // 
            // txtSmartCeph
            // 
            this.txtSmartCeph.Location = new System.Drawing.Point(120, 70);
            this.txtSmartCeph.Name = "txtSmartCeph";
            this.txtSmartCeph.Size = new System.Drawing.Size(330, 21);
            this.txtSmartCeph.TabIndex = 4;
            // 
            // btnBrowseSmartCeph
            // 
            this.btnBrowseSmartCeph.Location = new System.Drawing.Point(456, 69);
            this.btnBrowseSmartCeph.Name = "btnBrowseSmartCeph";
            this.btnBrowseSmartCeph.Size = new System.Drawing.Size(30, 23);
            this.btnBrowseSmartCeph.TabIndex = 5;
            this.btnBrowseSmartCeph.Text = "...";
            this.btnBrowseSmartCeph.Click += new System.EventHandler(this.btnBrowseSmartCeph_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(330, 106);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 25);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(411, 106);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FormDeviceSetup
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(498, 143);
            this.Controls.Add(this.lblCtPano);
            this.Controls.Add(this.txtCtPano);
            this.Controls.Add(this.btnBrowseCtPano);
            this.Controls.Add(this.lblSmartPano);
            this.Controls.Add(this.txtSmartPano);
            this.Controls.Add(this.btnBrowseSmartPano);
            this.Controls.Add(this.lblSmartCeph);
            this.Controls.Add(this.txtSmartCeph);
            this.Controls.Add(this.btnBrowseSmartCeph);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDeviceSetup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Device Setup";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblCtPano;
        private System.Windows.Forms.TextBox txtCtPano;
        private System.Windows.Forms.Button btnBrowseCtPano;
        private System.Windows.Forms.Label lblSmartPano;
        private System.Windows.Forms.TextBox txtSmartPano;
        private System.Windows.Forms.Button btnBrowseSmartPano;
        private System.Windows.Forms.Label lblSmartCeph;
        private System.Windows.Forms.TextBox txtSmartCeph;
        private System.Windows.Forms.Button btnBrowseSmartCeph;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
