using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace PRIVEVEX.Noah.CommonUtil
{
    /// <summary>
    /// Told the number of an error that is shown, so the error can be counted.
    /// </summary>
    public delegate void ErrorLogCallback(int errorID);

    /// <summary>
    /// Ids of the network tool's texts; each id is its own name.
    /// </summary>
    public static class ResID
    {
        public const string NPERR_CONNECTION_REFUSED = "NPERR_CONNECTION_REFUSED";
        public const string NPERR_CONNECTIOIN_FAILED = "NPERR_CONNECTIOIN_FAILED";
        public const string NPERR_REGISTRY_SETRING = "NPERR_REGISTRY_SETRING";
        public const string NPERR_DISCONNECT = "NPERR_DISCONNECT";
        public const string NPINFO_CONNECTED = "NPINFO_CONNECTED";
    }

    /// <summary>
    /// Texts by id in the language set by SetLanguage (a Windows language id, 1033 for English),
    /// read from the Texts.xml resource of this assembly. A text missing in that language is
    /// taken in English; an id with no text at all is returned as it is.
    /// </summary>
    public static class Text
    {
        private const int DefaultLanguage = 1033;

        private static readonly Dictionary<string, XmlElement> Entries = Load();

        private static int Language = DefaultLanguage;

        public static void SetLanguage(int languageID)
        {
            Language = languageID;
        }

        public static string Get(string id)
        {
            var entry = Find(id);
            return entry == null ? id : entry.InnerText;
        }

        public static string GetString(string id)
        {
            return Get(id);
        }

        /// <summary>
        /// Gives the number, headline and message of an error text and hands the number to
        /// callback when one is given. An unknown id gives number 0 with the id as headline.
        /// </summary>
        public static void GetError(string id, out int errorID, out string errorHeadline, out string errorMessage, ErrorLogCallback callback)
        {
            var entry = Find(id);
            errorID = entry == null ? 0 : int.Parse(entry.GetAttribute("Number"), CultureInfo.InvariantCulture);
            errorHeadline = entry == null ? id : entry.GetAttribute("Headline");
            errorMessage = entry == null ? "" : entry.InnerText;
            if (callback != null)
                callback(errorID);
        }

        private static XmlElement Find(string id)
        {
            XmlElement entry;
            if (Entries.TryGetValue(Key(id, Language), out entry) || Entries.TryGetValue(Key(id, DefaultLanguage), out entry))
                return entry;
            return null;
        }

        private static string Key(string id, int language)
        {
            return id + "|" + language.ToString(CultureInfo.InvariantCulture);
        }

        private static Dictionary<string, XmlElement> Load()
        {
            var entries = new Dictionary<string, XmlElement>();
            var doc = new XmlDocument { XmlResolver = null };
            using (var stream = typeof(Text).Assembly.GetManifestResourceStream("PRIVEVEX.Noah.CommonUtil.Texts.xml"))
            {
                doc.Load(stream);
            }
            foreach (XmlElement e in doc.DocumentElement.ChildNodes)
            {
                entries[Key(e.GetAttribute("Id"), int.Parse(e.GetAttribute("Language"), CultureInfo.InvariantCulture))] = e;
            }
            return entries;
        }
    }
}
