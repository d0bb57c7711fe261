/*
 * Two states; Masked is 0, so default(Masking) is Masked.
 */
namespace Privevex.Noah.CommonControls
{
    public enum Masking
    {
        Masked,
        Unmasked
    }
}
