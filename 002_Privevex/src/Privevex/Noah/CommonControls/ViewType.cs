/*
 * Two view layouts; Detail is zero and so the default.
 */
namespace Privevex.Noah.CommonControls
{
    public enum ViewType
    {
        Detail,
        Mixed,
    }
}
