/*
 * Runs device and account calls against the cloud server that CloudStandIn starts, with CloudTest
 * giving each test a private HOME and an empty ConfigData. Each test first logs in through LogIn,
 * so NetworkConnect.ContactWebAPI sends that account's token. Writes are checked by sending the
 * object just read back with changes, then reading it again from the server. Refused calls are run
 * through FailingCall, which returns the result raised on the static EventCannotAccessWebAPI and
 * keeps releasing the blocked call until it ends.
 */
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Mobile.Services.Identity;
using ObviVex.App.Exceptions;
using SeldeNex.App.AppData;
using SeldeNex.App.Framework.Network;
using Xunit;
using static SeldeNex.App.Framework.Network.NetworkConnect;

namespace LorviTix.Tests
{
    public class CloudDeviceTests : CloudTest
    {
        [Fact]
        public async Task DevicesOfTheAccountAreListed()
        {
            await LogIn(Installer, InstallerPassword);
            var received = new TaskCompletionSource<List<string>>();

            // The failure callback sets null so that the await below ends and the comparison
            // fails, rather than the test waiting forever on a result that never comes.
            DevicePairingHandler.GetDevicesFromCloud(list => received.SetResult(list), () => received.SetResult(null));

            // Assert.Equal on sequences checks order as well as members: the installer account
            // sees both serials, while the owner account sees only RB000123 in the tests below.
            Assert.Equal(new[] { "RB000123", "RB000456" }, await received.Task);
        }

        [Fact]
        public async Task DeviceConfigurationWrittenIsReadBack()
        {
            await LogIn(Installer, InstallerPassword);
            var read = await NetworkConnect.ContactWebAPI(APIType.GET_DEVICE_CONFIGURATION, new WebAPIRequest { SerialNumber = "RB000456" });
            // The device configuration sits one level down, inside a property of the same name.
            var configuration = read.ProductDeviceControlInfo.ProductDeviceControlInfo;
            Assert.Equal("W. Australia Standard Time", configuration.TimeZoneId);

            // The whole object that was read is sent back, so fields not changed here are written
            // with the values the server gave.
            configuration.InverterOperation.Mode = "Manual";
            configuration.InverterOperation.PowerInWatts = 2500;
            var write = await NetworkConnect.ContactWebAPI(APIType.SET_DEVICE_CONFIGURATION, new WebAPIRequest { SerialNumber = "RB000456", DeviceConfig = configuration });
            // A second GET reads from the server rather than reusing the local object, so the
            // asserts below only pass if the write was stored.
            var again = await NetworkConnect.ContactWebAPI(APIType.GET_DEVICE_CONFIGURATION, new WebAPIRequest { SerialNumber = "RB000456" });

            Assert.True(write.Success);
            Assert.Equal("Manual", again.ProductDeviceControlInfo.ProductDeviceControlInfo.InverterOperation.Mode);
            Assert.Equal(2500, again.ProductDeviceControlInfo.ProductDeviceControlInfo.InverterOperation.PowerInWatts);
        }

        [Fact]
        public async Task InstallerSettingsWrittenAreReadBack()
        {
            await LogIn(Installer, InstallerPassword);
            var read = await NetworkConnect.ContactWebAPI(APIType.GET_INSTALLER_SETTING, new WebAPIRequest { SerialNumber = "RB000456" });
            // IsReadOnly is false for the installer account; for the owner account it is true.
            Assert.False(read.ElectricalConfigurationInfo.IsReadOnly);
            var setting = read.ElectricalConfigurationInfo.ElectricalConfiguration;
            Assert.Equal(30, setting.DischargeDepth);

            // Both a whole-number and a fractional field are changed, so the read-back checks that
            // both types survive the round trip.
            setting.DischargeDepth = 40;
            setting.ChargeMaxVoltage = 57.5;
            var write = await NetworkConnect.ContactWebAPI(APIType.SET_INSTALLER_SETTING, new WebAPIRequest { SerialNumber = "RB000456", InstallerSetting = setting });
            var again = await NetworkConnect.ContactWebAPI(APIType.GET_INSTALLER_SETTING, new WebAPIRequest { SerialNumber = "RB000456" });

            Assert.True(write.Success);
            Assert.Equal(40, again.ElectricalConfigurationInfo.ElectricalConfiguration.DischargeDepth);
            Assert.Equal(57.5, again.ElectricalConfigurationInfo.ElectricalConfiguration.ChargeMaxVoltage);
        }

        [Fact]
        public async Task HomeOwnerCannotWriteInstallerSettings()
        {
            await LogIn(Owner, OwnerPassword);
            var read = await NetworkConnect.ContactWebAPI(APIType.GET_INSTALLER_SETTING, new WebAPIRequest { SerialNumber = "RB000123" });
            Assert.True(read.ElectricalConfigurationInfo.IsReadOnly);

            WebAPIReceivedData write = null;
            // The lambda stores whatever ContactWebAPI returns; an exception would propagate out
            // of FailingCall, so reaching the asserts means the refused call completed normally.
            var failure = await FailingCall(async () => write = await NetworkConnect.ContactWebAPI(APIType.SET_INSTALLER_SETTING,
                new WebAPIRequest { SerialNumber = "RB000123", InstallerSetting = read.ElectricalConfigurationInfo.ElectricalConfiguration }));

            // FailingCall starts from OK, so OK here would mean no failure was raised on the event
            // at all.
            Assert.Equal(WebAPIContactResultType.NO_PERMISSION, failure);
            // Once released, the refused call completes with null rather than a result.
            Assert.Null(write);
        }

        [Fact]
        public async Task IoTHubKeyOfADeviceIsGivenToItsUsers()
        {
            await LogIn(Owner, OwnerPassword);
            // The service works from the token that LogIn stored in ConfigData.
            IIoTAuthService service = new IoTAuthService(new IdentityProvider());

            var info = await service.GetIoTConnectionInfo("RB000123");
            // RB000456 is not among the owner's products, so the server's refusal comes back as a
            // UserFriendlyException carrying its message after the "API Error: " prefix.
            var foreign = await Assert.ThrowsAsync<UserFriendlyException>(async () => await service.GetIoTConnectionInfo("RB000456"));

            Assert.Equal("lorvitix-hub.azure-devices.test", info.HostName);
            // The key is compared as the exact string the server returns; the test does not decode
            // it.
            Assert.Equal("c3RhbmQtaW4ga2V5IG9mIFJCMDAwMTIz", info.IotHubPrimaryKey);
            Assert.Equal("API Error: The product is not registered to this account.", foreign.Message);
        }

        [Fact]
        public async Task IoTHubKeyWithATokenTheCloudDoesNotHoldAsksForLogin()
        {
            await LogIn(Owner, OwnerPassword);
            // Overwriting the token after a real login leaves the service with a token the server
            // rejects, which it reports by throwing AuthTokenExpiryException.
            ConfigData.Instance.WebAPIToken = "expired";
            IIoTAuthService service = new IoTAuthService(new IdentityProvider());

            await Assert.ThrowsAsync<AuthTokenExpiryException>(async () => await service.GetIoTConnectionInfo("RB000123"));
        }

        [Fact]
        public async Task FailureReachesTheEventAndReleaseLetsTheCallGoOn()
        {
            // No login happens here, so the first call is refused with NEED_AUTH.
            ConfigData.Instance.WebAPIToken = "expired";
            // Continuations run asynchronously so the test does not carry on inside the event
            // handler, on the thread that raised the event while the failed call waits for a
            // release.
            var failure = new TaskCompletionSource<WebAPIContactResultType>(TaskCreationOptions.RunContinuationsAsynchronously);
            System.EventHandler<WebAPIContactEventArgs> on_failure = (sender, e) => failure.TrySetResult(e.Result);
            NetworkConnect.EventCannotAccessWebAPI += on_failure;
            try
            {
                // Not awaited: the call stays pending, blocked after the failure, until it is
                // released.
                var call = NetworkConnect.ContactWebAPI(APIType.GET_USER_SERIALNUMBER, new WebAPIRequest());
                Assert.Equal(WebAPIContactResultType.NEED_AUTH, await failure.Task);

                // The app logs in again and releases the block; the waiting call is sent again.
                Assert.Equal(WebAPIContactResultType.OK, NetworkConnect.ContactWebAPIForGetNewToken(Owner, OwnerPassword));
                // After a fresh token is stored, each release lets the waiting call be sent again;
                // this retries up to 50 times, 100 ms apart.
                await ReleaseUntilDone(call);

                // The resent call uses the owner's new token, so exactly one product, RB000123,
                // comes back.
                Assert.Equal("RB000123", Assert.Single((await call).ProductsInfo).SerialNumber);
            }
            finally
            {
                // The event is static, so the handler is removed or it would stay subscribed for
                // later tests.
                NetworkConnect.EventCannotAccessWebAPI -= on_failure;
            }
        }

        [Fact]
        public async Task PINResetHasLimitedTries()
        {
            await LogIn(Installer, InstallerPassword);
            // The first three resets succeed; the fourth is refused.
            for (int i = 0; i < 3; i++)
            {
                Assert.True((await NetworkConnect.ContactWebAPI(APIType.RESET_PIN, new WebAPIRequest { SerialNumber = "RB000456" })).Success);
            }

            WebAPIReceivedData fourth = null;
            // Same pattern as the refused installer-setting write: the refusal arrives on the
            // event and the call ends with null.
            var failure = await FailingCall(async () => fourth = await NetworkConnect.ContactWebAPI(APIType.RESET_PIN, new WebAPIRequest { SerialNumber = "RB000456" }));

            Assert.Equal(WebAPIContactResultType.NO_PERMISSION, failure);
            Assert.Null(fourth);
        }
    }
}
