/*
 * Builds a fixed set of string lists once, for drop-down style choices: countries, battery types,
 * manufacturers and models, capacities, fan modes, date and time parts, load and inverter modes,
 * network settings and power factor states. The constructor fills every list, and the getters then
 * hand back the stored list objects themselves, so any change a caller makes is seen by every
 * later caller. Most code reaches the lists through the lazily created shared Instance. Two reset
 * methods refill the battery type and manufacturer lists in place. The country getter for firmware
 * filters the country list based on a firmware code and a version string.
 */
using System;
using System.Collections.Generic;
using SeldeNex.Enums;

namespace SeldeNex.App.Status
{
	public class ListDataGenerator
	{
		/// <summary>
		/// Shared instance, created on the first read of Instance and reused after that.
		/// </summary>
		static ListDataGenerator _instance;
        #region Private variables.
        private List<string> m_listCountryList;
        private List<string> m_listBatteryTypeList;
        private List<string> m_listBatteryManufacturers;
        /// <summary>
        /// Maps a manufacturer name to its model names; GetBatteryModelList reads it by exact key.
        /// </summary>
        private Dictionary<string, List<string>> m_dicBatteryModels;
        /// <summary>
        /// Holds capacities from 50 Ah to 250 Ah in 10 Ah steps, formatted as text such as "120
        /// Ah".
        /// </summary>
        private List<string> m_listBatteryCapacityList;
        private List<string> m_listBatteryFanSettingList;

        /// <summary>
        /// Holds the current year and the nine following years, fixed when the instance is built,
        /// so a long-lived instance does not move forward when the year changes.
        /// </summary>
        private List<string> m_listYearList;
        private List<string> m_listMonthList;
        private List<string> m_listDayList;
        /// <summary>
        /// Holds quarter-hour times from "0:00" to "23:45"; the hour is not zero-padded but the
        /// minutes are.
        /// </summary>
        private List<string> m_listTimeList;
        private List<string> m_listHourList;
        private List<string> m_listMinuteList;

        private List<string> m_listDloadTypeList_Relay;
        private List<string> m_listDloadTypeList_IoT;

        /// <summary>
        /// Holds "Set" and "Schedule", which choose between the set lists and the schedule lists
        /// below.
        /// </summary>
        private List<string> m_listInverterModeTypeList;

        // Lists for the set mode.
        private List<string> m_listInverterModeSetList;
        /// <summary>
        /// Lines up index by index with m_listInverterModeSetList, so entry i here is the readable
        /// label for value i there (for example "Charge Battery" for "ChargeBattery").
        /// </summary>
        private List<string> m_listInverterModeSetDisplayList;

        // Lists for the schedule mode.
        private List<string> m_listInverterModeScheduleList;
        /// <summary>
        /// Lines up index by index with m_listInverterModeScheduleList in the same way; both lists
        /// hold two entries.
        /// </summary>
        private List<string> m_listInverterModeScheduleDisplayList;

        private List<string> m_listMobileNetworkProvider;
        /// <summary>
        /// Holds one profile string, in the same position as the single provider name.
        /// </summary>
        private List<string> m_listMobileNetworkProviderProfile;

        private List<string> m_listPowerFactorState;
        #endregion


        #region Singleton members.
        /// <summary>
        /// Creates the instance on the first call and returns the same object after that; the
        /// constructor stays public, so code that calls new gets a separate set of lists.
        /// </summary>
        public static ListDataGenerator Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ListDataGenerator();
                }
                return _instance;
            }
        }

        public ListDataGenerator()
        {
            //Create List for Country
            List<string> listRemoveCountry = new List<string>() { 
                SystemStatusEnums.Country.G59_2.ToString(),
                SystemStatusEnums.Country.CHNspecial.ToString(),
                SystemStatusEnums.Country.Default.ToString(),
                SystemStatusEnums.Country.Unknown.ToString()
            };
            // Enum.GetNames returns the names in the order of their underlying values. Except then
            // drops the four excluded names, keeps the first-seen order and would also merge
            // repeated names.
            m_listCountryList = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Except(Enum.GetNames(typeof(SystemStatusEnums.Country)), listRemoveCountry));

            //Create List for Battery Type.
            m_listBatteryTypeList = new List<string>();
            m_listBatteryTypeList.Add(BattType.AquionAspen48S2_2.ToString());
            m_listBatteryTypeList.Add(BattType.AquionS20P.ToString());
            m_listBatteryTypeList.Add(BattType.AquionS30.ToString());
            m_listBatteryTypeList.Add(BattType.Lead_Acid_Flooded.ToString());
            m_listBatteryTypeList.Add(BattType.Lead_Acid_Sealed.ToString());
            m_listBatteryTypeList.Add(BattType.SimpliPHi_2_6.ToString());
            m_listBatteryTypeList.Add(BattType.SimpliPHi_3_4.ToString());
            m_listBatteryTypeList.Add(BattType.Custom.ToString());
            m_listBatteryTypeList.Add(BattType.None.ToString());

            //Create List for Battery Manufacturer.
            m_listBatteryManufacturers = new List<string>();
            m_listBatteryManufacturers.Add(BatteryManufacturer.Aquion.ToString());
            m_listBatteryManufacturers.Add(BatteryManufacturer.LeadAcid.ToString());
            m_listBatteryManufacturers.Add(BatteryManufacturer.SimpliPHi.ToString());
            m_listBatteryManufacturers.Add(BatteryManufacturer.Custom.ToString());
            m_listBatteryManufacturers.Add(BatteryManufacturer.None.ToString());
            m_listBatteryManufacturers.Add(BatteryManufacturer.Unknown.ToString());


            // Dictionary.Add throws if a key is added twice, so each manufacturer may appear only
            // once below; some keys here are not in the starting manufacturer list.
            m_dicBatteryModels = new Dictionary<string, List<string>>();
            m_dicBatteryModels.Add(BatteryManufacturer.Aquion.ToString(), new List<string>()
            {
                BatteryModel.Aquion_Aspen_48S_2_2.ToString(),
                BatteryModel.Aquion_S20P.ToString(),
                BatteryModel.Aquion_S30.ToString()
            });

            m_dicBatteryModels.Add(BatteryManufacturer.LeadAcid.ToString(), new List<string>()
            {
                BatteryModel.LeadAcid_Flooded.ToString(),
                BatteryModel.LeadAcid_Sealed.ToString()
            });

            m_dicBatteryModels.Add(BatteryManufacturer.SimpliPHi.ToString(), new List<string>()
            {
                BatteryModel.SimpliPHi_2_6.ToString(),
                BatteryModel.SimpliPHi_3_4.ToString()
            });

            m_dicBatteryModels.Add(BatteryManufacturer.Custom.ToString(), new List<string>()
            {
                BatteryModel.Custom.ToString()
            });

            m_dicBatteryModels.Add(BatteryManufacturer.Unknown.ToString(), new List<string>()
            {
                BatteryModel.Unknown.ToString()
                });

            m_dicBatteryModels.Add(BatteryManufacturer.None.ToString(), new List<string>()
            {
                BatteryModel.None.ToString()
                });

            m_dicBatteryModels.Add(BatteryManufacturer.LG.ToString(), new List<string>()
            {
                BatteryModel.LG_RESU_3_3.ToString(),
                BatteryModel.LG_RESU_6_4Ex.ToString(),
                BatteryModel.LG_RESU_6_5.ToString(),
                BatteryModel.LG_RESU_10.ToString(),
                BatteryModel.LG_RESU_Plus.ToString(),
                BatteryModel.LG_M48063P3S.ToString(),
                BatteryModel.LG_M48126P3S.ToString()
            });

            m_dicBatteryModels.Add(BatteryManufacturer.Pylon.ToString(), new List<string>()
            {
                BatteryModel.Pylon_US2000A.ToString(),
                BatteryModel.Pylon_US2000B.ToString(),
                BatteryModel.Pylon_US2000BPlus.ToString(),
                BatteryModel.Pylon_US3000A.ToString(),
                BatteryModel.Pylon_US3000B.ToString()
            });

            m_dicBatteryModels.Add(BatteryManufacturer.Redflow.ToString(), new List<string>()
            {
                BatteryModel.Redflow_V1.ToString()
            });

            //Create List for Battery Capacity.
            m_listBatteryCapacityList = new List<string>();
            // Runs 21 times, for i from 0 to 20, which gives 50 + 0*10 = 50 up to 50 + 20*10 =
            // 250.
            for(int i = 0; i < 21; i++)
            {
                m_listBatteryCapacityList.Add(string.Format("{0} Ah", 50 + (i * 10)));
            }

            //Create List for Battery Fan Settings.
            m_listBatteryFanSettingList = new List<string>();
            m_listBatteryFanSettingList.Add(FanMode.Auto.ToString());
            m_listBatteryFanSettingList.Add(FanMode.On.ToString());
            m_listBatteryFanSettingList.Add(FanMode.Off.ToString());

            m_listYearList = new List<string>();
            m_listMonthList = new List<string>();
            m_listDayList = new List<string>();

            // DateTime.Now is read only once, here, so the year list reflects the moment of
            // construction.
            int ncurrYear = DateTime.Now.Year;
            for (int i = 0; i < 10; i++)
            {
                m_listYearList.Add((ncurrYear + i).ToString());
            }

            for (int i = 1; i < 13; i++)
            {
                m_listMonthList.Add(i.ToString());
            }

            for (int i = 1; i < 32; i++)
            {
                m_listDayList.Add(i.ToString());
            }

            m_listTimeList = new List<string>();
            m_listHourList = new List<string>();
            m_listMinuteList = new List<string>();

            int nhourDivison = 24;
            int nminDivison = 4;
            // 60 / 4 = 15, so each hour gets four entries, at minutes 0, 15, 30 and 45.
            int nminInterval = 60 / nminDivison;

            for (int i = 0; i < nhourDivison; i++)
            {
                for (int j = 0; j < nminDivison; j++)
                {
                    // Gives 24 * 4 = 96 entries; for example i = 9 and j = 3 produce "9:45".
                    m_listTimeList.Add(string.Format("{0}:{1}", i, (j * nminInterval).ToString("00")));
                }
            }


            // Hours are unpadded ("0" to "23"), while the minute list below uses two digits ("00"
            // to "59").
            for (int i = 0; i < 24; i++)
            {
                m_listHourList.Add(i.ToString());
            }

            for (int i = 0; i < 60; i++)
            {
                m_listMinuteList.Add(i.ToString("00"));
            }


            // The IoT and relay load lists hold the same three values but are separate objects, so
            // changing one does not affect the other.
            m_listDloadTypeList_IoT = new List<string>();
            m_listDloadTypeList_IoT.Add("Schedule");
            m_listDloadTypeList_IoT.Add("On");
            m_listDloadTypeList_IoT.Add("Off");

            m_listDloadTypeList_Relay = new List<string>();
            m_listDloadTypeList_Relay.Add("Schedule");
            m_listDloadTypeList_Relay.Add("On");
            m_listDloadTypeList_Relay.Add("Off");

            m_listInverterModeTypeList = new List<string>();
            m_listInverterModeTypeList.Add("Set");
            m_listInverterModeTypeList.Add("Schedule");

            // These are the stored values for set mode; the display list below holds the matching
            // labels.
            m_listInverterModeSetList = new List<string>();
            m_listInverterModeSetList.Add("Auto");
            m_listInverterModeSetList.Add("ChargeBattery");
            m_listInverterModeSetList.Add("DischargeBattery");

            m_listInverterModeSetDisplayList = new List<string>();
            m_listInverterModeSetDisplayList.Add("Auto");
            m_listInverterModeSetDisplayList.Add("Charge Battery");
            m_listInverterModeSetDisplayList.Add("Discharge Battery");

            m_listInverterModeScheduleList = new List<string>();
            m_listInverterModeScheduleList.Add("ChargeBattery");
            m_listInverterModeScheduleList.Add("DischargeBattery");

			m_listInverterModeScheduleDisplayList = new List<string>();
            m_listInverterModeScheduleDisplayList.Add("Charge Battery");
            m_listInverterModeScheduleDisplayList.Add("Discharge Battery");

            // The provider list holds one entry, and its profile list holds the matching single
            // entry.
            m_listMobileNetworkProvider = new List<string>()
            {
                "Telstra"
            };

            m_listMobileNetworkProviderProfile = new List<string>()
            {
                "telstra.internet"
            };

            // Holds the two power factor states in the order "Leading", "Lagging".
            m_listPowerFactorState = new List<string>()
            {
                "Leading",
                "Lagging"
            };
        }
        #endregion

        #region Public data access methods.

        /// <summary>
        /// Returns the full filtered country list as a shared object, not a copy.
        /// </summary>
        public List<string> GetCountryList()
        {
            return m_listCountryList;
        }

        public List<string> GetCompatibleCountriesForFirmware(string firmware, string rossVersionString)
        {
            // Membership is an exact, case-sensitive string match on the firmware code.
            var firmwareThatSupportsAllCountries = new List<string> { "06", "06T", "07A", "07B", "07C", "12121", "11110", "11111", "11112", "12121", "12122" };
            Version rossVersionObject;

            // Strips the prefix and spaces and turns commas into dots; for example "ROSS v1,5,18"
            // becomes "1.5.18". A value such as "1.5" parses too, while a single number like "2"
            // does not parse.
            if (Version.TryParse(rossVersionString.Replace("ROSS v", "").Replace(",", ".").Replace(" ", ""), out rossVersionObject))
            {
                var v = new Version(1, 5, 17, 0);

                if (rossVersionObject > v
                    && !string.IsNullOrEmpty(firmware)
                    && firmwareThatSupportsAllCountries.Contains(firmware))
                {
                    // This branch returns the shared stored list itself, not a copy.
                    return m_listCountryList;
                }
            }

            // Builds a new list, so callers may change this result without affecting the stored
            // country list.
            return System.Linq.Enumerable.ToList(
                System.Linq.Enumerable.Where(m_listCountryList,
                    new Func<string, bool>(country => country != SystemStatusEnums.Country.AustraliaWestern.ToString())
                )
            );
        }

        public List<string> GetBatteryTypeList()
        {
            return m_listBatteryTypeList;
        }

        /// <summary>
        /// Clears the list and refills it in place, so callers that already hold the list see the
        /// new contents; the result matches the constructor's order.
        /// </summary>
        public void ResetBatteryTypeList()
        {
            m_listBatteryTypeList.Clear();
            m_listBatteryTypeList.Add(BattType.AquionAspen48S2_2.ToString());
            m_listBatteryTypeList.Add(BattType.AquionS20P.ToString());
            m_listBatteryTypeList.Add(BattType.AquionS30.ToString());
            m_listBatteryTypeList.Add(BattType.Lead_Acid_Flooded.ToString());
            m_listBatteryTypeList.Add(BattType.Lead_Acid_Sealed.ToString());
            m_listBatteryTypeList.Add(BattType.SimpliPHi_2_6.ToString());
            m_listBatteryTypeList.Add(BattType.SimpliPHi_3_4.ToString());
            m_listBatteryTypeList.Add(BattType.Custom.ToString());
            m_listBatteryTypeList.Add(BattType.None.ToString());
        }

        /// <summary>
        /// Returns the stored list, so its contents depend on whether ResetBatteryManufacturerList
        /// has already run.
        /// </summary>
        public List<string> GetBatteryManufacturerList()
        {
            return m_listBatteryManufacturers;
        }

        /// <summary>
        /// Refills the list in place with a different set from the constructor's: two manufacturers
        /// are added at the front and Unknown is left out. Callers that hold the list see the
        /// change.
        /// </summary>
        public void ResetBatteryManufacturerList()
        {
            m_listBatteryManufacturers.Clear();
            m_listBatteryManufacturers.Add(BatteryManufacturer.Pylon.ToString());
            m_listBatteryManufacturers.Add(BatteryManufacturer.LG.ToString());
            m_listBatteryManufacturers.Add(BatteryManufacturer.Aquion.ToString());
            m_listBatteryManufacturers.Add(BatteryManufacturer.LeadAcid.ToString());
            m_listBatteryManufacturers.Add(BatteryManufacturer.SimpliPHi.ToString());
            m_listBatteryManufacturers.Add(BatteryManufacturer.Custom.ToString());
            m_listBatteryManufacturers.Add(BatteryManufacturer.None.ToString());
        }

        /// <summary>
        /// Keys are matched exactly and case-sensitively; a null manufacturer makes ContainsKey
        /// throw ArgumentNullException.
        /// </summary>
        public List<string> GetBatteryModelList(string manufacturer)
        {
            if (m_dicBatteryModels.ContainsKey(manufacturer))
            {
                return m_dicBatteryModels[manufacturer];
            }

            // For an unknown manufacturer, returns a new empty list rather than null, so callers
            // can bind or loop over the result without checking it.
            return new List<string>();
        }

        public List<string> GetBatteryCapacityList()
        {
            return m_listBatteryCapacityList;
        }

        public List<string> GetBatteryFanSettingList()
        {
            return m_listBatteryFanSettingList;
        }

        /// <summary>
        /// Returns the years captured at construction, starting with that year.
        /// </summary>
        public List<string> GetYearList()
        {
            return m_listYearList;
        }

        public List<string> GetMonthList()
        {
            return m_listMonthList;
        }

        public List<string> GetDayList()
        {
            return m_listDayList;
        }

        /// <summary>
        /// Returns the 96 quarter-hour entries; an exact time to the minute comes from combining
        /// the hour and minute lists instead.
        /// </summary>
        public List<string> GetTimeList()
        {
            return m_listTimeList;
        }

        public List<string> GetHourList()
        {
            return m_listHourList;
        }

        public List<string> GetMinuteList()
        {
            return m_listMinuteList;
        }

        public List<string> GetDloadTypeList_Relay()
        {
            return m_listDloadTypeList_Relay;
        }

        public List<string> GetDloadTypeList_IoTDevice()
        {
            return m_listDloadTypeList_IoT;
        }

        /// <summary>
        /// Values to store or send; show GetInverterModeDisplayList_Set to the user and map between
        /// the two lists by index.
        /// </summary>
        public List<string> GetInverterModeList_Set()
        {
            return m_listInverterModeSetList;
        }

        public List<string> GetInverterModeDisplayList_Set()
        {
            return m_listInverterModeSetDisplayList;
        }
        
        /// <summary>
        /// Same pairing by index as the set lists, with GetInverterModeDisplayList_Schedule holding
        /// the labels.
        /// </summary>
        public List<string> GetInverterModeList_Schedule()
        {
            return m_listInverterModeScheduleList;
        }

        public List<string> GetInverterModeDisplayList_Schedule()
        {
            return m_listInverterModeScheduleDisplayList;
        }


        public List<string> GetInverterModeTypeList()
        {
            return m_listInverterModeTypeList;
        }

        /// <summary>
        /// Entry i here pairs with entry i of GetMobileNetworkProviderProfileList.
        /// </summary>
        public List<string> GetMobileNetworkProviderList()
        {
            return m_listMobileNetworkProvider;
        }

        public List<string> GetMobileNetworkProviderProfileList()
        {
            return m_listMobileNetworkProviderProfile;
        }

        /// <summary>
        /// Returns the two-entry list shared by all callers.
        /// </summary>
        public List<string> GetPowerFactorState()
        {
            return m_listPowerFactorState;
        }
        #endregion
    }
}
