/*
 * Turns a role name string into a UserType by exact match and returns NONE for anything
 * unrecognised.
 */
namespace SeldeNex.App.Status
{
    public static class UserTypeParser
    {
        public static UserType Parse(string user_type)
        {
            // Matching is exact and case-sensitive against the role names GET_ROLE returns, so
            // "quanotia_webapp_user" maps to NONE.
            switch (user_type)
            {
                case "Quanotia_WebApp_User":
                    {
                        return UserType.ENDUSER;
                    }
                // Both installer role names, plain and electrical, map to the same INSTALLER
                // value.
                case "Quanotia_WebApp_Installer":
                case "Quanotia_WebApp_ElectricalInstaller":
                    {
                        return UserType.INSTALLER;
                    }
                case "SuperAdmin":
                    {
                        return UserType.SUPERADMIN;
                    }
                // A null string also ends up here, because a switch on a null string matches no
                // case.
                default:
                    {
                        return UserType.NONE;
                    }
            }
        }
    }
}
