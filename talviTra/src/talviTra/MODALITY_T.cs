namespace talviTra
{
    /// <summary>
    /// The scan types stored in ImageInfo.Modality_T; every other value is counted as "OTHER".
    /// </summary>
    public static class MODALITY_T
    {
        public const string CEPH = "CEPH";
        public const string PANO = "PANO";
        public const string XRAY = "XRAY";
        public const string CT = "CT";
    }
}
