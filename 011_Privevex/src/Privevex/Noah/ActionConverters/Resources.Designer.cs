// Strongly typed access to Resources.resx: names and values of the audiogram XML of formats 500 and 502.
namespace Privevex.Noah.ActionConverters
{
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("Privevex.Noah.ActionConverters.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static System.Globalization.CultureInfo Culture { get; set; }

        internal static string NameSpace500 => ResourceManager.GetString("NameSpace500", Culture);
        internal static string NameSpace502 => ResourceManager.GetString("NameSpace502", Culture);
        internal static string StandardVersion => ResourceManager.GetString("StandardVersion", Culture);
        internal static string Standard500Version => ResourceManager.GetString("Standard500Version", Culture);
        internal static string Standard502Version => ResourceManager.GetString("Standard502Version", Culture);
        internal static string SchemaLocation => ResourceManager.GetString("SchemaLocation", Culture);
        internal static string SchemaLocation500 => ResourceManager.GetString("SchemaLocation500", Culture);
        internal static string SchemaLocation502 => ResourceManager.GetString("SchemaLocation502", Culture);
        internal static string vendorExtension => ResourceManager.GetString("vendorExtension", Culture);
        internal static string vendorExtension500 => ResourceManager.GetString("vendorExtension500", Culture);
        internal static string vendorExtension502 => ResourceManager.GetString("vendorExtension502", Culture);
        internal static string TonePoints => ResourceManager.GetString("TonePoints", Culture);
        internal static string UCLPoints => ResourceManager.GetString("UCLPoints", Culture);
        internal static string MCLPoints => ResourceManager.GetString("MCLPoints", Culture);
        internal static string SpeechDiscriminationPoints => ResourceManager.GetString("SpeechDiscriminationPoints", Culture);
        internal static string SpeechReceptionPoints => ResourceManager.GetString("SpeechReceptionPoints", Culture);
        internal static string TonePointStatus => ResourceManager.GetString("TonePointStatus", Culture);
        internal static string SpeechDiscriminationPointStatus => ResourceManager.GetString("SpeechDiscriminationPointStatus", Culture);
        internal static string SpeechReceptionPointStatus => ResourceManager.GetString("SpeechReceptionPointStatus", Culture);
        internal static string StimulusLevel => ResourceManager.GetString("StimulusLevel", Culture);
        internal static string MaskingLevel => ResourceManager.GetString("MaskingLevel", Culture);
        internal static string SNR => ResourceManager.GetString("SNR", Culture);
        internal static string Stimulus => ResourceManager.GetString("Stimulus", Culture);
        internal static string AdditionalStimulusLevel => ResourceManager.GetString("AdditionalStimulusLevel", Culture);
        internal static string AdditionalMaskingLevel => ResourceManager.GetString("AdditionalMaskingLevel", Culture);
        internal static string AdditionalMaskingPointStatus => ResourceManager.GetString("AdditionalMaskingPointStatus", Culture);
        internal static string MCLSPLElement => ResourceManager.GetString("MCLSPLElement", Culture);
        internal static string UCLSPLElement => ResourceManager.GetString("UCLSPLElement", Culture);
        internal static string WUELSPLElement => ResourceManager.GetString("WUELSPLElement", Culture);
        internal static string InformationCovering => ResourceManager.GetString("InformationCovering", Culture);
        internal static string DistortionToleranceThreshold => ResourceManager.GetString("DistortionToleranceThreshold", Culture);
        internal static string SRTwithCompetingSpeechTop => ResourceManager.GetString("SRTwithCompetingSpeechTop", Culture);
        internal static string SRTwithCompetingSpeechBottom => ResourceManager.GetString("SRTwithCompetingSpeechBottom", Culture);
        internal static string SpectralDegreeOfFreedom => ResourceManager.GetString("SpectralDegreeOfFreedom", Culture);
        internal static string MCL => ResourceManager.GetString("MCL", Culture);
        internal static string UCL => ResourceManager.GetString("UCL", Culture);
        internal static string Transducer => ResourceManager.GetString("Transducer", Culture);
        internal static string MeasurementPosition => ResourceManager.GetString("MeasurementPosition", Culture);
        internal static string HATSElement => ResourceManager.GetString("HATSElement", Culture);
        internal static string Tuk1Speaker => ResourceManager.GetString("Tuk1Speaker", Culture);
        internal static string Tuk2Speaker => ResourceManager.GetString("Tuk2Speaker", Culture);
        internal static string CcSource => ResourceManager.GetString("CcSource", Culture);
        internal static string WinEarPhone => ResourceManager.GetString("WinEarPhone", Culture);
        internal static string DinEarPhone => ResourceManager.GetString("DinEarPhone", Culture);
        internal static string WinInsert => ResourceManager.GetString("WinInsert", Culture);
        internal static string DinInsert => ResourceManager.GetString("DinInsert", Culture);
        internal static string Sail56a => ResourceManager.GetString("Sail56a", Culture);
        internal static string BoneVibrator => ResourceManager.GetString("BoneVibrator", Culture);
        internal static string TuCanalMic => ResourceManager.GetString("TuCanalMic", Culture);
    }
}
