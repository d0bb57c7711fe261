namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// Print configuration: the language its messages are read in.
    /// </summary>
    public class PrintConfigureControl
    {
        public static int LangID = 1033;
    }
}
