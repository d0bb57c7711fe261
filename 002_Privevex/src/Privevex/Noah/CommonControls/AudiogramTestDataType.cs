/*
 * Stimulus or masking data for each ear; the internal enum drops the ear and fixes StimuliData at
 * 0.
 */
namespace Privevex.Noah.CommonControls
{
    public enum AudiogramTestDataType 
    {
        StimuliDataRight,
        MaskingDataRight,
        StimuliDataLeft,
        MaskingDataLeft,
	    None,
    }
    public enum AudiogramTestDataTypeIntern 
    {
        StimuliData = 0,
        MaskingData,
    }
}
