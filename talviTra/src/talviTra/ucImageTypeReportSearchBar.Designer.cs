namespace talviTra
{
    partial class ucImageTypeReportSearchBar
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.labelStDate = new System.Windows.Forms.Label();
            this.dateTimePickerSt = new System.Windows.Forms.DateTimePicker();
            this.labelEndDate = new System.Windows.Forms.Label();
            this.dateTimePickerEnd = new System.Windows.Forms.DateTimePicker();
            this.labelScanType = new System.Windows.Forms.Label();
            this.comboBoxScanType = new System.Windows.Forms.ComboBox();
            this.labelModelName = new System.Windows.Forms.Label();
            this.comboBoxModelName = new System.Windows.Forms.ComboBox();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelStDate
            // 
            this.labelStDate.AutoSize = true;
            this.labelStDate.Location = new System.Drawing.Point(6, 11);
            this.labelStDate.Name = "labelStDate";
            // 
            // dateTimePickerSt
            // 
            this.dateTimePickerSt.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerSt.Location = new System.Drawing.Point(72, 7);
            this.dateTimePickerSt.Name = "dateTimePickerSt";
            this.dateTimePickerSt.Size = new System.Drawing.Size(110, 21);
            this.dateTimePickerSt.Value = System.DateTime.Today.AddMonths(-1);
            // 
            // labelEndDate
            // 
            this.labelEndDate.AutoSize = true;
            this.labelEndDate.Location = new System.Drawing.Point(196, 11);
            this.labelEndDate.Name = "labelEndDate";
            // 
            // dateTimePickerEnd
            // 
            this.dateTimePickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerEnd.Location = new System.Drawing.Point(256, 7);
            this.dateTimePickerEnd.Name = "dateTimePickerEnd";
            this.dateTimePickerEnd.Size = new System.Drawing.Size(110, 21);
            this.dateTimePickerEnd.Value = System.DateTime.Today;
            // 
            // labelScanType
            // 
            this.labelScanType.AutoSize = true;
            this.labelScanType.Location = new System.Drawing.Point(380, 11);
            this.labelScanType.Name = "labelScanType";
            // 
            // comboBoxScanType
            // 
            this.comboBoxScanType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxScanType.Location = new System.Drawing.Point(446, 7);
            this.comboBoxScanType.Name = "comboBoxScanType";
            this.comboBoxScanType.Size = new System.Drawing.Size(100, 21);
            // 
            // labelModelName
            // 
            this.labelModelName.AutoSize = true;
            this.labelModelName.Location = new System.Drawing.Point(560, 11);
            this.labelModelName.Name = "labelModelName";
            // 
            // comboBoxModelName
            // 
            this.comboBoxModelName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxModelName.Location = new System.Drawing.Point(606, 7);
            this.comboBoxModelName.Name = "comboBoxModelName";
            this.comboBoxModelName.Size = new System.Drawing.Size(220, 21);
            // 
            // buttonSearch
            // 
            this.buttonSearch.Location = new System.Drawing.Point(840, 5);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(90, 25);
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // ucImageTypeReportSearchBar
            // 
            this.Controls.Add(this.labelStDate);
            this.Controls.Add(this.dateTimePickerSt);
            this.Controls.Add(this.labelEndDate);
            this.Controls.Add(this.dateTimePickerEnd);
            this.Controls.Add(this.labelScanType);
            this.Controls.Add(this.comboBoxScanType);
            this.Controls.Add(this.labelModelName);
            this.Controls.Add(this.comboBoxModelName);
            this.Controls.Add(this.buttonSearch);
            this.Name = "ucImageTypeReportSearchBar";
            this.Size = new System.Drawing.Size(940, 36);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelStDate;
        private System.Windows.Forms.DateTimePicker dateTimePickerSt;
        private System.Windows.Forms.Label labelEndDate;
        private System.Windows.Forms.DateTimePicker dateTimePickerEnd;
        private System.Windows.Forms.Label labelScanType;
        private System.Windows.Forms.ComboBox comboBoxScanType;
        private System.Windows.Forms.Label labelModelName;
        private System.Windows.Forms.ComboBox comboBoxModelName;
        private System.Windows.Forms.Button buttonSearch;
    }
}
