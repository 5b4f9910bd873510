/*
 * Checks login against the cloud server in two forms: NetworkConnect.ContactWebAPIForGetNewToken
 * returns a result code at once, while LogIn (IoTAuthService.RefreshApiTokenAsync) returns the
 * token or throws. A successful login leaves the token in ConfigData, where IdentityProvider reads
 * the role from. CloudTest gives each test an empty ConfigData and resets the static lockout
 * counter afterwards, so every test starts logged out.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Mobile.Services.Identity;
using ObviVex.App.Exceptions;
using SeldeNex.App.AppData;
using SeldeNex.App.Framework.Network;
using SeldeNex.App.Status;
using Xunit;
using static SeldeNex.App.Framework.Network.NetworkConnect;

namespace LorviTix.Tests
{
    public class CloudLoginTests : CloudTest
    {
        [Fact]
        public async Task RightPasswordStoresTokenAndInstallerRole()
        {
            Assert.Equal(WebAPIContactResultType.OK, NetworkConnect.ContactWebAPIForGetNewToken(Installer, InstallerPassword));
            // A successful call stores the token in ConfigData before returning the code.
            Assert.NotEmpty(ConfigData.Instance.WebAPIToken);
            // The config is saved as Documents/config.rbt under HOME, which CloudTest points at a
            // temporary folder, so this file belongs to this test alone.
            Assert.Contains(Installer, File.ReadAllText(Path.Combine(System.Environment.GetEnvironmentVariable("HOME"), "Documents", "config.rbt")));

            // A second login replaces the token; the asserts below check that the new one is the
            // one ConfigData holds.
            string token = await LogIn(Installer, InstallerPassword);

            var identity = new IdentityProvider();
            Assert.Equal(token, ConfigData.Instance.WebAPIToken);
            Assert.True(identity.IsLoggedIn);
            Assert.True(identity.IsUserInstaller);
            Assert.False(identity.IsHomeOwner);
        }

        [Fact]
        public async Task HomeOwnerLogsInAsHomeOwnerWithEndUserRole()
        {
            await LogIn(Owner, OwnerPassword);

            // GET_ROLE returns the role as text in QuanotiaUserType, which UserTypeParser turns
            // into a UserType.
            var role = await NetworkConnect.ContactWebAPI(APIType.GET_ROLE, new WebAPIRequest());
            Assert.True(new IdentityProvider().IsHomeOwner);
            Assert.False(new IdentityProvider().IsUserInstaller);
            Assert.Equal(UserType.ENDUSER, UserTypeParser.Parse(role.QuanotiaUserType));
        }

        [Fact]
        public async Task WrongPasswordIsRefused()
        {
            Assert.Equal(WebAPIContactResultType.INCORRECT_USERNAME_PASSWORD, NetworkConnect.ContactWebAPIForGetNewToken(Owner, "wrong"));
            // The same wrong password through LogIn throws InvalidLoginCredentialException instead
            // of returning a code.
            await Assert.ThrowsAsync<InvalidLoginCredentialException>(() => LogIn(Owner, "wrong"));
            Assert.False(ConfigData.Instance.HasLoggedIn);
            // With ConfigData built from "{}", the token is an empty string, not null, and no
            // failed login set it.
            Assert.Empty(ConfigData.Instance.WebAPIToken);

            // Below the lockout threshold the right password still works and clears the count.
            Assert.Equal(WebAPIContactResultType.OK, NetworkConnect.ContactWebAPIForGetNewToken(Owner, OwnerPassword));
        }

        [Fact]
        public async Task RepeatedWrongPasswordsLockTheAccount()
        {
            // The Helper account is used only in this test, so its lockout affects no other test's
            // account.
            Assert.Equal(WebAPIContactResultType.INCORRECT_USERNAME_PASSWORD, NetworkConnect.ContactWebAPIForGetNewToken(Helper, "wrong"));
            Assert.Equal(WebAPIContactResultType.INCORRECT_USERNAME_PASSWORD, NetworkConnect.ContactWebAPIForGetNewToken(Helper, "wrong"));
            // The third wrong attempt in a row is the one that locks the account; through
            // IoTAuthService it surfaces as a UserFriendlyException with the server's message.
            var locked = await Assert.ThrowsAsync<UserFriendlyException>(() => IoTAuthService.GetApiTokenAsync(Helper, "wrong", CancellationToken.None));
            Assert.Equal("Account Lockout", locked.Message);

            // Locked for the stand-in's default five minutes, even with the right password.
            Assert.Equal(WebAPIContactResultType.LOCKOUT, NetworkConnect.ContactWebAPIForGetNewToken(Helper, HelperPassword));
            // The static minutes-left value is set from the lockout reply; CloudTest.Dispose sets
            // it back to 0.
            Assert.Equal(5, NetworkConnect.s_int_current_lockout_min_left);
        }
    }
}
