/*
 * Test kinds without ear, masking or outcome; None is zero.
 */
namespace Privevex.Noah.CommonControls
{
    public enum SimpleTestType
    {
        None,
        AC,
        BC,
        MCL,
        UCL,
        IP,
        SD,
        SRT,
    }
}
