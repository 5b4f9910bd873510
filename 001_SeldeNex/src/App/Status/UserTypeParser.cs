namespace SeldeNex.App.Status
{
    public static class UserTypeParser
    {
        public static UserType Parse(string user_type)
        {
            // Matching is exact and case-sensitive, so "enduser" or " EndUser" maps to NONE.
            switch (user_type)
            {
                case "EndUser":
                    {
                        return UserType.ENDUSER;
                    }
                case "Installer":
                    {
                        return UserType.INSTALLER;
                    }
                case "SuperAdmin":
                    {
                        return UserType.SUPERADMIN;
                    }
                // Null, empty or unknown strings never throw; they fall back to NONE, so callers
                // must handle that value.
                default:
                    {
                        return UserType.NONE;
                    }
            }
        }
    }
}
