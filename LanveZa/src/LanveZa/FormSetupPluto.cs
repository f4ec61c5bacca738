using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanveZa
{
    /// <summary>
    /// Edits the Pluto sensor's settings in its config file: the SDK work folder of each detector
    /// variant and whether the raw frame is saved. OK writes them; the program is restarted
    /// afterwards to apply them.
    /// </summary>
    public partial class FormSetupPluto : Form
    {
        private XrayPluto _pluto = new XrayPluto();

        public FormSetupPluto(string configFile)
        {
            InitializeComponent();

            _pluto.ConfigFile = configFile;
            _pluto.LoadConfiguration();
            txtPluto0001X.Text = _pluto.Pluto0001XPath;
            txtPluto0002X.Text = _pluto.Pluto0002XPath;
            chkSaveOrgImage.Checked = _pluto.SaveOrgImage;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            _pluto.Pluto0001XPath = txtPluto0001X.Text.Trim();
            _pluto.Pluto0002XPath = txtPluto0002X.Text.Trim();
            _pluto.SaveOrgImage = chkSaveOrgImage.Checked;
            _pluto.SaveConfiguration();
            Program.logging.WriteLog("[INF] SetupPluto - Save settings: {0}", _pluto.ConfigFile);

            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
