namespace Privevex.Noah.ActionConverters.Utility
{
    /// <summary>
    /// Switches of the XML writers: by default sections without data and undefined (-32767) values are left
    /// out of the XML.
    /// </summary>
    public static class Definitions
    {
        public static bool bDontStripUnusedData = false;
        public static bool bDontStripUndefinedData = false;
    }

    /// <summary>Data format codes; a code belongs to the format of its hundred (see Utils.IsOfDataFormat).</summary>
    public static class NoahDataFormats
    {
        public const short Format_100 = 100;
        public const short Format_200 = 200;
        public const short Format_500 = 500;
        public const short Format_501 = 501;
    }
}
