namespace Privevex.Noah.NoahObjects4DataStandards
{
    public static class NoahObjectsConst
    {
        /// <summary>
        /// Marks a short field as not set, the same marker as Constants.UndefInt.
        /// </summary>
        public const short INVALID_SHORT = Constants.UndefInt;
    }

    /// <summary>
    /// Scale between the stored shorts and the XML values: frequencies in Hz as they are, levels
    /// in tenths of a dB (as TTonePoint reads them).
    /// </summary>
    public static class Const
    {
        public const short FREQ_UNIT = 1;
        public const short INTENSITY_UNIT = 10;
    }
}
