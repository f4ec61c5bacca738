using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanveZa
{
    /// <summary>
    /// Asks for the setup password before the device setup opens. The password is not part of
    /// this build, so every entry is refused and only Cancel closes the dialog.
    /// </summary>
    public partial class FormPassword : Form
    {
        public FormPassword()
        {
            InitializeComponent();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Program.logging.WriteLog("[WRN] Password - Wrong password.");
            MessageBox.Show(Program.GetLanguageText("ERROR", "IDS_ERROR_PASSWORD", "Wrong password.", true), "Password", MessageBoxButtons.OK, MessageBoxIcon.Error);
            txtPassword.Text = "";
            txtPassword.Focus();
        }
    }
}
