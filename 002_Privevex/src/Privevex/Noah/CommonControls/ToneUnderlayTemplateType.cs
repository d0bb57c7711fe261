/*
 * Tone underlay template choices, with None as the zero default.
 */
namespace Privevex.Noah.CommonControls
{
    public enum ToneUnderlayTemplateType
    {
        None,
        SeverityOfLoss,
        SpeechSpectrum,
        AudibilityIndex
    }
}
