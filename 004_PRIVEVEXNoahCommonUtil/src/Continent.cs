namespace PRIVEVEX.Noah.CommonUtil
{
    /// <summary>
    /// GeoLocation parses continent names into these members, so the names must stay spelled as
    /// its tables write them.
    /// </summary>
    public enum Continent
    {
        Americas,
        Antartica,
        Asia,
        Australia,
        Europe,
        Africa,
        NotApplicable
    }
}
