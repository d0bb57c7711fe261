/*
 * Both (3) equals Phone (1) plus InsertPhone (2), though the enum has no Flags attribute.
 */
namespace Privevex.Noah.CommonControls
{
    public enum InsertPhoneCurveState
    {
        None = 0,
        Phone = 1,
        InsertPhone = 2,
        Both = 3
    }
}
