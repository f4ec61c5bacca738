namespace talviTra
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Asks for the SQL Server login. It starts from the given LoginInfo; Connect puts the entries
    /// into _logininfo and closes with DialogResult.OK, Cancel closes with DialogResult.Cancel.
    /// </summary>
    public class FrmSqlLogin : Form
    {
        public LoginInfo _logininfo;

        private Label labelServer;
        private Label labelDatabase;
        private Label labelAuthentication;
        private Label labelUserID;
        private Label labelPassword;
        private TextBox textBoxServer;
        private TextBox textBoxDatabase;
        private ComboBox comboBoxAuthentication;
        private TextBox textBoxUserID;
        private TextBox textBoxPassword;
        private CheckBox checkBoxSaveUserID;
        private CheckBox checkBoxSavePassword;
        private CheckBox checkBoxAutoLogin;
        private Button buttonConnect;
        private Button buttonCancel;

        public FrmSqlLogin(LoginInfo logininfo)
        {
            this.InitializeComponent();
            this._logininfo = logininfo;
            this.textBoxServer.Text = logininfo.ServerName;
            this.textBoxDatabase.Text = logininfo.DBName;
            // Index 0 is SQL Server authentication and 1 Windows authentication, the values of
            // LoginInfo.Authentiacation.
            this.comboBoxAuthentication.SelectedIndex = (logininfo.Authentiacation == 1) ? 1 : 0;
            this.textBoxUserID.Text = logininfo.UserID;
            this.textBoxPassword.Text = logininfo.Password;
            this.checkBoxSaveUserID.Checked = logininfo.SaveUserID;
            this.checkBoxSavePassword.Checked = logininfo.SavePassword;
            this.checkBoxAutoLogin.Checked = logininfo.AutoLogin;
        }

        private void buttonConnect_Click(object sender, EventArgs e)
        {
            this._logininfo.ServerName = this.textBoxServer.Text;
            this._logininfo.DBName = this.textBoxDatabase.Text;
            this._logininfo.Authentiacation = this.comboBoxAuthentication.SelectedIndex;
            this._logininfo.UserID = this.textBoxUserID.Text;
            this._logininfo.Password = this.textBoxPassword.Text;
            this._logininfo.SaveUserID = this.checkBoxSaveUserID.Checked;
            this._logininfo.SavePassword = this.checkBoxSavePassword.Checked;
            this._logininfo.AutoLogin = this.checkBoxAutoLogin.Checked;
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.labelServer = new Label();
            this.labelDatabase = new Label();
            this.labelAuthentication = new Label();
            this.labelUserID = new Label();
            this.labelPassword = new Label();
            this.textBoxServer = new TextBox();
            this.textBoxDatabase = new TextBox();
            this.comboBoxAuthentication = new ComboBox();
            this.textBoxUserID = new TextBox();
            this.textBoxPassword = new TextBox();
            this.checkBoxSaveUserID = new CheckBox();
            this.checkBoxSavePassword = new CheckBox();
            this.checkBoxAutoLogin = new CheckBox();
            this.buttonConnect = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelServer.AutoSize = true;
            this.labelServer.Location = new Point(12, 15);
            this.labelServer.Name = "labelServer";
            this.labelServer.Text = "Server name:";
            this.textBoxServer.Location = new Point(130, 12);
            this.textBoxServer.Name = "textBoxServer";
            this.textBoxServer.Size = new Size(220, 21);
            this.labelDatabase.AutoSize = true;
            this.labelDatabase.Location = new Point(12, 42);
            this.labelDatabase.Name = "labelDatabase";
            this.labelDatabase.Text = "Database:";
            this.textBoxDatabase.Location = new Point(130, 39);
            this.textBoxDatabase.Name = "textBoxDatabase";
            this.textBoxDatabase.Size = new Size(220, 21);
            this.labelAuthentication.AutoSize = true;
            this.labelAuthentication.Location = new Point(12, 69);
            this.labelAuthentication.Name = "labelAuthentication";
            this.labelAuthentication.Text = "Authentication:";
            this.comboBoxAuthentication.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxAuthentication.Items.AddRange(new object[] { "SQL Server Authentication", "Windows Authentication" });
            this.comboBoxAuthentication.Location = new Point(130, 66);
            this.comboBoxAuthentication.Name = "comboBoxAuthentication";
            this.comboBoxAuthentication.Size = new Size(220, 21);
            this.labelUserID.AutoSize = true;
            this.labelUserID.Location = new Point(30, 96);
            this.labelUserID.Name = "labelUserID";
            this.labelUserID.Text = "User ID:";
            this.textBoxUserID.Location = new Point(130, 93);
            this.textBoxUserID.Name = "textBoxUserID";
            this.textBoxUserID.Size = new Size(220, 21);
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new Point(30, 123);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Text = "Password:";
            this.textBoxPassword.Location = new Point(130, 120);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new Size(220, 21);
            this.checkBoxSaveUserID.AutoSize = true;
            this.checkBoxSaveUserID.Location = new Point(130, 150);
            this.checkBoxSaveUserID.Name = "checkBoxSaveUserID";
            this.checkBoxSaveUserID.Text = "Save user ID";
            this.checkBoxSavePassword.AutoSize = true;
            this.checkBoxSavePassword.Location = new Point(130, 173);
            this.checkBoxSavePassword.Name = "checkBoxSavePassword";
            this.checkBoxSavePassword.Text = "Save password";
            this.checkBoxAutoLogin.AutoSize = true;
            this.checkBoxAutoLogin.Location = new Point(130, 196);
            this.checkBoxAutoLogin.Name = "checkBoxAutoLogin";
            this.checkBoxAutoLogin.Text = "Auto login";
            this.buttonConnect.Location = new Point(174, 226);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new Size(85, 25);
            this.buttonConnect.Text = "Connect";
            this.buttonConnect.Click += new EventHandler(this.buttonConnect_Click);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(265, 226);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(85, 25);
            this.buttonCancel.Text = "Cancel";
            this.AcceptButton = this.buttonConnect;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(364, 263);
            this.Controls.AddRange(new Control[] { this.labelServer, this.textBoxServer, this.labelDatabase, this.textBoxDatabase, this.labelAuthentication, this.comboBoxAuthentication, this.labelUserID, this.textBoxUserID, this.labelPassword, this.textBoxPassword, this.checkBoxSaveUserID, this.checkBoxSavePassword, this.checkBoxAutoLogin, this.buttonConnect, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSqlLogin";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "SQL Server Login";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
