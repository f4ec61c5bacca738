namespace LanveZa
{
    partial class FormSetupSuni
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
            this.lblSensitivity = new System.Windows.Forms.Label();
            this.numSensitivity = new System.Windows.Forms.NumericUpDown();
            this.lblThreshold = new System.Windows.Forms.Label();
            this.numThreshold = new System.Windows.Forms.NumericUpDown();
            this.lblIntegrationTime = new System.Windows.Forms.Label();
            this.numIntegrationTime = new System.Windows.Forms.NumericUpDown();
            this.chkBinned = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numSensitivity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numIntegrationTime)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSensitivity
            // 
            this.lblSensitivity.Location = new System.Drawing.Point(12, 15);
            this.lblSensitivity.Name = "lblSensitivity";
            this.lblSensitivity.Size = new System.Drawing.Size(130, 20);
            this.lblSensitivity.TabIndex = 0;
            this.lblSensitivity.Text = "Sensitivity";
            // 
            // numSensitivity
            // 
            this.numSensitivity.Location = new System.Drawing.Point(150, 12);
            this.numSensitivity.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numSensitivity.Name = "numSensitivity";
            this.numSensitivity.Size = new System.Drawing.Size(90, 22);
            this.numSensitivity.TabIndex = 1;
            // 
            // lblThreshold
            // 
            this.lblThreshold.Location = new System.Drawing.Point(12, 43);
            this.lblThreshold.Name = "lblThreshold";
            this.lblThreshold.Size = new System.Drawing.Size(130, 20);
            this.lblThreshold.TabIndex = 2;
            this.lblThreshold.Text = "Threshold";
            // 
            // numThreshold
            // 
            this.numThreshold.Location = new System.Drawing.Point(150, 40);
            this.numThreshold.Maximum = new decimal(new int[] {
            4095,
            0,
            0,
            0});
            this.numThreshold.Name = "numThreshold";
            this.numThreshold.Size = new System.Drawing.Size(90, 22);
            this.numThreshold.TabIndex = 3;
            // 
            // lblIntegrationTime
            // 
            this.lblIntegrationTime.Location = new System.Drawing.Point(12, 71);
            this.lblIntegrationTime.Name = "lblIntegrationTime";
            this.lblIntegrationTime.Size = new System.Drawing.Size(130, 20);
            this.lblIntegrationTime.TabIndex = 4;
            this.lblIntegrationTime.Text = "Integration time (ms)";
            // 
            // numIntegrationTime
            // 
            this.numIntegrationTime.Location = new System.Drawing.Point(150, 68);
            this.numIntegrationTime.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numIntegrationTime.Name = "numIntegrationTime";
            this.numIntegrationTime.Size = new System.Drawing.Size(90, 22);
            this.numIntegrationTime.TabIndex = 5;
            // 
            // chkBinned
            // 
            this.chkBinned.Location = new System.Drawing.Point(12, 96);
            this.chkBinned.Name = "chkBinned";
            this.chkBinned.Size = new System.Drawing.Size(228, 22);
            this.chkBinned.TabIndex = 6;
            this.chkBinned.Text = "Binned (2 x 2)";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(84, 128);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 26);
            this.btnOk.TabIndex = 7;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(165, 128);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 26);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            // 
            // FormSetupSuni
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(252, 166);
            this.Controls.Add(this.lblSensitivity);
            this.Controls.Add(this.numSensitivity);
            this.Controls.Add(this.lblThreshold);
            this.Controls.Add(this.numThreshold);
            this.Controls.Add(this.lblIntegrationTime);
            this.Controls.Add(this.numIntegrationTime);
            this.Controls.Add(this.chkBinned);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetupSuni";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Suni Setup";
            ((System.ComponentModel.ISupportInitialize)(this.numSensitivity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numIntegrationTime)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblSensitivity;
        private System.Windows.Forms.NumericUpDown numSensitivity;
        private System.Windows.Forms.Label lblThreshold;
        private System.Windows.Forms.NumericUpDown numThreshold;
        private System.Windows.Forms.Label lblIntegrationTime;
        private System.Windows.Forms.NumericUpDown numIntegrationTime;
        private System.Windows.Forms.CheckBox chkBinned;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
