// Stands in for MyCryptoApiDll, which decrypts talviTra's saved SQL Server login (login.ixi).
// Its key and cipher are not here: it decodes nothing, leaves the output untouched and reports
// failure, so talviTra reads no stored login and its login dialog asks for one.

/// <summary>
/// Login file decryptor: always fails.
/// </summary>
public static class MyCryptoApiDll
{
    /// <summary>
    /// Returns false without writing to dst.
    /// </summary>
    public static bool DecryptData(byte[] src, byte[] dst, string key, uint len)
    {
        return false;
    }
}
