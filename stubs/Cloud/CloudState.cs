// Stand-in for the cloud web API's store: accounts, issued tokens, devices and their settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Device;
using Newtonsoft.Json;
using SeldeNex;

namespace Cloud
{
    /// <summary>
    /// The cloud's state, loaded from the seed file; every reply is computed from it.
    /// </summary>
    public class CloudState
    {
        public class Account
        {
            public string Username { get; set; }
            public string Password { get; set; }
            public string Role { get; set; }
            public bool IsElectricalCertified { get; set; }
            public List<string> Devices { get; set; } = new List<string>();

            [JsonIgnore]
            public int FailedTries { get; set; }
            [JsonIgnore]
            public DateTime LockoutEndUtc { get; set; }
        }

        public class Device
        {
            public string SerialNumber { get; set; }
            public string IoTHubHostName { get; set; }
            public string IoTHubPrimaryKey { get; set; }
            public DeviceConfiguration DeviceConfiguration { get; set; } = new DeviceConfiguration();
            public InstallerSettings ElectricalConfiguration { get; set; } = new InstallerSettings();

            [JsonIgnore]
            public int PinResetTriesLeft { get; set; }
            // Its status, computed as the device stand-in computes its own.
            [JsonIgnore]
            public DeviceState State { get; set; }
        }

        public List<Account> Accounts { get; set; } = new List<Account>();
        public List<Device> Devices { get; set; } = new List<Device>();

        [JsonIgnore]
        public int LockoutTries { get; private set; }
        [JsonIgnore]
        public int LockoutMinutes { get; private set; }

        private readonly Dictionary<string, Account> m_tokens = new Dictionary<string, Account>();

        /// <summary>
        /// Reads the seed file (LORVITIX_CLOUD_SEED, or seed.json beside the program) and the settings.
        /// </summary>
        public static CloudState Load()
        {
            string path = Setting("LORVITIX_CLOUD_SEED", Path.Combine(AppContext.BaseDirectory, "seed.json"));
            var state = JsonConvert.DeserializeObject<CloudState>(File.ReadAllText(path));
            state.LockoutTries = int.Parse(Setting("LORVITIX_CLOUD_LOCKOUT_TRIES", "3"));
            state.LockoutMinutes = int.Parse(Setting("LORVITIX_CLOUD_LOCKOUT_MINUTES", "5"));
            int pin_reset_tries = int.Parse(Setting("LORVITIX_CLOUD_PIN_RESET_TRIES", "3"));
            foreach (var device in state.Devices)
            {
                device.PinResetTriesLeft = pin_reset_tries;
                device.State = new DeviceState(new DeviceSettings() { SerialNumber = device.SerialNumber, TimeZone = device.DeviceConfiguration.TimeZoneId });
            }
            return state;
        }

        private static string Setting(string name, string default_value)
        {
            return Environment.GetEnvironmentVariable(name) ?? default_value;
        }

        public Account FindAccount(string username)
        {
            return Accounts.FirstOrDefault(a => string.Equals(a.Username, username, StringComparison.OrdinalIgnoreCase));
        }

        public string IssueToken(Account account)
        {
            string token = Guid.NewGuid().ToString("N");
            m_tokens[token] = account;
            return token;
        }

        /// <summary>
        /// The account a bearer token was issued to, or null for a token this cloud did not issue.
        /// </summary>
        public Account AccountOfToken(string token)
        {
            m_tokens.TryGetValue(token ?? string.Empty, out Account account);
            return account;
        }

        /// <summary>
        /// The device with this serial number when the account holds it, otherwise null.
        /// </summary>
        public Device DeviceOf(Account account, string serial_number)
        {
            if (!account.Devices.Contains(serial_number))
                return null;
            return Devices.FirstOrDefault(d => d.SerialNumber == serial_number);
        }
    }
}
