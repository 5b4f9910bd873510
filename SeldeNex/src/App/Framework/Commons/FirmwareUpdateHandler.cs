/*
 * Runs a firmware update through the delegate stored in OnStartFirmwareUpdate. StartFirmwareUpdate
 * sets the ConfigData updating flag and pauses the hardware status background updates. It then
 * runs the delegate on a worker thread. A true result raises OnWaitSystemReady and then
 * OnFirmwareUpdateSucc. A false result, no delegate, or an exception raises OnFirmwareUpdateFail
 * instead. In both cases background updates resume before the events fire, and the events are
 * raised on the worker thread with a null sender.
 */
using SeldeNex.App.AppData;
using System;
using System.Threading.Tasks;

namespace SeldeNex.App.Framework.Commons
{
    public static class FirmwareUpdateHandler
    {
        // firmware Update
        public static event EventHandler<EventArgs> OnWaitSystemReady;
        public static event EventHandler<EventArgs> OnFirmwareUpdateSucc;
        public static event EventHandler<EventArgs> OnFirmwareUpdateFail;
        public static Func<Task<bool>> OnStartFirmwareUpdate;
        public static async void StartFirmwareUpdate()
        {
            // A call made while the flag is set returns at once and raises no event.
            if (ConfigData.Instance.IsUpdatingFirmware == false)
            {
                ConfigData.Instance.IsUpdatingFirmware = true;

                HardwareStatusHandler.Instance.PauseBackgroundUpdate();

                await Task.Run(() =>
                {
                    bool firmware_status_update = false;
                    try
                    {
                        // .Result blocks the worker thread until the delegate's task ends; if no
                        // delegate is set, the update counts as failed.
                        if (OnStartFirmwareUpdate != null)
                            firmware_status_update = OnStartFirmwareUpdate().Result;
                    }
                    catch (Exception)
                    {
                        firmware_status_update = false;
                    }

                    if (firmware_status_update == true)
                    {
                        HardwareStatusHandler.Instance.ContinueBackgroundUpdate();
                        
                        OnWaitSystemReady?.Invoke(null, new EventArgs());
                        OnFirmwareUpdateSucc?.Invoke(null, new EventArgs());
                    }
                    else
                    {
                        HardwareStatusHandler.Instance.ContinueBackgroundUpdate();

                        OnFirmwareUpdateFail?.Invoke(null, new EventArgs());
                    }
                });

                // The flag is cleared only after the events have been raised, so handlers still
                // see it set.
                ConfigData.Instance.IsUpdatingFirmware = false;
            }
        }
    }
}
