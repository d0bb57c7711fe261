/*
 * Two measurement kinds; PureTone is 0 and therefore the default value.
 */
namespace Privevex.Noah.CommonControls
{
    public enum MeasurementType
    {
        PureTone,
        Speech
    }
}
