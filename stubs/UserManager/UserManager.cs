// Stand-in for UserManager, the business layer's user management (outside code): the role of the current user.
// Roles are kept per user name in Roles (none unless some are added); a user without one gets no role.
using System;
using System.Collections.Generic;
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
        public static readonly Dictionary<string, RoleID> Roles = new Dictionary<string, RoleID>(StringComparer.OrdinalIgnoreCase);

        public UserManager(BusinessAPI businessAPI, object owner)
        {
        }

        public void SetCurrentUserUM(out UserRole role)
        {
            RoleID roleID;
            role = Roles.TryGetValue(Environment.UserName, out roleID) ? new UserRole { RoleID = roleID } : null;
        }
    }
}
