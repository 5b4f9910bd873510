/*
 * Defines the enums used for system status values, each nested in SystemStatusEnums and so named
 * as SystemStatusEnums.Status, SystemStatusEnums.Country and so on. Each member, apart from the
 * aliases at the end of UpdateStatus, carries its display text twice: once in
 * System.ComponentModel.Description and once in a second Description attribute that is not
 * System.ComponentModel's, and the two texts must be changed together. Several enums give the same
 * text to different members, so a text cannot always be turned back into one value. Where no
 * number is written, values follow declaration order from 0, and default(T) is always the member
 * at 0.
 */
using System;

namespace SeldeNex.Enums
{
    // WARNING: Not to Use Translation Key in "Description" of Enum as String resource files usage: Log History is one of example.
    public class SystemStatusEnums
    {
        /// <summary>
        /// Gen1 and Gen2 get 0 and 1 from their order, so a member inserted above Gen2 would change
        /// Gen2's number, and any stored value would then read differently.
        /// </summary>
        public enum Generation
        {
            [System.ComponentModel.Description("1st")]
            [Description("1st")]
            Gen1,
            [System.ComponentModel.Description("2nd")]
            [Description("2nd")]
            Gen2
        };

        /// <summary>
        /// Unknown is 0 and shows N/A, Series6 is 1 and Series10 is 2, so the number is a position
        /// and not the series: casting 6 gives no named member.
        /// </summary>
        public enum ChipsetSeries
        {
            [System.ComponentModel.Description("N/A")]
            [Description("N/A")]
            Unknown,
            [System.ComponentModel.Description("Series 6")]
            [Description("Series 6")]
            Series6,
            [System.ComponentModel.Description("Series 10")]
            [Description("Series 10")]
            Series10
        };

        /// <summary>
        /// On is 0, so a Status that was never set reads as On; Off, Connected and Disconnected
        /// follow at 1, 2 and 3.
        /// </summary>
        public enum Status
        {
            [System.ComponentModel.Description("On")]
            [Description("On")]
            On = 0,
            [System.ComponentModel.Description("Off")]
            [Description("Off")]
            Off = 1,
            [System.ComponentModel.Description("Connected")]
            [Description("Connected")]
            Connected = 2,
            [System.ComponentModel.Description("Disconnected")]
            [Description("Disconnected")]
            Disconnected = 3
        };

        /// <summary>
        /// Charging is 0 and the default, so an unset battery status shows Charging; Disconnected
        /// here is 3, as in Status, but it is 2 in GridStatusValue, so values must not be cast
        /// between these enums.
        /// </summary>
        public enum BatteryStatusValue
        {
            [System.ComponentModel.Description("Charging")]
            [Description("Charging")]
            Charging = 0,
            [System.ComponentModel.Description("Discharging")]
            [Description("Discharging")]
            Discharging = 1,
            [System.ComponentModel.Description("Idle")]
            [Description("Idle")]
            Idle = 2,
            [System.ComponentModel.Description("Disconnected")]
            [Description("Disconnected")]
            Disconnected = 3
        };

        /// <summary>
        /// Plug is 0 and AC is 1; the texts add the word Relay, so Plug shows Plug Relay.
        /// </summary>
        public enum IoTDeviceType
        {
            [System.ComponentModel.Description("Plug Relay")]
            [Description("Plug Relay")]
            Plug = 0,
            [System.ComponentModel.Description("AC Relay")]
            [Description("AC Relay")]
            AC = 1
        }

        /// <summary>
        /// Inverter and Battery both show Failed, so a display string cannot tell which part
        /// failed, and the value itself must be kept. None is 3, not 0: default(SystemStatusError)
        /// is Inverter, so a field that is never set reads as an inverter failure.
        /// </summary>
        public enum SystemStatusError
        {
            [System.ComponentModel.Description("Failed")]
            [Description("Failed")]
            Inverter = 0,
            [System.ComponentModel.Description("Failed")]
            [Description("Failed")]
            Battery = 1,
            [System.ComponentModel.Description("N/A")]
            [Description("N/A")]
            DataNotInRange = 2,
            [System.ComponentModel.Description("None")]
            [Description("None")]
            None = 3
        }

        /// <summary>
        /// It has one member at 0, so any DataVersion left at its default shows v1.0.
        /// </summary>
        public enum DataVersion
        {
            [System.ComponentModel.Description("v1.0")]
            [Description("v1.0")]
            Version1 = 0
        }

        /// <summary>
        /// It has one member at 0, shown as 1.0, while OuijaBoardHardware lists several version
        /// texts.
        /// </summary>
        public enum OuijaBoardRev
        {
            [System.ComponentModel.Description("1.0")]
            [Description("1.0")]
            OuijaBoardV1 = 0
        }

        /// <summary>
        /// Values count positions, not versions: V4_2 is 1 and V4_9 is 5, so 3 is V4_6 and shows
        /// 4.6. Unknown is 0 and shows N/A, and a version appended at the end without a number
        /// would take 6.
        /// </summary>
        public enum OuijaBoardHardware
        {
            [System.ComponentModel.Description("N/A")]
            [Description("N/A")]
            Unknown = 0,
            [System.ComponentModel.Description("4.2")]
            [Description("4.2")]
            V4_2 = 1,
            [System.ComponentModel.Description("4.5")]
            [Description("4.5")]
            V4_5 = 2,
            [System.ComponentModel.Description("4.6")]
            [Description("4.6")]
            V4_6 = 3,
            [System.ComponentModel.Description("4.8")]
            [Description("4.8")]
            V4_8 = 4,
            [System.ComponentModel.Description("4.9")]
            [Description("4.9")]
            V4_9 = 5
        }

        /// <summary>
        /// Its only member, Lithium_Ion, is 0, so a BatteryIndex shows Lithium Battery unless an
        /// unnamed number is stored in it.
        /// </summary>
        public enum BatteryIndex
        {
            [System.ComponentModel.Description("Lithium Battery")]
            [Description("Lithium Battery")]
            Lithium_Ion = 0
        };

        /// <summary>
        /// Every mode except NoMode is a single bit, from 0x1 up to 0x20, and NoMode is 0 with no
        /// bit set. The enum has no Flags attribute, so a value that combines bits, such as 0x6,
        /// has no name and ToString prints 6. Wait and Online both show Connected, and VFStart
        /// shows N/A.
        /// </summary>
        public enum ESWorkModeValue
        {
            [System.ComponentModel.Description("No Mode")]
            [Description("No Mode")]
            NoMode = 0x0,
            [System.ComponentModel.Description("Connected")]
            [Description("Connected")]
            Wait = 0x1,//not exist, an additional mode for Work mode after Gen2 release.
            [System.ComponentModel.Description("Connected")]
            [Description("Connected")]
            Online = 0x2,//Connected
            [System.ComponentModel.Description("Offgrid")]
            [Description("Offgrid")]
            Battery = 0x4,//Offgrid
            [System.ComponentModel.Description("Bypass")]
            [Description("Bypass")]
            Bypass = 0x8,//Bypass
            [System.ComponentModel.Description("Fault")]
            [Description("Fault")]
            Fault = 0x10,//Fault
            [System.ComponentModel.Description("N/A")]
            [Description("N/A")]
            VFStart = 0x20,//Battery Start, only for 5kw
        }

        //remark: first edition Work Mode bit value is exchanged with Gen2.
        public enum ESWorkModeValueGen1
        {
            /// <summary>
            /// Gen1 numbers the same modes 0 to 6 in sequence and puts NoMode last at 6, where
            /// ESWorkModeValue has it at 0. The two enums cannot share a raw number: 2 is Offgrid
            /// here but Online in ESWorkModeValue, and 4 is Fault here but Battery there. Wait here
            /// shows Wait rather than Connected.
            /// </summary>
            [System.ComponentModel.Description("Wait")]
            [Description("Wait")]
            Wait = 0,
            [System.ComponentModel.Description("Connected")]
            [Description("Connected")]
            Online = 1,//Connected
            [System.ComponentModel.Description("Offgrid")]
            [Description("Offgrid")]
            Offgrid = 2,//Offgrid
            [System.ComponentModel.Description("Bypass")]
            [Description("Bypass")]
            Bypass = 3,//Bypass
            [System.ComponentModel.Description("Fault")]
            [Description("Fault")]
            Fault = 4,//Fault
            [System.ComponentModel.Description("N/A")]
            [Description("N/A")]
            VFStart = 5,//Battery Start  ,only for 5kw
            [System.ComponentModel.Description("No Mode")]
            [Description("No Mode")]
            NoMode = 6
        }

        /// <summary>
        /// NoMode is 0 and the default; the primary modes run from 1 to 6 and the secondary modes
        /// are 7 and 8. Stop stands apart at 0xFF (255), outside the run from 0 to 8.
        /// </summary>
        public enum InverterModeValue
        {
            //primary modes
            [System.ComponentModel.Description("No Mode")]
            [Description("No Mode")]
            NoMode = 0x0,
            [System.ComponentModel.Description("Auto")]
            [Description("Auto")]
            Auto = 0x1,
            [System.ComponentModel.Description("Charge Battery")]
            [Description("Charge Battery")]
            ChargeBattery = 0x2,
            [System.ComponentModel.Description("Discharge Battery")]
            [Description("Discharge Battery")]
            DischargeBattery = 0x3,
            [System.ComponentModel.Description("Import Power")]
            [Description("Import Power")]
            ImportPower = 0x4,
            [System.ComponentModel.Description("Export Power")]
            [Description("Export Power")]
            ExportPower = 0x5,
            [System.ComponentModel.Description("Conserve")]
            [Description("Conserve")]
            Conserve = 0x6,
            //secondary modes
            [System.ComponentModel.Description("Offgrid")]
            [Description("Offgrid")]
            Offgrid = 0x7,
            [System.ComponentModel.Description("Hibernate")]
            [Description("Hibernate")]
            Hibernate = 0x8,
            //other modes
            [System.ComponentModel.Description("Stop")]
            [Description("Stop")]
            Stop = 0xFF,
        }

        /// <summary>
        /// Members are listed out of numeric order, so a value must be found by its number and
        /// never by its place in the list. The numbers 0 to 44 are all used, then 50, then 252 to
        /// 255. Italy is 0, so default(Country) is Italy and not Default (254) or Unknown (255).
        /// Many texts differ from the names: for example, G83Spec shows G83 and ThailandM shows
        /// T_Metropolitan.
        /// </summary>
        public enum Country
        {
            [System.ComponentModel.Description("America")]
            [Description("America")]
            America = 12,
            [System.ComponentModel.Description("Australia")]
            [Description("Australia")]
            Australia = 9,
            [System.ComponentModel.Description("Austria")]
            [Description("Austria")]
            Austria = 30,
            [System.ComponentModel.Description("Belgium")]
            [Description("Belgium")]
            Belgium = 6,
            [System.ComponentModel.Description("Brazil")]
            [Description("Brazil")]
            Brazil = 16,
            [System.ComponentModel.Description("Bulgaria")]
            [Description("Bulgaria")]
            Bulgaria = 37,
            [System.ComponentModel.Description("China")]
            [Description("China")]
            China = 11,
            [System.ComponentModel.Description("China Max Pressure")]
            [Description("China Max Pressure")]
            China_Max_Pressure = 39,
            [System.ComponentModel.Description("China High Pressure")]
            [Description("China High Pressure")]
            China_High_Pressure = 22,
            [System.ComponentModel.Description("China HD Station")]
            [Description("China HD Station")]
            China_Station = 29,
            [System.ComponentModel.Description("China Special")]
            [Description("China Special")]
            CHNspecial = 253,
            [System.ComponentModel.Description("China Warehouse")]
            [Description("China Warehouse")]
            Warehouse = 33,
            [System.ComponentModel.Description("Chile")]
            [Description("Chile")]
            Chile = 42,
            [System.ComponentModel.Description("Czech")]
            [Description("Czech")]
            Czech = 1,
            [System.ComponentModel.Description("Denmark")]
            [Description("Denmark")]
            Denmark = 5,
            [System.ComponentModel.Description("Germany")]
            [Description("Germany")]
            Germany = 2,
            [System.ComponentModel.Description("France")]
            [Description("France")]
            France = 10,
            [System.ComponentModel.Description("France 50K")]
            [Description("France 50K")]
            France_50KhZ = 23,
            [System.ComponentModel.Description("France 60K")]
            [Description("France 60K")]
            France_60KhZ = 24,
            [System.ComponentModel.Description("G83")]
            [Description("G83")]
            G83Spec = 8,
            /// <summary>
            /// G59_2 sits at 252 among the high values, while G59_3 is 40, so the two are not next
            /// to each other.
            /// </summary>
            [System.ComponentModel.Description("G59")]
            [Description("G59")]
            G59_2 = 252,
            [System.ComponentModel.Description("G.Mainland")]
            [Description("G.Mainland")]
            GreeceMainland = 4,
            [System.ComponentModel.Description("G59_3")]
            [Description("G59_3")]
            G59_3 = 40,
            /// <summary>
            /// Grid_Default_50Hz (32, shown as Grid Default) and Default (254, shown as Default)
            /// are separate members.
            /// </summary>
            [System.ComponentModel.Description("Grid Default")]
            [Description("Grid Default")]
            Grid_Default_50Hz = 32,
            [System.ComponentModel.Description("Holland")]
            [Description("Holland")]
            Holland = 20,
            [System.ComponentModel.Description("Holland 16/20 Amp")]
            [Description("Holland 16/20 Amp")]
            Holland_16_or_20_Amp = 27,
            [System.ComponentModel.Description("India")]
            [Description("India")]
            India = 31,
            [System.ComponentModel.Description("Ireland")]
            [Description("Ireland")]
            Ireland = 35,
            [System.ComponentModel.Description("Italy")]
            [Description("Italy")]
            Italy = 0,
            [System.ComponentModel.Description("Korea")]
            [Description("Korea")]
            Korea = 28,
            [System.ComponentModel.Description("Mauritius")]
            [Description("Mauritius")]
            Mauritius = 19,
            [System.ComponentModel.Description("New Zealand")]
            [Description("New Zealand")]
            New_Zealand = 44,
            [System.ComponentModel.Description("North.Ireland")]
            [Description("North.Ireland")]
            Northern_Ireland = 21,
            [System.ComponentModel.Description("Phillipines")]
            [Description("Phillipines")]
            Phillipines = 34,
            [System.ComponentModel.Description("Poland")]
            [Description("Poland")]
            Poland = 13,
            [System.ComponentModel.Description("Romnia CE")]
            [Description("Romnia CE")]
            RomaniaSpecial = 7,
            [System.ComponentModel.Description("South.Africa")]
            [Description("South.Africa")]
            SouthAfrica = 14,
            [System.ComponentModel.Description("Spain")]
            [Description("Spain")]
            Spain = 3,
            [System.ComponentModel.Description("Sweden")]
            [Description("Sweden")]
            Sweden = 41,
            [System.ComponentModel.Description("Taiwan")]
            [Description("Taiwan")]
            Taiwan = 36,
            [System.ComponentModel.Description("T_Metropolitan")]
            [Description("T_Metropolitan")]
            ThailandM = 17,
            [System.ComponentModel.Description("T_Province")]
            [Description("T_Province")]
            ThailandP = 18,
            [System.ComponentModel.Description("W.Australia")]
            [Description("W.Australia")]
            AustraliaWestern = 50,
            [System.ComponentModel.Description("Default")]
            [Description("Default")]
            Default = 254,
            [System.ComponentModel.Description("Unknown Grid Type")]
            [Description("Unknown Grid Type")]
            Unknown = 255,
            [System.ComponentModel.Description("SPE/AUS L.Voltage")]
            [Description("SPE/AUS L.Voltage")]
            Australia_L = 15,
            [System.ComponentModel.Description("Brazil Low Voltage")]
            [Description("Brazil Low Voltage")]
            Brazil_Low_Voltage = 43,
            [System.ComponentModel.Description("Barbados")]
            [Description("Barbados")]
            Barbados = 38,
            [System.ComponentModel.Description("AUS Ergon")]
            [Description("AUS Ergon")]
            Australia_Ergon = 25,
            [System.ComponentModel.Description("Australia Energex")]
            [Description("Australia Energex")]
            Australia_Energex = 26
        }

        /// <summary>
        /// Values are positions 0 to 15, not DRM numbers, and the names are ordered as text, so
        /// DRM18 comes between DRM1 and DRM2. Casting a DRM number therefore gives the wrong
        /// member: for example, (DREDCommand)2 is DRM18 and shows Normal Operation (reduce reactive
        /// power). DRM0 is 0 and the default, and INACTIVE is 15.
        /// </summary>
        public enum DREDCommand
        {
            [System.ComponentModel.Description("No Charge/No Discharge")]
            [Description("No Charge/No Discharge")]
            DRM0 = 0,
            [System.ComponentModel.Description("Block Charge")]
            [Description("Block Charge")]
            DRM1 = 1,
            [System.ComponentModel.Description("Normal Operation (reduce reactive power)")]
            [Description("Normal Operation (reduce reactive power)")]
            DRM18 = 2,
            [System.ComponentModel.Description("No Discharge")]
            [Description("No Discharge")]
            DRM2 = 3,
            [System.ComponentModel.Description("Normal Operation (increase reactive power)")]
            [Description("Normal Operation (increase reactive power)")]
            DRM24 = 4,
            [System.ComponentModel.Description("Generate Power")]
            [Description("Generate Power")]
            DRM3 = 5,
            [System.ComponentModel.Description("Normal Operation (alter reactive power)")]
            [Description("Normal Operation (alter reactive power)")]
            DRM34 = 6,
            [System.ComponentModel.Description("Intensify Charge")]
            [Description("Intensify Charge")]
            DRM4 = 7,
            [System.ComponentModel.Description("Normal Operation (decrease reactive power)")]
            [Description("Normal Operation (decrease reactive power)")]
            DRM45 = 8,
            [System.ComponentModel.Description("Normal Operation (maximum reactive power)")]
            [Description("Normal Operation (maximum reactive power)")]
            DRM5 = 9,
            [System.ComponentModel.Description("Normal Operation")]
            [Description("Normal Operation")]
            DRM6 = 10,
            [System.ComponentModel.Description("Other Mode")]
            [Description("Other Mode")]
            DRM7 = 11,
            [System.ComponentModel.Description("Supply Maximum Power")]
            [Description("Supply Maximum Power")]
            DRM8 = 12,
            [System.ComponentModel.Description("No Charge/Normal Discharge")]
            [Description("No Charge/Normal Discharge")]
            DRM86 = 13,
            [System.ComponentModel.Description("No Discharge/Normal Charge")]
            [Description("No Discharge/Normal Charge")]
            DRM87 = 14,
            [System.ComponentModel.Description("DRM Function Inactive")]
            [Description("DRM Function Inactive")]
            INACTIVE = 15
        }

        /// <summary>
        /// UNKNOWN is 0 and the default; MOBILE, WIFI, ACCESS_POINT and ETHERNET follow at 1 to 4.
        /// </summary>
        public enum ExternalConnectionType
        {
            [System.ComponentModel.Description("Unknown")]
            [Description("Unknown")]
            UNKNOWN = 0,
            [System.ComponentModel.Description("Mobile/4G")]
            [Description("Mobile/4G")]
            MOBILE = 1,
            [System.ComponentModel.Description("WiFi")]
            [Description("WiFi")]
            WIFI = 2,
            [System.ComponentModel.Description("Access Point")]
            [Description("Access Point")]
            ACCESS_POINT = 3,
            [System.ComponentModel.Description("Wired/Ethernet")]
            [Description("Wired/Ethernet")]
            ETHERNET = 4
        };

        /// <summary>
        /// Generating is 0, so a PVStatusValue that was never set reads as Generating, not
        /// NotGenerating.
        /// </summary>
        public enum PVStatusValue
        {
            [System.ComponentModel.Description("Generating")]
            [Description("Generating")]
            Generating = 0,
            [System.ComponentModel.Description("Not Generating")]
            [Description("Not Generating")]
            NotGenerating = 1
        };

        /// <summary>
        /// Import is 0 and the default; Disconnected is 2 here, unlike the 3 it has in Status and
        /// BatteryStatusValue, and None at 4 is a separate value from Idle at 3.
        /// </summary>
        public enum GridStatusValue
        {
            [System.ComponentModel.Description("Importing")]
            [Description("Importing")]
            Import = 0,
            [System.ComponentModel.Description("Exporting")]
            [Description("Exporting")]
            Export = 1,
            [System.ComponentModel.Description("Disconnected")]
            [Description("Disconnected")]
            Disconnected = 2,
            [System.ComponentModel.Description("Idle")]
            [Description("Idle")]
            Idle = 3,
            [System.ComponentModel.Description("None")]
            [Description("None")]
            None = 4
        };

        /// <summary>
        /// Values start at 0 while the texts count from 1, so Relay3 is 2 and shows Relay 3.
        /// </summary>
        public enum RelayID
        {
            [System.ComponentModel.Description("Relay 1")]
            [Description("Relay 1")]
            Relay1 = 0,
            [System.ComponentModel.Description("Relay 2")]
            [Description("Relay 2")]
            Relay2 = 1,
            [System.ComponentModel.Description("Relay 3")]
            [Description("Relay 3")]
            Relay3 = 2,
            [System.ComponentModel.Description("Relay 4")]
            [Description("Relay 4")]
            Relay4 = 3
        };

        /// <summary>
        /// Auto is 0 and Schedule is 1; On and Off, at 2 and 3, are the manual settings, shown as
        /// Manual: On and Manual: Off.
        /// </summary>
        public enum RelayWorkingMode
        {
            [System.ComponentModel.Description("Auto")]
            [Description("Auto")]
            Auto = 0x0,
            [System.ComponentModel.Description("Schedule")]
            [Description("Schedule")]
            Schedule = 0x1,
            [System.ComponentModel.Description("Manual: On")]
            [Description("Manual: On")]
            On = 0x2,
            [System.ComponentModel.Description("Manual: Off")]
            [Description("Manual: Off")]
            Off = 0x3
        };

        /// <summary>
        /// Values 0 to 11 run without gaps, and Try1 to Try5 are the stages 1 to 5, each with its
        /// own text, so Try3 shows Updating. The aliases after Busy reuse earlier values and have
        /// no Description, so ToString of 0 may give NotUpdating, IDLE or None, and reading the
        /// Description attributes from an alias's field finds none.
        /// </summary>
        public enum UpdateStatus
        {
            [System.ComponentModel.Description("Idle")]
            [Description("Idle")]
            NotUpdating = 0,
            [System.ComponentModel.Description("Preparing")]
            [Description("Preparing")]
            Try1 = 1,
            [System.ComponentModel.Description("Connecting")]
            [Description("Connecting")]
            Try2 = 2,
            [System.ComponentModel.Description("Updating")]
            [Description("Updating")]
            Try3 = 3,
            [System.ComponentModel.Description("Processing")]
            [Description("Processing")]
            Try4 = 4,
            [System.ComponentModel.Description("Rebooting")]
            [Description("Rebooting")]
            Try5 = 5,
            [System.ComponentModel.Description("Finished")]
            [Description("Finished")]
            UpdateFinished = 6,
            [System.ComponentModel.Description("Failed")]
            [Description("Failed")]
            UpdateFailed = 7,
            [System.ComponentModel.Description("Fail: No Ver File in USB")]
            [Description("Fail: No Ver File in USB")]
            UpdateFileNotExist = 8,
            [System.ComponentModel.Description("Timed out")]
            [Description("Timed out")]
            TimedOut = 9,
            [System.ComponentModel.Description("Temporarily invalid")]
            [Description("Temporarily invalid")]
            TemporarilyInvalid = 10,
            [System.ComponentModel.Description("Busy")]
            [Description("Busy")]
            Busy = 11,
            // The app's screens name some stages otherwise.
            IDLE = NotUpdating,
            None = NotUpdating,
            /// <summary>
            /// SYSTEM_RESET equals Try5 (5), ERROR_GENERIC equals UpdateFailed (7) and ERROR_FILE
            /// equals UpdateFileNotExist (8), so a comparison against either name matches the same
            /// value.
            /// </summary>
            SYSTEM_RESET = Try5,
            ERROR_GENERIC = UpdateFailed,
            ERROR_FILE = UpdateFileNotExist
        }
    }
}
