namespace talviTra
{
    /// <summary>
    /// SQL Server login as read from login.ixi [LoginInfo] and edited in FrmSqlLogin; Authentication
    /// 1 is Windows authentication (Trusted_Connection), 0 is SQL Server authentication.
    /// </summary>
    public struct LoginInfo
    {
        public string ServerName;
        public string DBName;
        public int Authentication;
        public bool AutoLogin;
        public bool SaveUserID;
        public bool SavePassword;
        public string UserID;
        public string Password;
    }
}
