namespace Privevex.Noah.Modules
{
    internal partial class ModuleDataParser
    {
        /// <summary>Constructor hook of the obfuscated build; this build has nothing to run there.</summary>
        static partial void OnConstructed(ModuleDataParser parser);
    }
}
