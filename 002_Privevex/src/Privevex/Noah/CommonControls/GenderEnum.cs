/*
 * Gender codes with explicit values, so numeric casts stay fixed.
 */
namespace Privevex.Noah.CommonControls
{
    public enum GenderEnum
    {
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
