/*
 * Enumerations shared by the data managers and their callers. Aliases such as OLEDB,
 * CDX_CHART_NAME and Dubunae take the value of another member, so they compare equal to it and a
 * switch cannot list both as cases.
 */
namespace GalriTra.Data
{
    public enum CdxDatabaseType
    {
        ACCESS,
        MSSQL,
        OLEDB = ACCESS, // Access reached through OleDb
    }

    public enum CdxImageCategory : int
    {
        XRAY = 0,
        ORAL = 1,
        PANO = 2,
        CEPH = 3,
        DCAM = 4,
        DSC = 5,
        TITLE = 6,
        BOTH = 7,
        FACE = 8,
        CT = 9,
        CT_PROJECT = 10,
        CT_CAPTURE = 11,
    };

    public enum CdxSaveType
    {
        CDX_ROOT = 0,   // original image + view data + original annotation
        CDX_IMAGEDATA = 1,   // backgourd image data
        CDX_CTDATA = 2, // ct image data
        CDX_CHART_NAME = CDX_ROOT, // "patientName + chartNo" folder right under the root
    };

    public enum DubunaeDatabaseType
    {
        Dubunae5,
        Hanaro,
        Dubunae = Dubunae5,
    }

    public enum SQLAuthentication
    {
        SQL = 0,
        WIN = 1
    }

}
