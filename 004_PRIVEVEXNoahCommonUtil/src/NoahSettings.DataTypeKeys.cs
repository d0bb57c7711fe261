namespace PRIVEVEX.Noah.CommonUtil
{
    /// <summary>
    /// The keys of the data-type settings, named like the other NoahSettings keys.
    /// </summary>
    public partial class NoahSettings
    {
        private static string keyLegacyValidationUncheckedDT = "NoahSettings.LegacyValidationUncheckedDT";
        private static string keyNotValidatedDataTypes = "NoahSettings.NotValidatedDataTypes";
    }
}
