// Stand-in for the hidden-string runtime that 022 (NoahNetworkTool) calls as StringLookup.VSb8aYHvXo(n) (outside
// code). It decodes nothing: it returns the number it was given, as text, so every hidden string (switch names,
// messages, the mutex name) is that number.
using System.Globalization;

namespace Host
{
    public static class StringLookup
    {
        public static string VSb8aYHvXo(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
