/*
 * Speech underlay template choice; None is 0 and thus the default.
 */
namespace Privevex.Noah.CommonControls
{
    public enum SpeechUnderlayTemplateType
    {
        None,
        TemplateA,
        TemplateB,
        TemplateC,
        TemplateD
    }
}
