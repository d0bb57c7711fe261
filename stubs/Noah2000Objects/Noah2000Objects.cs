// Stand-in for the old Noah 2000 COM objects (outside code): the basic test types of the test manager and the
// system string table ("Noah2000.Strings") that script translation reads. Only what 002 calls.
using System.Resources;

namespace Noah2000Objects
{
    public enum aBasicTestType
    {
        tm_PatientControlled,
        tm_ClinicControlled,
        tm_SiSi,
        tm_MCL,
        tm_SmartMode
    }
}

namespace Noah2000.CawScripting
{
    public static class ScriptTranslate
    {
        private static readonly ResourceManager Strings = new ResourceManager("Noah2000.Strings", typeof(ScriptTranslate).Assembly);

        /// <summary>Text of a system string id; an id the table lacks comes back as it is.</summary>
        public static string Translate(string resourceID, int languageID)
        {
            return Strings.GetString(resourceID) ?? resourceID;
        }
    }
}
