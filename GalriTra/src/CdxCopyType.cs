/*
 * Nine copy operations numbered 1 to 9; no member is 0, so default values match none.
 */
namespace GalriTra
{
    public enum CdxCopyType
    {
        Add = 6,
        And = 5,
        Copy = 1,
        Exchange = 2,
        Multiply = 8,
        MultiplyScale = 9,
        Or = 3,
        Subtract = 7,
        Xor = 4
    }
}
