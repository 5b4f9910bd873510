/*
 * Holds the WiFi and access point names and passwords plus a list of SSIDs. The constructor starts
 * every string empty and leaves the SSID list null until a caller assigns one.
 */
using System.Collections.Generic;

namespace SeldeNex.App.Status
{
    public class ExternalConnectionInformation
    {
        public string WiFiSSID { get; set; }
        public string WiFiPWD { get; set; }
        public string AccessPointSSID { get; set; }
        public string AccessPointPWD { get; set; }
        public List<string> SSIDs { get; set; }

        public ExternalConnectionInformation()
        {
            WiFiSSID = string.Empty;
            WiFiPWD = string.Empty;
            AccessPointSSID = string.Empty;
            AccessPointPWD = string.Empty;
            SSIDs = null;
        }
    }
}
