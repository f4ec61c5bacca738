using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanveZa
{
    /// <summary>
    /// Asks for the setup password before the device setup opens. The password is not part of
    /// this build, so every entry is refused and only Cancel closes the dialog.
    /// </summary>
    public class FormPassword : Form
    {
        private TextBox txtPassword;
        private Button btnOk;
        private Button btnCancel;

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

        private void InitializeComponent()
        {
            this.txtPassword = new TextBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.txtPassword.Location = new Point(12, 12);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(216, 22);
            this.btnOk.Location = new Point(72, 44);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 26);
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(153, 44);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 26);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(240, 82);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Font = new Font("Tahoma", 9F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPassword";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Password";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
