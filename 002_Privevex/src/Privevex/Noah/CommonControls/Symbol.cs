namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// A curve symbol as TestTypeSymbolModel holds it for one ear.
    /// </summary>
    public class Symbol
    {
    }
}
