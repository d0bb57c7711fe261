// Stand-in for UserManager, the business layer's user management (outside code): the role of the current user.
// The role is the Role of the current user's <User Name Role/> element in the business layer's configuration data
// file (see the BusinessAPI stand-in); a user without one, or with a role that is no RoleID, gets no role.
using System;
using System.Linq;
using NoahSystemCS_SharedLib;
using Privevex.Noah.BusinessAPI;

namespace UserManager
{
    public class UserRole
    {
        public RoleID RoleID { get; set; }
    }

    public class UserManager
    {
        public UserManager(BusinessAPI businessAPI, object owner)
        {
        }

        public void SetCurrentUserUM(out UserRole role)
        {
            RoleID roleID;
            var user = BusinessAPI.ReadConfigurationData().Elements("User").FirstOrDefault(e => string.Equals((string)e.Attribute("Name"), Environment.UserName, StringComparison.OrdinalIgnoreCase));
            role = Enum.TryParse((string)user?.Attribute("Role"), out roleID) ? new UserRole { RoleID = roleID } : null;
        }
    }
}
