using System;
using System.Threading;
using System.Threading.Tasks;
using SeldeNex.App.Exceptions;

namespace SeldeNex.App.Framework.Commons
{
    public static class HardwareStatusUISyncHandler
    {
        static int s_sync_interval_ms = 1000;
        static CancellationTokenSource s_cancel_source = null;

        /// <summary>
        /// Every second, calls ui_func on a thread-pool thread until StopSyncToUI cancels it or
        /// ui_func throws.
        /// </summary>
        public static async void StartSyncToUI(Action ui_func)
        {
            s_cancel_source = new CancellationTokenSource();
            await Task.Run(async () =>
            {
                // The loop keeps its own source, so a later StartSyncToUI that replaces
                // s_cancel_source leaves this loop running, and StopSyncToUI then cancels only the
                // newest loop.
                var loop_cancel_source = s_cancel_source;
                do
                {
                    try
                    {
                        await Task.Delay(s_sync_interval_ms, loop_cancel_source.Token);

                        // Rechecked after the delay so that a cancel arriving just as the delay
                        // ends skips the call.
                        if (ui_func != null && loop_cancel_source.IsCancellationRequested == false)
                        {
                            ui_func();
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        break;
                    }
                    catch (Exception e)
                    {
                        LowLevelExceptionHandler.HandleException(e, nameof(StartSyncToUI), nameof(HardwareStatusUISyncHandler), nameof(App));
                        break;
                    }

                }
                while (true);
            });
        }

        /// <summary>
        /// Must follow StartSyncToUI, because s_cancel_source stays null until the first start.
        /// </summary>
        public static void StopSyncToUI()
        {
            s_cancel_source.Cancel();
        }
    }
}
