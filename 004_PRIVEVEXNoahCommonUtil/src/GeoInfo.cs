/*
 * Carries an IP address and its country, region and location as strings.
 */
namespace PRIVEVEX.Noah.CommonUtil
{
    public class GeoInfo
    {
        public string IP { get; set; }

        public string Country { get; set; }

        public string Region { get; set; }

        public string Loc { get; set; }
    }
}
