namespace LanveZa
{
    partial class FormSetupPluto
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
            this.lblPluto0001X = new System.Windows.Forms.Label();
            this.txtPluto0001X = new System.Windows.Forms.TextBox();
            this.lblPluto0002X = new System.Windows.Forms.Label();
            this.txtPluto0002X = new System.Windows.Forms.TextBox();
            this.chkSaveOrgImage = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblPluto0001X
            // 
            this.lblPluto0001X.Location = new System.Drawing.Point(12, 15);
            this.lblPluto0001X.Name = "lblPluto0001X";
            this.lblPluto0001X.Size = new System.Drawing.Size(130, 20);
            this.lblPluto0001X.TabIndex = 0;
            this.lblPluto0001X.Text = "Pluto0001X folder";
            // 
            // txtPluto0001X
            // 
            this.txtPluto0001X.Location = new System.Drawing.Point(150, 12);
            this.txtPluto0001X.Name = "txtPluto0001X";
            this.txtPluto0001X.Size = new System.Drawing.Size(296, 22);
            this.txtPluto0001X.TabIndex = 1;
            // 
            // lblPluto0002X
            // 
            this.lblPluto0002X.Location = new System.Drawing.Point(12, 43);
            this.lblPluto0002X.Name = "lblPluto0002X";
            this.lblPluto0002X.Size = new System.Drawing.Size(130, 20);
            this.lblPluto0002X.TabIndex = 2;
            this.lblPluto0002X.Text = "Pluto0002X folder";
            // 
            // txtPluto0002X
            // 
            this.txtPluto0002X.Location = new System.Drawing.Point(150, 40);
            this.txtPluto0002X.Name = "txtPluto0002X";
            this.txtPluto0002X.Size = new System.Drawing.Size(296, 22);
            this.txtPluto0002X.TabIndex = 3;
            // 
            // chkSaveOrgImage
            // 
            this.chkSaveOrgImage.Location = new System.Drawing.Point(12, 68);
            this.chkSaveOrgImage.Name = "chkSaveOrgImage";
            this.chkSaveOrgImage.Size = new System.Drawing.Size(300, 22);
            this.chkSaveOrgImage.TabIndex = 4;
            this.chkSaveOrgImage.Text = "Save original image";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(290, 100);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 26);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(371, 100);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 26);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            // 
            // FormSetupPluto
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(458, 138);
            this.Controls.Add(this.lblPluto0001X);
            this.Controls.Add(this.txtPluto0001X);
            this.Controls.Add(this.lblPluto0002X);
            this.Controls.Add(this.txtPluto0002X);
            this.Controls.Add(this.chkSaveOrgImage);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetupPluto";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Pluto Setup";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblPluto0001X;
        private System.Windows.Forms.TextBox txtPluto0001X;
        private System.Windows.Forms.Label lblPluto0002X;
        private System.Windows.Forms.TextBox txtPluto0002X;
        private System.Windows.Forms.CheckBox chkSaveOrgImage;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
