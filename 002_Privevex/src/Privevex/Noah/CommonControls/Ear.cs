namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// BinAural is a fourth value alongside Left and Right, not a combination of the two; All stands for every ear.
    /// </summary>
    public enum Ear
    {
        None,
        Left,
        Right,
        BinAural,
        All
    }
}
