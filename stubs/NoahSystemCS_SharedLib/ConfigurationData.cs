// Stand-in for NoahSystemCS_SharedLib (outside code), the members the internet-update parts (018, 020) use: the
// configuration data entry the *_CONFIG_INFODB commands carry, and the user roles.
namespace NoahSystemCS_SharedLib
{
    /// <summary>
    /// One entry of the configuration database: a value stored under a scope ("Scope_Property").
    /// </summary>
    public class Noah4ConfigurationDataByPropertyValue
    {
        public string Scope { get; set; }

        public string Property { get; set; }

        public string Value { get; set; }
    }

    public enum RoleID
    {
        develop
    }
}
