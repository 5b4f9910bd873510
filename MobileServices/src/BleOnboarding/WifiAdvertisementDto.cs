/*
 * Parses a qualified hostname of the form serial@ip:port into three read-only strings. Parsing
 * goes through one shared compiled regex, and the constructor stores its arguments unchanged.
 */
using global::System;
using System.Text.RegularExpressions;

namespace Mobile.Services.BleOnboarding
{
    public class WifiAdvertisementDto
    {
        private static readonly Regex regex = new Regex("(?<SerialNumber>[a-zA-Z0-9]*)@(?<IP>[0-9.]*):(?<Port>[0-9]*)", RegexOptions.Compiled);
        public string SerialNumber { get; }
        public string IpAddress { get; }
        public string Port { get; }

        public WifiAdvertisementDto(string serial, string ip, string port)
        {
            SerialNumber = serial;
            IpAddress = ip;
            Port = port;
        }

        public static WifiAdvertisementDto FromQualifiedHostname(string hostname)
        {
            var match = regex.Match(hostname);

            if (!match.Success)
            {
                // This is reached only when no '@' is followed by digits and dots and then a ':',
                // for example "host.local".
                throw new InvalidOperationException("Error parsing qualified host name " + hostname);
            }

            var serial = match.Groups["SerialNumber"].Value;
            var ip = match.Groups["IP"].Value;
            // The port stays a string, and its numeric range is not checked.
            var port = match.Groups["Port"].Value;


            return new WifiAdvertisementDto(serial, ip, port);
        }
    }
}
