/*
 * Loads the Suni settings from the config file into the controls. On OK it copies the controls
 * into a new XraySuniParam and saves it back to the same file.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanveZa
{
    /// <summary>
    /// Edits the Suni sensor's acquisition settings (XraySuniParam) in its config file. OK writes
    /// them; the program is restarted afterwards to apply them.
    /// </summary>
    public partial class FormSetupSuni : Form
    {
        private XraySuni _suni = new XraySuni();

        public FormSetupSuni(string configFile)
        {
            InitializeComponent();

            _suni.ConfigFile = configFile;
            _suni.LoadConfiguration();
            XraySuniParam param = _suni.Param;
            // The Value setters throw ArgumentOutOfRangeException for a stored value outside the
            // designer ranges of 0 to 100, 0 to 4095 and 0 to 10000.
            numSensitivity.Value = param.Sensitivity;
            numThreshold.Value = param.Threshold;
            numIntegrationTime.Value = param.IntegrationTime;
            chkBinned.Checked = param.Binned;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            XraySuniParam param = new XraySuniParam();
            // The casts are exact because the controls keep the default of no decimal places.
            param.Sensitivity = (int)numSensitivity.Value;
            param.Threshold = (int)numThreshold.Value;
            param.IntegrationTime = (int)numIntegrationTime.Value;
            param.Binned = chkBinned.Checked;
            _suni.Param = param;
            _suni.SaveConfiguration();
            Program.logging.WriteLog("[INF] SetupSuni - Save settings: {0}", _suni.ConfigFile);

            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
