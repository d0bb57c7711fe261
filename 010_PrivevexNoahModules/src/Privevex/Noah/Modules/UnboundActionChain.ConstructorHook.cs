namespace Privevex.Noah.Modules
{
    internal partial class UnboundActionChain
    {
        /// <summary>Constructor hook of the obfuscated build; this build has nothing to run there.</summary>
        static partial void OnConstructed(UnboundActionChain chain);
    }
}
