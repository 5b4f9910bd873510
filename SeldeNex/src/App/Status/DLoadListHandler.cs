/*
 * Keeps, in one lazily created shared instance, the names and IDs of relays and IoT devices that
 * are not disconnected, rebuilt from a SystemStatus snapshot. Each update method fills fresh lists
 * and then replaces the stored ones, and the getters hand back those stored list objects. Until an
 * update has run, every list is empty. GetTotalDLoadSize adds the two name counts.
 */
using System;
using System.Collections.Generic;

namespace SeldeNex.App.Status
{
	public class DLoadListHandler
	{
		private static DLoadListHandler _instance;

		private List<string> m_listRelayList;
		private List<string> m_listRelayIDList;
		private List<string> m_listIoTDeviceList;
		private List<string> m_listIoTIDList;


		private static DLoadListHandler Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new DLoadListHandler();
				}

				return _instance;
			}
		}

		private DLoadListHandler()
		{
			m_listRelayList = new List<string>();
			m_listRelayIDList = new List<string>();
			m_listIoTDeviceList = new List<string>();
			m_listIoTIDList = new List<string>();
		}

		public static void UpdateRelayList(SystemStatus status)
		{
			// Fresh lists are built and swapped in rather than edited, so a list a caller got
			// earlier keeps its old contents after an update.
			List<string> nameList = new List<string>();
			List<string> idList = new List<string>();
			try
			{
				if (status.Relays != null)
				{
					// Populate the lists
					for (int i = 0; i < status.Relays.Count; i++)
					{
						// Names and IDs are added in pairs, so index i matches in both lists;
						// three relays with one Disconnected give two entries each.
						if (status.Relays[i].Status != SeldeNex.Enums.SystemStatusEnums.Status.Disconnected)
						{
							nameList.Add(status.Relays[i].Name);
							idList.Add(status.Relays[i].ID.ToString());
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Clearing on any failure, including a null status, stores empty lists instead of
				// a partial, unpaired set.
				nameList.Clear();
				idList.Clear();

				LowLevelExceptionHandler.HandleException(ex, "UpdateRelayList", "DLoadListHandler", "App");
			}

			// The swap runs after the catch, so a failed update still replaces the previous lists
			// with empty ones.
			Instance.m_listRelayList = nameList;
			Instance.m_listRelayIDList = idList;
		}

		public static List<string> GetRelayList() { return Instance.m_listRelayList; }
		public static List<string> GetRelayIDList() { return Instance.m_listRelayIDList; }

		public static void UpdateIoTDeviceList(SystemStatus status)
		{
			List<string> nameList = new List<string>();
			List<string> idList = new List<string>();
			try
			{
				if (status.IoTDevices != null)
				{
					// Populate the lists
					for (int i = 0; i < status.IoTDevices.Count; i++)
					{
						if (status.IoTDevices[i].Status != SeldeNex.Enums.SystemStatusEnums.Status.Disconnected)
						{
							nameList.Add(status.IoTDevices[i].Name);
							idList.Add(status.IoTDevices[i].ID);
						}
					}
				}
			}
			catch (Exception ex)
			{
				nameList.Clear();
				idList.Clear();

				LowLevelExceptionHandler.HandleException(ex, "UpdateIoTDeviceList", "DLoadListHandler", "Status");
			}

			Instance.m_listIoTIDList = idList;
			Instance.m_listIoTDeviceList = nameList;
		}

		public static List<string> GetIoTDeviceList() { return Instance.m_listIoTDeviceList; }
		public static List<string> GetIoTDeviceIDList() { return Instance.m_listIoTIDList; }

		// This is used for the progress bar (dload).
		// We want to know how much data we are loading (and are expecting to get as a response)
		public static int GetTotalDLoadSize()
		{
			// For two connected relays and three connected devices this returns 5.
			return Instance.m_listIoTDeviceList.Count + Instance.m_listRelayList.Count;
		}
	}
}
