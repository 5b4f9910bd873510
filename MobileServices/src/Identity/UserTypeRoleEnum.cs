/*
 * User roles whose Display attributes give UI names and a sort order. Their underlying values run
 * from 0 to 3 in declaration order, matching Order.
 */
using System.ComponentModel.DataAnnotations;

namespace Mobile.Services.Identity
{
    public enum UserTypeRoleEnum
    {
        [Display(Name = "Home User", Order = 0)]
        HomeUser,
        [Display(Name = "Employee", Order = 1)]
        Employee,
        [Display(Name = "Installer Company", Order = 2)]
        InstallerCompany,
        [Display(Name = "Support User", Order = 3)]
        SupportUser
    }
}
