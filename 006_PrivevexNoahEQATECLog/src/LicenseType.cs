namespace Privevex.Noah.LicenseSettings
{
    /// <summary>
    /// The licence types EQATECLog.LegalToLog tells apart: nothing is reported for these two.
    /// Undefine is 0, the type EQATECLog holds until LicenseLog has stored one.
    /// </summary>
    public enum LicenseType : long
    {
        Undefine = 0,
        BasisMultiBE = 1,
    }
}
