namespace PRIVEVEX.Noah.API.BusinessAccess
{
    /// <summary>
    /// The type of a module named on a module API command line; only its number travels there.
    /// </summary>
    public enum ModuleType
    {
        ModTypeUnknown = 0
    }
}
