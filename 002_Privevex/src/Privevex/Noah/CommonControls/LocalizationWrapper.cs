/*
 * Maps a basic test type to a resource key, then returns that key's translation for the given
 * language.
 */
using System;
using Noah2000Objects;
using Noah2000.CawScripting;

namespace Privevex.Noah.CommonControls
{
	/// <summary>
	/// Responsible for managing any localization duties required by the audiogram controls
	/// </summary>
	public class LocalizationWrapper
	{

		public static string GetLocalizedDescription(aBasicTestType activeBasicTestType, int languageID)
		{
			// Test types without a case below leave the key empty, and that empty key is still
			// passed to Translate.
			string resourceID = String.Empty;

			switch (activeBasicTestType)
			{
				case aBasicTestType.tm_PatientControlled:
					resourceID = "TestManager.BasicTestType.Automatic";
					break;
				case aBasicTestType.tm_ClinicControlled:
					resourceID = "TestManager.BasicTestType.Manual";
					break;
				case aBasicTestType.tm_SiSi:
					resourceID = "TestManager.BasicTestType.SISI";
					break;
				case aBasicTestType.tm_MCL:
					resourceID = "TestManager.BasicTestType.MCL";
					break;
				case aBasicTestType.tm_SmartMode:
					resourceID = "TestManager.BasicTestType.SmartMode";
					break;
			}

            // The variable is reused to hold the translated text, so the caller gets Translate's
            // result, not the resource key.
            resourceID = ScriptTranslate.Translate(resourceID, languageID);

			return resourceID;
		}
	}
}
