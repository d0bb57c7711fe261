// Stand-in for the obfuscator runtime that 031 calls (namespaces Engine and App.Startup). The real runtime is outside
// code; this plain stand-in decodes nothing: a string lookup returns the number it was given, as text.
namespace Engine
{
    public static class Host
    {
        public static string VSb8aYHvXo(int id) => id.ToString();

        public static void WE8852nD6h() { }
    }
}

namespace App.Startup
{
    public static class Bootstrapper
    {
        public static void Initialize() { }
    }
}
