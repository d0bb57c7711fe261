namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// A conditional profile as ProfileManager lists it: its display name and its number.
    /// </summary>
    public class ProfileModel
    {
        public string Name { get; set; }

        public int CountryID { get; set; }
    }
}
