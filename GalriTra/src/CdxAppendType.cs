/*
 * Four append sides use the single-bit values 1, 2, 4 and 8, without a Flags attribute.
 */
namespace GalriTra
{
    public enum CdxAppendType
    {
        AppendToBottom = 8,
        AppendToLeft = 1,
        AppendToRight = 4,
        AppendToTop = 2
    }
}
