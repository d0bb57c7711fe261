/*
 * Says whether tone or speech masking values are present or absent.
 */
namespace Privevex.Noah.CommonControls
{
    public enum TMaskingFunc
    {
        None,
        HasMaskingValues,
        HasNoMaskingValues,
        HasSpeechMaskingValues,
        HasNoSpeechMaskingValues
    }
}
