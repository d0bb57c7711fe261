/*
 * Holds one test's settings as public arrays, an ear and a test type, and can make a
 * field-by-field copy of itself.
 */
namespace Privevex.Noah.CommonControls
{
	/// <summary>
	/// Summary description for AudTestsXml.
	/// </summary>
	public class AudTestsXml
	{
		public TMaskingFunc maskingtest;
		public int[] tpointstatus;
		public int[] tStimulusSignalType;
		public int[] tStimulusSignalOutput;
		public int[] tpresenttype;
		public int[] tauxparam1;
		public int[] tspeechthresholdtype;
		public int[] tMaskingSignalType;
		public int[] tMaskingSignalOutput;
		public int[] thiconditions1;
		public Ear ear;
		public ComplexTestType tt;

		public AudTestsXml ShallowCopy()
		{
			// MemberwiseClone copies each field reference as is, so the copy shares the same int
			// arrays, and changing an element in one shows in the other.
			return (AudTestsXml) this.MemberwiseClone();
		}
	}
}
