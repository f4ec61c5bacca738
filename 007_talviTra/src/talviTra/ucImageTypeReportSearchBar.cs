namespace talviTra
{
    using System;
    using System.Drawing;
    using System.Reflection;
    using System.Resources;
    using System.Windows.Forms;

    /// <summary>
    /// What the search bar hands to a search: the date range (both ends inclusive) and the scan
    /// type and model name as chosen in the combos ("ALL", "OTHER" or a stored value).
    /// </summary>
    public class ucImageTypeReportSearchBarArgs : EventArgs
    {
        public DateTime StDate { get; set; }
        public DateTime EndDate { get; set; }
        public string ScanType { get; set; }
        public string ModelName { get; set; }
    }

    /// <summary>
    /// The bar above the report grid: start and end date, scan type, model and the Search button.
    /// </summary>
    public class ucImageTypeReportSearchBar : UserControl
    {
        public delegate void SearchClickedHandler(ucImageTypeReportSearchBarArgs e);

        public event SearchClickedHandler SearchClickedEvent;

        private Label labelStDate;
        private Label labelEndDate;
        private Label labelScanType;
        private Label labelModelName;
        private DateTimePicker dateTimePickerSt;
        private DateTimePicker dateTimePickerEnd;
        private ComboBox comboBoxScanType;
        private ComboBox comboBoxModelName;
        private Button buttonSearch;
        private ResourceManager m_ResourceManager = new ResourceManager("talviTra.ucImageTypeReportSearchBar", Assembly.GetExecutingAssembly());

        public ucImageTypeReportSearchBar()
        {
            this.InitializeComponent();
            this.UpdateUIResource();
        }

        /// <summary>
        /// Fills both combos and selects their first entry ("ALL"); a null list leaves its combo
        /// empty.
        /// </summary>
        public void InitComboBox(object[] scanTypes, object[] modelNames)
        {
            this.comboBoxScanType.Items.Clear();
            this.comboBoxModelName.Items.Clear();
            if (scanTypes != null)
            {
                this.comboBoxScanType.Items.AddRange(scanTypes);
                this.comboBoxScanType.SelectedIndex = 0;
            }
            if (modelNames != null)
            {
                this.comboBoxModelName.Items.AddRange(modelNames);
                this.comboBoxModelName.SelectedIndex = 0;
            }
        }

        public void UpdateUIResource()
        {
            this.labelStDate.Text = this.m_ResourceManager.GetString("labelStDate.Text");
            this.labelEndDate.Text = this.m_ResourceManager.GetString("labelEndDate.Text");
            this.labelScanType.Text = this.m_ResourceManager.GetString("labelScanType.Text");
            this.labelModelName.Text = this.m_ResourceManager.GetString("labelModelName.Text");
            this.buttonSearch.Text = this.m_ResourceManager.GetString("buttonSearch.Text");
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            if (this.SearchClickedEvent != null)
            {
                ucImageTypeReportSearchBarArgs args = new ucImageTypeReportSearchBarArgs();
                args.StDate = this.dateTimePickerSt.Value.Date;
                args.EndDate = this.dateTimePickerEnd.Value.Date;
                args.ScanType = this.comboBoxScanType.SelectedItem as string;
                args.ModelName = this.comboBoxModelName.SelectedItem as string;
                this.SearchClickedEvent(args);
            }
        }

        private void InitializeComponent()
        {
            this.labelStDate = new Label();
            this.dateTimePickerSt = new DateTimePicker();
            this.labelEndDate = new Label();
            this.dateTimePickerEnd = new DateTimePicker();
            this.labelScanType = new Label();
            this.comboBoxScanType = new ComboBox();
            this.labelModelName = new Label();
            this.comboBoxModelName = new ComboBox();
            this.buttonSearch = new Button();
            base.SuspendLayout();
            this.labelStDate.AutoSize = true;
            this.labelStDate.Location = new Point(6, 11);
            this.labelStDate.Name = "labelStDate";
            this.dateTimePickerSt.Format = DateTimePickerFormat.Short;
            this.dateTimePickerSt.Location = new Point(72, 7);
            this.dateTimePickerSt.Name = "dateTimePickerSt";
            this.dateTimePickerSt.Size = new Size(110, 21);
            this.dateTimePickerSt.Value = DateTime.Today.AddMonths(-1);
            this.labelEndDate.AutoSize = true;
            this.labelEndDate.Location = new Point(196, 11);
            this.labelEndDate.Name = "labelEndDate";
            this.dateTimePickerEnd.Format = DateTimePickerFormat.Short;
            this.dateTimePickerEnd.Location = new Point(256, 7);
            this.dateTimePickerEnd.Name = "dateTimePickerEnd";
            this.dateTimePickerEnd.Size = new Size(110, 21);
            this.dateTimePickerEnd.Value = DateTime.Today;
            this.labelScanType.AutoSize = true;
            this.labelScanType.Location = new Point(380, 11);
            this.labelScanType.Name = "labelScanType";
            this.comboBoxScanType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxScanType.Location = new Point(446, 7);
            this.comboBoxScanType.Name = "comboBoxScanType";
            this.comboBoxScanType.Size = new Size(100, 21);
            this.labelModelName.AutoSize = true;
            this.labelModelName.Location = new Point(560, 11);
            this.labelModelName.Name = "labelModelName";
            this.comboBoxModelName.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxModelName.Location = new Point(606, 7);
            this.comboBoxModelName.Name = "comboBoxModelName";
            this.comboBoxModelName.Size = new Size(220, 21);
            this.buttonSearch.Location = new Point(840, 5);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new Size(90, 25);
            this.buttonSearch.Click += new EventHandler(this.buttonSearch_Click);
            base.Controls.AddRange(new Control[] { this.labelStDate, this.dateTimePickerSt, this.labelEndDate, this.dateTimePickerEnd, this.labelScanType, this.comboBoxScanType, this.labelModelName, this.comboBoxModelName, this.buttonSearch });
            base.Name = "ucImageTypeReportSearchBar";
            base.Size = new Size(940, 36);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
