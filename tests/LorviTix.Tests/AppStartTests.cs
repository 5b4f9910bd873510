using System.IO;
using Xunit;

namespace LorviTix.Tests
{
    public class AppStartTests : AppTest
    {
        [Fact]
        public void FirstStartSavesConfigAndOpensEachTab()
        {
            string screen = Start();

            Assert.Contains("== MainActivity", screen);
            Assert.Contains("[0 Status]", screen);
            // The config file is written on first start even with no device saved.
            Assert.True(File.Exists(Path.Combine(HomeDocuments, "config.rbt")));
            Assert.Contains("btn_setting_account_setup", Run("tab 3"));
            Assert.Contains("ly_device_connection", Run("tab 1"));
            Assert.Contains("button_solararray", Run("tab 0"));
        }

        [Fact]
        public void DashboardShowsTheDevicesLivePower()
        {
            SaveConfigWithDevice();
            Start();

            // The wait lasts until a value in kW reaches the dashboard, that is, live power has
            // been read.
            string screen = WaitFor("kW\"");
            Assert.Contains("Connected by Wi-Fi", screen);
        }
    }
}
