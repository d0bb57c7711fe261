/*
 * Holds one location record as strings, fills it from a local XML settings file, and maps its
 * country code to a Continent value. GetGeoLocationFreegeoip is the public load path: it calls
 * GetGeoLocation, which reads appSettings entries of Data/GeoLocation.exe.config through
 * GetXMLValue and then assigns the properties. Two private helpers can also parse a flat JSON
 * string into the properties or clear them all. The continent methods chain two static tables:
 * ContryContinent turns a two-letter code into a region label, and ContinentToFullName turns that
 * label, upper-cased and stripped of spaces, into a name that Enum.Parse converts to Continent.
 * GetContinent reads CountryCode, so it gives a specific continent only after a successful load,
 * while GetContinentFromCurrentCulture uses the current culture's region and needs no load.
 */
using System;

namespace PRIVEVEX.Noah.CommonUtil
{
    public class GeoLocation
    {
        /// <summary>
        /// Every property is a raw string with a private setter, so only the methods of this class
        /// change it; Latitude and Longitude stay text and are never parsed as numbers here.
        /// </summary>
        public string IP { get; private set; }
        public string CountryCode { get; private set; }
        public string CountryName { get; private set; }
        public string RegionCode { get; private set; }
        public string RegionName { get; private set; }
        public string City { get; private set; }
        public string ZipCode { get; private set; }
        public string TimeZone { get; private set; }
        public string Latitude { get; private set; }
        public string Longitude { get; private set; }
        public string MetroCode { get; private set; }

        /// <summary>
        /// Leaves every property null; until a load succeeds, CountryCode stays null and
        /// GetContinent returns NotApplicable.
        /// </summary>
        public GeoLocation()
        {
        }

        /// <summary>
        /// Parses a flat JSON object by splitting strings instead of using a JSON parser. Each
        /// comma-separated section sets at most one property, chosen by the first key name it
        /// contains in the order checked below, and a key absent from the text leaves its property
        /// as it was.
        /// </summary>
        private void SetValues(string json)
        {
            // Trimming first lets the brace checks work even when whitespace surrounds the object;
            // only one leading and one trailing brace are removed.
            string JsonSubString = json.Trim();
            if (JsonSubString.StartsWith("{"))
            {
                JsonSubString= JsonSubString.Substring(1);
            }

            if (JsonSubString.EndsWith("}"))
            {
                JsonSubString= JsonSubString.Substring(0, JsonSubString.Length-1);
            }
            // Sections are cut at every comma, including one that sits inside a quoted value.
            string[] Sections = JsonSubString.Split(',');
            foreach (string Section in Sections)
            {
                // The ip key is matched with its quotes, so sections such as "zip_code" that
                // merely contain the letters ip are not taken as the IP. Because region_name is
                // tested before city, a region value containing the word city still sets
                // RegionName.
                if (Section.Contains("\"ip\""))
                {
                    // Takes the text after the first colon and before any second colon, so a
                    // section with no colon throws IndexOutOfRangeException.
                    this.IP = Section.Split(':')[1];
                    // Quotes become spaces so that the Trim on the next line strips them from both
                    // ends; a quote inside the value becomes a space that stays.
                    this.IP = this.IP.Replace('"', ' ');
                    this.IP = this.IP.Trim();
                }
                else if (Section.Contains("country_code"))
                {
                    this.CountryCode = Section.Split(':')[1];
                    this.CountryCode = this.CountryCode.Replace('"', ' ');
                    this.CountryCode = this.CountryCode.Trim();
                }
                else if (Section.Contains("country_name"))
                {
                    this.CountryName = Section.Split(':')[1];
                    this.CountryName = this.CountryName.Replace('"', ' ');
                    this.CountryName = this.CountryName.Trim();
                }
                else if (Section.Contains("region_code"))
                {
                    this.RegionCode= Section.Split(':')[1];
                    this.RegionCode = this.RegionCode.Replace('"', ' ');
                    this.RegionCode = this.RegionCode.Trim();
                }
                else if (Section.Contains("region_name"))
                {
                    this.RegionName = Section.Split(':')[1];
                    this.RegionName = this.RegionName.Replace('"', ' ');
                    this.RegionName = this.RegionName.Trim();
                }
                else if (Section.Contains("city"))
                {
                    // For example, "city":"Paris" yields "Paris" with its quotes, then the string
                    // Paris padded by spaces, then Paris after trimming.
                    this.City = Section.Split(':')[1];
                    this.City = this.City.Replace('"', ' ');
                    this.City = this.City.Trim();
                }
                else if (Section.Contains("zip_code"))
                {
                    this.ZipCode = Section.Split(':')[1];
                    this.ZipCode = this.ZipCode.Replace('"', ' ');
                    this.ZipCode = this.ZipCode.Trim();
                }
                else if (Section.Contains("time_zone"))
                {
                    this.TimeZone = Section.Split(':')[1];
                    this.TimeZone = this.TimeZone.Replace('"', ' ');
                    this.TimeZone = this.TimeZone.Trim();
                }
                else if (Section.Contains("latitude"))
                {
                    // An unquoted number passes through these steps unchanged apart from trimming.
                    this.Latitude = Section.Split(':')[1];
                    this.Latitude = this.Latitude.Replace('"', ' ');
                    this.Latitude = this.Latitude.Trim();
                }
                else if (Section.Contains("longitude"))
                {
                    this.Longitude = Section.Split(':')[1];
                    this.Longitude = this.Longitude.Replace('"', ' ');
                    this.Longitude = this.Longitude.Trim();
                }
                else if (Section.Contains("metro_code"))
                {
                    this.MetroCode = Section.Split(':')[1];
                    this.MetroCode = this.MetroCode.Replace('"', ' ');
                    this.MetroCode = this.MetroCode.Trim();
                }
            }

        }
        /// <summary>
        /// Loads the record from the settings file and returns an empty string after assigning the
        /// properties. When the file is absent it returns "No IP" and every property keeps its
        /// previous value.
        /// </summary>
        private string GetGeoLocation()
        {
            // BaseDirectory is the application's base directory rather than the working directory,
            // so the lookup does not depend on where the process was started.
            var DLL_DB_PATH = System.AppDomain.CurrentDomain.BaseDirectory;
            string fullpath = System.IO.Path.Combine(DLL_DB_PATH,"Data", "GeoLocation.exe.config");

            if (System.IO.File.Exists(fullpath))
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // With no resolver, external resources such as a referenced DTD are not fetched
                // while the document loads.
                doc.XmlResolver = null;
                doc.Load(fullpath);
                // All nine lookups finish before any property is assigned, so if one key is
                // missing and GetXMLValue throws, the record stays entirely unchanged and is never
                // left half updated.
                string city = GetXMLValue(doc, "city");
                string regionName = GetXMLValue(doc, "regionName");
                string countryCode = GetXMLValue(doc, "countryCode");
                string countryName = GetXMLValue(doc, "countryName");
                string zipCode = GetXMLValue(doc, "zipCode");
                string timeZone = GetXMLValue(doc, "timeZone");
                string latitude = GetXMLValue(doc, "latitude");
                string longitude = GetXMLValue(doc, "longitude");
                string metroCode = GetXMLValue(doc, "metroCode");

                this.City = city;
                this.RegionName = regionName;
                this.CountryCode = countryCode;
                this.CountryName = countryName;
                this.ZipCode = zipCode;
                this.TimeZone = timeZone;
                this.Latitude = latitude;
                this.Longitude = longitude;
                this.MetroCode = metroCode;
                // The settings file supplies no region code or IP, so both are cleared here
                // instead of keeping values from an earlier load.
                this.RegionCode = null;
                this.IP = null;
                return "";
            }
            return "No IP";

        }

        /// <summary>
        /// Returns the second attribute of the add element whose key equals Tag. For an element
        /// written as add key="city" value="Paris", Attributes[0] is key and Attributes[1] is
        /// value, so the result is Paris; this depends on key being written before value.
        /// </summary>
        private static string GetXMLValue(System.Xml.XmlDocument doc, string Tag)
        {
            // Tag is inserted as given between single quotes, and XPath compares it exactly and
            // case-sensitively, so regionName does not match a key written as RegionName.
            string XPathValue = @"configuration/appSettings/add[@key='" + Tag + @"']";

            System.Xml.XmlNode xn1 = doc.SelectSingleNode(XPathValue);

            // SelectSingleNode returns null when no element matches, so a missing key ends in a
            // NullReferenceException, which GetGeoLocationFreegeoip catches.
            return xn1.Attributes[1].Value;
        }

        /// <summary>
        /// Clears every property, IP and RegionCode included, when ip is null; any non-null ip
        /// leaves the record untouched.
        /// </summary>
        private void GetGeoLocationFreegeoip1(string ip)
        {
            if (ip == null)
            {
                this.City = null;
                this.RegionName = null;
                this.CountryCode = null;
                this.CountryName = null;
                this.ZipCode = null;
                this.TimeZone = null;
                this.Latitude = null;
                this.Longitude = null;
                this.MetroCode = null;
                this.RegionCode = null;
                this.IP = null;
            }
        }

        /// <summary>
        /// Any exception from reading the file, parsing the XML or looking up a key is written to
        /// the console and swallowed. The method returns true in every case, including when the
        /// file was not found, so a caller must inspect a property such as CountryCode to learn
        /// whether data arrived.
        /// </summary>
        public bool GetGeoLocationFreegeoip(string IP)
        {
            try
            {
                GetGeoLocation();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return true;
        }
        /// <summary>
        /// Scans ContryContinent row by row and returns the label in column 1; for example "DE"
        /// gives "Europe" and "HK" gives "China". A code not in the table returns "NotApplicable",
        /// the same text that the A1 and A2 rows hold.
        /// </summary>
        private string GetContinentFromCountry(string CountryCode)
        {
            for (int i = 0; i < GeoLocation.ContryContinent.GetLength(0); i++)
            {
                // Matches the trimmed code exactly and case-sensitively, so a code stored in
                // lowercase finds no row. A null CountryCode, left when the settings file was never
                // loaded, matches no row.
                if (GeoLocation.ContryContinent[i, 0] == CountryCode?.Trim())
                {
                    return GeoLocation.ContryContinent[i, 1];
                }
            }
            return "NotApplicable";
        }
        /// <summary>
        /// Normalizes a region label and looks up its full name in ContinentToFullName. A null abb
        /// would throw, but the labels that GetContinentFromCountry returns are never null.
        /// </summary>
        private string ContinentFullNameFromAbb(string abb)
        {
            for (int i = 0; i < GeoLocation.ContinentToFullName.GetLength(0); i++)
            {
                // Input has its spaces removed and is upper-cased before comparison, so the keys in
                // column 0 are all upper-case with no spaces. For example, "North America" from
                // ContryContinent becomes "NORTHAMERICA" and resolves to Americas.
                if (GeoLocation.ContinentToFullName[i, 0] == abb.Trim().Replace(" ", "").ToUpper())
                {
                    return GeoLocation.ContinentToFullName[i, 1];
                }
            }
            // Returns the text NotApplicable so that ContinentFromAbb can parse it back into the
            // enum member.
            return Continent.NotApplicable.ToString();
        }
        /// <summary>
        /// Enum.Parse converts the full name into the Continent member of that name and throws
        /// ArgumentException if no such member exists, so each column-1 name in ContinentToFullName
        /// must be a member of Continent.
        /// </summary>
        public Continent ContinentFromAbb(string abb)
        {
            return (Continent)Enum.Parse(typeof(Continent), ContinentFullNameFromAbb(abb));
        }
        /// <summary>
        /// Returns the enum member's name, for example "Americas" for CountryCode "US", rather than
        /// the region label from the country table.
        /// </summary>
        public string GetContinentAsString()
        {
            return this.GetContinent().ToString();
        }
        /// <summary>
        /// Chains the three steps on CountryCode: "US" becomes "North America", then
        /// "NORTHAMERICA", then "Americas", then Continent.Americas. "JP" becomes "Japan", which
        /// has no key, so the result is NotApplicable.
        /// </summary>
        public Continent GetContinent()
        {
            return ContinentFromAbb(GetContinentFromCountry(this.CountryCode));
        }
        public Continent GetContinentFromCurrentCulture()
        {
            // Takes the continent of the current culture's region code from the country table.
            // For example, sv-SE gives "SE", then "Europe".
            string continent = GetContinentFromCountry(new System.Globalization.RegionInfo(System.Globalization.CultureInfo.CurrentCulture.TextInfo.CultureName).TwoLetterISORegionName);
            // The region labels contain no hyphen, so the split keeps the whole label, and the
            // upper-casing repeats what ContinentFullNameFromAbb does anyway. A current culture
            // that names no region makes the RegionInfo constructor throw before this line, and
            // nothing in this method catches it.
            return this.ContinentFromAbb(continent.Split('-')[0].Trim().ToUpper());
        }
        /// <summary>
        /// Keys are the upper-cased, space-free forms of labels. UNITEDSTATES is reached only
        /// through a direct ContinentFromAbb call, because no country row carries that label.
        /// Labels such as Baltic, China, Japan, Commonwealth of Independent States and both
        /// Caribbean groupings have no key, so "LT", "HK", "JP", "RU" and "BR" all end as
        /// NotApplicable.
        /// </summary>
        private static string[,] ContinentToFullName =
        {
        {"AMERICAS","Americas"},
        {"ANTARTICA","Antartica"},
        {"ASIA","Asia"},
        {"AUSTRALIA","Australia"},
        {"EUROPE","Europe"},
        {"AFRICA","Africa"},
        {"UNITEDSTATES","Americas"},
        {"NORTHAMERICA","Americas"}
        };
        /// <summary>
        /// Maps a two-letter country code to a region label in column 1. Only labels that reach a
        /// ContinentToFullName key once spaces are removed and it is upper-cased, such as "Europe",
        /// "Asia", "Africa", "Australia", "Antartica" and "North America", yield a specific
        /// Continent. Other labels like "Middle East" end as NotApplicable.
        /// </summary>
        private static string[,] ContryContinent =
        {
        {"A1","NotApplicable"}, 
        {"A2","NotApplicable"}, 
        {"AD","Europe"}, 
        {"AE","Middle East"}, 
        {"AF","Asia"}, 
        {"AG","Central America and Caribbean"}, 
        {"AL","Europe"}, 
        {"AM","Commonwealth of Independent States"}, 
        {"AN","Central America and Caribbean"}, 
        {"AO","Africa"}, 
        {"AP","Asia"}, 
        {"AQ","Antartica"}, 
        {"AR","Latin America and the Caribbean"}, 
        {"AS","Australia"}, 
        {"AT","Europe"}, 
        {"AU","Australia"}, 
        {"AW","Central America and Caribbean"}, 
        {"AX","Baltic"}, 
        {"AZ","Commonwealth of Independent States"}, 
        {"BA","Europe"}, 
        {"BB","Central America and Caribbean"}, 
        {"BD","Asia"}, 
        {"BE","Europe"}, 
        {"BF","Africa"}, 
        {"BG","Europe"}, 
        {"BH","Middle East"}, 
        {"BI","Africa"}, 
        {"BJ","Africa"}, 
        {"BL","Central America and Caribbean"}, 
        {"BM","Central America and Caribbean"}, 
        {"BN","Asia"}, 
        {"BO","Latin America and the Caribbean"}, 
        {"BQ","Central America and Caribbean"}, 
        {"BR","Latin America and the Caribbean"}, 
        {"BS","Central America and Caribbean"}, 
        {"BT","Asia"}, 
        {"BW","Africa"}, 
        {"BY","Europe"}, 
        {"BZ","Central America and Caribbean"}, 
        {"CA","North America"}, 
        {"CC","Asia"}, 
        {"CD","Africa"}, 
        {"CF","Africa"}, 
        {"CG","Africa"}, 
        {"CH","Europe"}, 
        {"CI","Africa"}, 
        {"CK","Australia"}, 
        {"CL","Latin America and the Caribbean"}, 
        {"CM","Africa"}, 
        {"CN","Asia"}, 
        {"CO","Latin America and the Caribbean"}, 
        {"CR","Central America and Caribbean"}, 
        {"CU","Central America and Caribbean"}, 
        {"CV","Africa"}, 
        {"CW","Central America and Caribbean"}, 
        {"CX","Australia"}, 
        {"CY","Europe"}, 
        {"CZ","Europe"}, 
        {"DE","Europe"}, 
        {"DJ","Africa"}, 
        {"DK","Europe"}, 
        {"DM","Central America and Caribbean"}, 
        {"DO","Central America and Caribbean"}, 
        {"DZ","Africa"}, 
        {"EC","Latin America and the Caribbean"}, 
        {"EE","Europe"}, 
        {"EG","Middle East"}, 
        {"EH","Africa"}, 
        {"ER","Africa"}, 
        {"ES","Europe"}, 
        {"ET","Africa"}, 
        {"EU","Europe"}, 
        {"FI","Europe"}, 
        {"FJ","Latin America and the Caribbean"}, 
        {"FK","Latin America and the Caribbean"}, 
        {"FM","Australia"}, 
        {"FO","Europe"}, 
        {"FR","Europe"}, 
        {"GA","Africa"}, 
        {"GB","Europe"}, 
        {"GD","Central America and Caribbean"}, 
        {"GE","Commonwealth of Independent States"}, 
        {"GF","Latin America and the Caribbean"}, 
        {"GG","Baltic"}, 
        {"GH","Africa"}, 
        {"GI","Europe"}, 
        {"GL","North America"}, 
        {"GM","Africa"}, 
        {"GN","Africa"}, 
        {"GP","Central America and Caribbean"}, 
        {"GQ","Africa"}, 
        {"GR","Europe"}, 
        {"GS","Latin America and the Caribbean"}, 
        {"GT","Central America and Caribbean"}, 
        {"GU","Australia"}, 
        {"GW","Africa"}, 
        {"GY","Latin America and the Caribbean"}, 
        {"HK","China"}, 
        {"HN","Latin America and the Caribbean"}, 
        {"HR","Europe"}, 
        {"HT","Central America and Caribbean"}, 
        {"HU","Europe"}, 
        {"ID","Asia"}, 
        {"IE","Europe"}, 
        {"IL","Middle East"}, 
        {"IM","Baltic"}, 
        {"IN","Asia"}, 
        {"IO","NotApplicable"}, 
        {"IQ","Middle East"}, 
        {"IR","Middle East"}, 
        {"IS","Europe"}, 
        {"IT","Europe"}, 
        {"JE","Baltic"}, 
        {"JM","Central America and Caribbean"}, 
        {"JO","Middle East"}, 
        {"JP","Japan"}, 
        {"KE","Africa"}, 
        {"KG","Commonwealth of Independent States"}, 
        {"KH","Asia"}, 
        {"KI","Australia"}, 
        {"KM","Africa"}, 
        {"KN","Central America and Caribbean"}, 
        {"KP","Asia"}, 
        {"KR","Asia"}, 
        {"KW","Middle East"}, 
        {"KY","Central America and Caribbean"}, 
        {"KZ","Commonwealth of Independent States"}, 
        {"LA","Asia"}, 
        {"LB","Middle East"}, 
        {"LC","Central America and Caribbean"}, 
        {"LI","Europe"}, 
        {"LK","Asia"}, 
        {"LR","Africa"}, 
        {"LS","Africa"}, 
        {"LT","Baltic"}, 
        {"LU","Europe"}, 
        {"LV","Baltic"}, 
        {"LY","Africa"}, 
        {"MA","Africa"}, 
        {"MC","Europe"}, 
        {"MD","Europe"}, 
        {"ME","Europe"}, 
        {"MF","Central America and Caribbean"}, 
        {"MG","Africa"}, 
        {"MH","Australia"}, 
        {"MK","Europe"}, 
        {"ML","Africa"}, 
        {"MM","Asia"}, 
        {"MN","Asia"}, 
        {"MO","China"}, 
        {"MP","Australia"}, 
        {"MQ","Central America and Caribbean"}, 
        {"MR","Africa"}, 
        {"MS","Central America and Caribbean"}, 
        {"MT","Europe"}, 
        {"MU","Africa"}, 
        {"MV","Asia"}, 
        {"MW","Africa"}, 
        {"MX","North America"}, 
        {"MY","Asia"}, 
        {"MZ","Africa"}, 
        {"NA","Africa"}, 
        {"NC","Australia"}, 
        {"NE","Africa"}, 
        {"NF","Australia"}, 
        {"NG","Africa"}, 
        {"NI","Latin America and the Caribbean"}, 
        {"NL","Europe"}, 
        {"NO","Europe"}, 
        {"NP","Asia"}, 
        {"NR","Australia"}, 
        {"NU","Australia"}, 
        {"NZ","Australia"}, 
        {"OM","Middle East"}, 
        {"PA","Central America and Caribbean"}, 
        {"PE","Latin America and the Caribbean"}, 
        {"PF","Australia"}, 
        {"PG","Australia"}, 
        {"PH","Asia"}, 
        {"PK","Asia"}, 
        {"PL","Europe"}, 
        {"PM","North America"}, 
        {"PN","Australia"}, 
        {"PR","Central America and Caribbean"}, 
        {"PS","Middle East"}, 
        {"PT","Europe"}, 
        {"PW","Australia"}, 
        {"PY","Latin America and the Caribbean"}, 
        {"QA","Middle East"}, 
        {"RE","Africa"}, 
        {"RO","Europe"}, 
        {"RS","Europe"}, 
        {"RU","Commonwealth of Independent States"}, 
        {"RW","Africa"}, 
        {"SA","Middle East"}, 
        {"SB","Australia"}, 
        {"SC","Africa"}, 
        {"SD","Africa"}, 
        {"SE","Europe"}, 
        {"SG","Asia"}, 
        {"SH","Central America and Caribbean"}, 
        {"SI","Europe"}, 
        {"SJ","Europe"}, 
        {"SK","Europe"}, 
        {"SL","Africa"}, 
        {"SM","Europe"}, 
        {"SN","Africa"}, 
        {"SO","Africa"}, 
        {"SR","Latin America and the Caribbean"}, 
        {"SS","Africa"}, 
        {"ST","Africa"}, 
        {"SV","Latin America and the Caribbean"}, 
        {"SX","Central America and Caribbean"}, 
        {"SY","Middle East"}, 
        {"SZ","Africa"}, 
        {"TC","Central America and Caribbean"}, 
        {"TD","Africa"}, 
        {"TF","Latin America and the Caribbean"}, 
        {"TG","Africa"}, 
        {"TH","Asia"}, 
        {"TJ","Commonwealth of Independent States"}, 
        {"TK","Australia"}, 
        {"TL","Asia"}, 
        {"TM","Commonwealth of Independent States"}, 
        {"TN","Africa"}, 
        {"TO","Australia"}, 
        {"TR","Europe"}, 
        {"TT","Latin America and the Caribbean"}, 
        {"TV","Australia"}, 
        {"TW","Asia"}, 
        {"TZ","Africa"}, 
        {"UA","Europe"}, 
        {"UG","Africa"}, 
        {"US","North America"}, 
        {"UY","Latin America and the Caribbean"}, 
        {"UZ","Commonwealth of Independent States"}, 
        {"VA","Europe"}, 
        {"VC","Central America and Caribbean"}, 
        {"VE","Latin America and the Caribbean"}, 
        {"VG","Central America and Caribbean"}, 
        {"VI","Central America and Caribbean"}, 
        {"VN","Asia"}, 
        {"VU","Australia"}, 
        {"WF","Australia"}, 
        {"WS","Australia"}, 
        {"YE","Middle East"}, 
        {"YT","Africa"}, 
        {"ZA","Africa"}, 
        {"ZM","Africa"}, 
        {"ZW","Africa"}
        };
    }
}
