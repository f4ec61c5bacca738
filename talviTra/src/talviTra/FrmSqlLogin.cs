namespace talviTra
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Asks for the SQL Server login. It starts from the given LoginInfo; Connect puts the entries
    /// into _logininfo and closes with DialogResult.OK, Cancel closes with DialogResult.Cancel.
    /// </summary>
    public partial class FrmSqlLogin : Form
    {
        public LoginInfo _logininfo;

        public FrmSqlLogin(LoginInfo logininfo)
        {
            this.InitializeComponent();
            this._logininfo = logininfo;
            this.textBoxServer.Text = logininfo.ServerName;
            this.textBoxDatabase.Text = logininfo.DBName;
            // Index 0 is SQL Server authentication and 1 Windows authentication, the values of
            // LoginInfo.Authentication.
            this.comboBoxAuthentication.SelectedIndex = (logininfo.Authentication == 1) ? 1 : 0;
            this.textBoxUserID.Text = logininfo.UserID;
            this.textBoxPassword.Text = logininfo.Password;
        }

        private void buttonConnect_Click(object sender, EventArgs e)
        {
            this._logininfo.ServerName = this.textBoxServer.Text;
            this._logininfo.DBName = this.textBoxDatabase.Text;
            this._logininfo.Authentication = this.comboBoxAuthentication.SelectedIndex;
            this._logininfo.UserID = this.textBoxUserID.Text;
            this._logininfo.Password = this.textBoxPassword.Text;
            this.DialogResult = DialogResult.OK;
        }
    }
}
