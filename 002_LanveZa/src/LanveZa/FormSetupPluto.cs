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
    public class FormSetupPluto : Form
    {
        private XrayPluto _pluto = new XrayPluto();

        private TextBox txtPluto0001X;
        private TextBox txtPluto0002X;
        private CheckBox chkSaveOrgImage;
        private Button btnOk;
        private Button btnCancel;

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

        private TextBox AddFolder(string name, string label, int top)
        {
            Label lbl = new Label();
            lbl.Location = new Point(12, top + 3);
            lbl.Size = new Size(130, 20);
            lbl.Text = label;
            TextBox txt = new TextBox();
            txt.Location = new Point(150, top);
            txt.Name = name;
            txt.Size = new Size(296, 22);
            this.Controls.Add(lbl);
            this.Controls.Add(txt);
            return txt;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.txtPluto0001X = AddFolder("txtPluto0001X", XrayPluto.PLUTO0001X_DEFAULT_NAME + " folder", 12);
            this.txtPluto0002X = AddFolder("txtPluto0002X", XrayPluto.PLUTO0002X_DEFAULT_NAME + " folder", 40);
            this.chkSaveOrgImage = new CheckBox();
            this.chkSaveOrgImage.Location = new Point(12, 68);
            this.chkSaveOrgImage.Name = "chkSaveOrgImage";
            this.chkSaveOrgImage.Size = new Size(300, 22);
            this.chkSaveOrgImage.Text = "Save original image";
            this.btnOk = new Button();
            this.btnOk.Location = new Point(290, 100);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 26);
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel = new Button();
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(371, 100);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 26);
            this.btnCancel.Text = "Cancel";
            this.Controls.Add(this.chkSaveOrgImage);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(458, 138);
            this.Font = new Font("Tahoma", 9F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetupPluto";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Pluto Setup";
            this.ResumeLayout(false);
        }
    }
}
