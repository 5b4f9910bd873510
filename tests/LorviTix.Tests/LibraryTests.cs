/*
 * Checks library code without starting the app. A socket message must round-trip through Serialize
 * and Deserialize without its new PIN readable in the bytes, a config written under one file type
 * must be what the config read returns, and battery defaults must come from a model or a battery
 * type.
 */
using System;
using System.IO;
using SeldeNex;
using SeldeNex.App.AppData;
using SeldeNex.App.Framework.IO;
using SeldeNex.App.Setting;
using SeldeNex.App.Status;
using SeldeNex.SocketConnections;
using Xunit;

namespace LorviTix.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void SocketMessageSurvivesEncryptAndSerialise()
        {
            // The host sets the low-level handler at start, as SplashActivity does.
            SeldeNex.App.LowLevelExceptionHandler.SetupAction((e, function, class_name, name_space) => { });
            var sent = new SocketConnectionMessage() { CMD = SocketConnectionCMD.SETTING_PASSWORD, PINInfo = new PINInfo() { NewPIN = "4321", CurrentPIN = "1234" } };

            byte[] wire = SocketConnectionMessage.Serialize(sent);
            var received = SocketConnectionMessage.Deserialize(wire);

            // The new PIN must not appear as UTF-8 text in the bytes, yet Deserialize restores
            // both PINs.
            Assert.DoesNotContain("4321", System.Text.Encoding.UTF8.GetString(wire));
            Assert.Equal(SocketConnectionCMD.SETTING_PASSWORD, received.CMD);
            Assert.Equal("4321", received.PINInfo.NewPIN);
            Assert.Equal("1234", received.PINInfo.CurrentPIN);
        }

        [Fact]
        public void ConfigDataSavedUnderAnyConfigNameIsWhatSplashReads()
        {
            string home = Environment.GetEnvironmentVariable("HOME");
            // HOME is pointed at a fresh temp directory with a Documents folder so the file
            // handler writes there; the finally restores HOME, deletes the directory and resets
            // ConfigData for later tests.
            string temp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(temp, "Documents"));
            Environment.SetEnvironmentVariable("HOME", temp);
            try
            {
                ConfigData.DeserializeFromJson("{}");
                ConfigData.Instance.ServerIP = "10.77.0.1";
                ConfigData.Instance.WebAPISyncSN = "RB000123";
                ConfigData.Instance.DeviceConnectionType = DeviceConnectionType.WiFi_WAN;
                ConfigData.AddFoundDevice("RB000123", "10.77.0.1", "18081");
                // Written as DeviceConfig and read back as CONFIG: the test expects both file
                // types to reach the same saved config.
                FileHandler.WriteToFile(FileHandler.FileType.DeviceConfig, ConfigData.Instance.SerializeToJson());

                ConfigData.DeserializeFromJson(FileHandler.ReadFromFile(FileHandler.FileType.CONFIG));

                Assert.Equal("10.77.0.1", ConfigData.Instance.ServerIP);
                Assert.Equal("RB000123", ConfigData.Instance.WebAPISyncSN);
                // Saved as WiFi_WAN, the connection type reads back as WIFI.
                Assert.Equal(DeviceConnectionType.WIFI, ConfigData.Instance.DeviceConnectionType);
                // AddFoundDevice must leave exactly one history entry with port 18081.
                Assert.Single(ConfigData.Instance.ConnectedDeviceHistoryList, d => d.Port == "18081");
            }
            finally
            {
                Environment.SetEnvironmentVariable("HOME", home);
                Directory.Delete(temp, true);
                ConfigData.DeserializeFromJson("{}");
            }
        }

        [Fact]
        public void BatteryDefaultsComeFromTheModelOrTheType()
        {
            // A model gives its own defaults (Aquion S20P: charge max voltage 57.6, capacity 47),
            // a battery type gives generic ones, and BattType.None gives a capacity of 0.
            var s20p = BatteryProfiles.GetBatteryDefaults(BatteryManufacturer.Aquion, BatteryModel.Aquion_S20P);
            Assert.Equal(57.6, s20p.ChargeMaxVoltage);
            Assert.Equal(47, s20p.Capacity);

            var flooded = BatteryProfiles.GetBatteryDefaults(BattType.Lead_Acid_Flooded);
            Assert.Equal(12.5, flooded.ChargeMaxCurrent);
            Assert.Equal(20, flooded.FloatTimeInMinutes);

            Assert.Equal(0, BatteryProfiles.GetBatteryDefaults(BattType.None).Capacity);
        }
    }
}
