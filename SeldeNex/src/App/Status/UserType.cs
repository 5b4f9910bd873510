/*
 * Lists four user roles; NONE comes first and is the default value 0.
 */
namespace SeldeNex.App.Status
{
    public enum UserType
    {
        NONE,
        ENDUSER,
        INSTALLER,
        SUPERADMIN
    }
}
