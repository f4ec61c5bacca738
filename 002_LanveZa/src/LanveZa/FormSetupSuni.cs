using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanveZa
{
    /// <summary>
    /// Edits the Suni sensor's acquisition settings (XraySuniParam) in its config file. OK writes
    /// them; the program is restarted afterwards to apply them.
    /// </summary>
    public class FormSetupSuni : Form
    {
        private XraySuni _suni = new XraySuni();

        private NumericUpDown numSensitivity;
        private NumericUpDown numThreshold;
        private NumericUpDown numIntegrationTime;
        private CheckBox chkBinned;
        private Button btnOk;
        private Button btnCancel;

        public FormSetupSuni(string configFile)
        {
            InitializeComponent();

            _suni.ConfigFile = configFile;
            _suni.LoadConfiguration();
            XraySuniParam param = _suni.Param;
            numSensitivity.Value = param.Sensitivity;
            numThreshold.Value = param.Threshold;
            numIntegrationTime.Value = param.IntegrationTime;
            chkBinned.Checked = param.Binned;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            XraySuniParam param = new XraySuniParam();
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

        private NumericUpDown AddNumber(string name, string label, int max, int top)
        {
            Label lbl = new Label();
            lbl.Location = new Point(12, top + 3);
            lbl.Size = new Size(130, 20);
            lbl.Text = label;
            NumericUpDown num = new NumericUpDown();
            num.Location = new Point(150, top);
            num.Maximum = max;
            num.Name = name;
            num.Size = new Size(90, 22);
            this.Controls.Add(lbl);
            this.Controls.Add(num);
            return num;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.numSensitivity = AddNumber("numSensitivity", "Sensitivity", 100, 12);
            this.numThreshold = AddNumber("numThreshold", "Threshold", 4095, 40);
            this.numIntegrationTime = AddNumber("numIntegrationTime", "Integration time (ms)", 10000, 68);
            this.chkBinned = new CheckBox();
            this.chkBinned.Location = new Point(12, 96);
            this.chkBinned.Name = "chkBinned";
            this.chkBinned.Size = new Size(228, 22);
            this.chkBinned.Text = "Binned (2 x 2)";
            this.btnOk = new Button();
            this.btnOk.Location = new Point(84, 128);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 26);
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel = new Button();
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(165, 128);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 26);
            this.btnCancel.Text = "Cancel";
            this.Controls.Add(this.chkBinned);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(252, 166);
            this.Font = new Font("Tahoma", 9F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetupSuni";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Suni Setup";
            this.ResumeLayout(false);
        }
    }
}
