namespace talviTra
{
    using System;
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
    public partial class ucImageTypeReportSearchBar : UserControl
    {
        public delegate void SearchClickedHandler(ucImageTypeReportSearchBarArgs e);

        public event SearchClickedHandler SearchClickedEvent;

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
    }
}
