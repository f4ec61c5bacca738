/*
 * Three mirror modes; Vertical is 0 and so the default, while HorzVert is negative.
 */
namespace GalriTra
{
    public enum CdxMirrorType
    {
        Horizontal = 1,
        HorzVert = -1,
        Vertical = 0
    }
}
