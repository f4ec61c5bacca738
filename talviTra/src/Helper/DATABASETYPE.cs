namespace Helper
{
    /// <summary>
    /// The database behind the statistics, read from cdx.ini [MODE] Database: 0 is an Access file
    /// (ImageInfo.mdb), 1 is SQL Server.
    /// </summary>
    public enum DATABASETYPE
    {
        MDB = 0,
        MSSQL = 1
    }
}
