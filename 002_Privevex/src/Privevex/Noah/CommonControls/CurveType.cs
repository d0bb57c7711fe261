/*
 * Line styles for a curve, with None as the zero default.
 */
namespace Privevex.Noah.CommonControls
{
    public enum CurveType
    {
        None,
        Line,
        Dash,
        ThickLine
    }
}
