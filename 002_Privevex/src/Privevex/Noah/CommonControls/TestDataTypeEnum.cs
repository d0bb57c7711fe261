/*
 * Kinds of test data by ear; None sits mid-list at 5, and later members follow it from 6.
 */
namespace Privevex.Noah.CommonControls
{
    public enum TestDataTypeEnum
    {
        StimulusRight = 0,
        StimulusLeft,
        MaskingRight,
        MaskingLeft,
        Header,
        None,
        dBLevelRight,
        dBLevelLeft,
        ProcentageRight,
        ProcentageLeft,
        SpeechMaskingRight,
        SpeechMaskingLeft,
   }
}
