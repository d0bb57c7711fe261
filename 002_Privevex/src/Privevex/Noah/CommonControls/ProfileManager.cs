/*
 * Builds a fixed, ordered list of seven profiles. Each profile pairs a display name looked up by
 * resource key with a number from 1 to 7. The names come from the resource set embedded in the
 * assembly that defines aBasicTestType.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Resources;
using Noah2000Objects;

namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// Responsible for generating a list of available Conditional Profiles
    /// </summary>
    public class ProfileManager
    {
        private readonly int _languageID;

        public ProfileManager(int languageID)
        {
            _languageID = languageID;
        }

        /// <summary>
        /// Returns a new list on each call, in order of their numbers, so a profile's list index
        /// plus one equals its CountryID.
        /// </summary>
        public List<ProfileModel> GetAllProfiles()
        {
            var profiles = new List<ProfileModel>();

            ProfileModel newProfile;

            newProfile = GetProfileModel("Ehnes.Name",            1);
            profiles.Add(newProfile);

            newProfile = GetProfileModel("ANSIS3Dot6.Name",       2);
            profiles.Add(newProfile);

            newProfile = GetProfileModel("StryckerEPBased.Name",  3);
            profiles.Add(newProfile);

            newProfile = GetProfileModel("ExpressNormalHL.Name",  4);
            profiles.Add(newProfile);

            newProfile = GetProfileModel("ExpressHighHL.Name",    5);
            profiles.Add(newProfile);

            newProfile = GetProfileModel("TrueFidelity.Name",     6);
            profiles.Add(newProfile);

            newProfile = GetProfileModel("FairitySmartMode.Name", 7);
            profiles.Add(newProfile);

            return profiles;
        }

        /// <summary>
        /// The countryID values passed here run 1 to 7, and none of them match any value in
        /// ConfigConstants.
        /// </summary>
        private ProfileModel GetProfileModel(string resourceID, int countryID)
        {
           ProfileModel newProfile = new ProfileModel();

            // this is how we get sys strings at the module level!
           var resourceManager = new ResourceManager("Noah2000.Strings", typeof (aBasicTestType).Assembly);
           newProfile.Name = resourceManager.GetString(resourceID);

           newProfile.CountryID = countryID;

            return newProfile;
        }
    }
}
