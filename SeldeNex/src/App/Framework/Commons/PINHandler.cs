/*
 * Coordinates PIN handling for socket messages. AppendPIN stamps the current PIN on outgoing
 * messages, and CheckPIN classifies a device reply. For NoPIN, IncorrectPIN and PINError replies,
 * the first caller takes a shared lock and invokes the matching callback registered through the
 * SetCallback methods. Every such caller then polls until ReleasePINCheckLock clears the lock, or
 * until CancelCurrentPINSession cancels the shared token, which yields CANCEL_SESSION. Any other
 * reply clears the lock and passes, which resets the wrong PIN count.
 */
using SeldeNex.App.AppData;
using SeldeNex.App.Status;
using SeldeNex.SocketConnections;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace SeldeNex.App.Framework.Commons
{
    public static class PINHandler
    {
        public enum PINCheckResult
        {
            PASS,
            RESEND_MESSAGE,
            ERROR,
            CANCEL_SESSION
        }

        public static string CurrentPIN { get; set; } = string.Empty;
        public static bool SetupPINLater { get; set; } = true;

        public static readonly int s_max_incorrect_pin_try_allow = 10;
        public static readonly int s_incorrect_pin_lock_time_in_minute = 5;

        private static int IncorrectPINInputCount { get; set; } = 0;
        public static bool LockScreenIncorrectPIN
        {
            get
            {
                // Each read records one wrong PIN. With the limit of 10, the eleventh read returns
                // true and restarts the count at zero, so reading this property has a side effect.
                if (++IncorrectPINInputCount > s_max_incorrect_pin_try_allow)
                {
                    IncorrectPINInputCount = 0;
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        private static object _lock = new object();
        private static bool s_process_locked = false;
        private static bool Locked
        {
            get => s_process_locked;
            set
            {
                lock (_lock)
                {
                    s_process_locked = value;
                }
            }
        }

        /// <summary>
        /// Sets the lock; false when another call holds it already, so its user is being asked.
        /// </summary>
        private static bool TakeLock()
        {
            lock (_lock)
            {
                bool taken = !s_process_locked;
                s_process_locked = true;
                return taken;
            }
        }

        private static CancellationTokenSource m_cancelToken;
        public static void CancelCurrentPINSession()
        {
            try
            {
                // Cancelling wakes every CheckPIN waiting in its delay. Any exception from Cancel,
                // such as one from an already disposed source, is swallowed here.
                if (m_cancelToken != null)
                    m_cancelToken.Cancel();
            }
            catch { 

            }
        }

        public static void ReleasePINCheckLock()
        {
            try
            {
                Locked = false;
            }
            catch (Exception e)
            {
                LowLevelExceptionHandler.HandleException(e, nameof(ReleasePINCheckLock), nameof(PINHandler), nameof(Commons));
                s_process_locked = false;
            }
        }

        /// <summary>
        /// These are invoked by CheckPIN. Each setter replaces the previous callback, and an unset
        /// callback is simply skipped.
        /// </summary>
        private static Action cb_nopin_func;
        private static Action<int> cb_incorrectpin_func;
        private static Action cb_pinerror_func;
        public static void SetCallback_NoPIN(Action cb_func)
        {
            cb_nopin_func = cb_func;
        }

        public static void SetCallback_IncorrectPIN(Action<int> cb_func)
        {
            cb_incorrectpin_func = cb_func;
        }

        public static void SetCallback_PINError(Action cb_func)
        {
            cb_pinerror_func = cb_func;
        }

        /// <summary>
        /// Stamps the current PIN on an outgoing message, with SetupPINLater from ConfigData, which
        /// the app sets (a new device clears it, "set up later" sets it).
        /// </summary>
        public static void AppendPIN(SocketConnectionMessage message)
        {
            try
            {
                // An existing PINInfo is updated in place rather than replaced.
                if (message.PINInfo == null)
                {
                    message.PINInfo = new PINInfo
                    {
                        CurrentPIN = CurrentPIN,
                        SetPINLater = ConfigData.Instance.SetupPINLater,
                    };
                }
                else
                {
                    message.PINInfo.CurrentPIN = CurrentPIN;
                    message.PINInfo.SetPINLater = ConfigData.Instance.SetupPINLater;
                }
            }
            catch (Exception e)
            {
                LowLevelExceptionHandler.HandleException(e, nameof(AppendPIN), nameof(PINHandler), nameof(Commons));
            }
        }

        public static void ResetIncorrectPINCount()
        {
            IncorrectPINInputCount = 0;
        }

        public static async Task<PINCheckResult> CheckPIN(SocketConnectionMessage message)
        {
            try
            {
                // One token source is shared by all calls and lives until a cancellation, which
                // disposes it and sets it to null; one cancelled while no call waited is replaced.
                if (m_cancelToken == null || m_cancelToken.IsCancellationRequested)
                    m_cancelToken = new CancellationTokenSource();

                PINCheckResult result = PINCheckResult.PASS;
                #region check error
                switch (message.CMD)
                {
                    // Only the call that takes the lock asks the user; another that gets the same
                    // reply meanwhile waits for that answer, so one wrong PIN counts once.
                    case SocketConnectionCMD.NoPIN:
                        if (TakeLock())
                            cb_nopin_func?.Invoke();
                        result = PINCheckResult.RESEND_MESSAGE;
                        break;
                    case SocketConnectionCMD.IncorrectPIN:
                        // The callback receives the count of wrong PINs recorded so far through
                        // LockScreenIncorrectPIN; this reply itself does not add to it.
                        if (TakeLock())
                            cb_incorrectpin_func?.Invoke(IncorrectPINInputCount);
                        result = PINCheckResult.RESEND_MESSAGE;
                        break;
                    case SocketConnectionCMD.PINError:
                        if (TakeLock())
                            cb_pinerror_func?.Invoke();
                        // PINError still waits for the lock to be released before returning ERROR.
                        result = PINCheckResult.ERROR;
                        break;
                    default:
                        // Any other reply ends a pending prompt, so other callers still polling
                        // for it leave their loop with their own result.
                        Locked = false;
                        break;
                }
                #endregion

                // Polls once a second instead of being signalled, so a release is noticed up to a
                // second late. A cancel ends the delay at once with OperationCanceledException.
                while (Locked)
                    await Task.Delay(1000, m_cancelToken.Token);

                // Covers a cancel that arrives while the lock was already clear, when no delay ran
                // to observe it.
                if (m_cancelToken.Token.IsCancellationRequested)
                    m_cancelToken.Token.ThrowIfCancellationRequested();

                // Only a passing reply clears the wrong PIN count.
                if (result == PINCheckResult.PASS)
                    ResetIncorrectPINCount();

                return result;
            }
            catch (OperationCanceledException)
            {
                Locked = false;
                // Exchange lets only one of several cancelled callers dispose the source; later
                // callers see null, and the next CheckPIN creates a fresh source.
                Interlocked.Exchange(ref m_cancelToken, null)?.Dispose();

                return PINCheckResult.CANCEL_SESSION;
            }
            catch (Exception e)
            {
                // Other failures, such as a null message, are reported and returned as ERROR.
                LowLevelExceptionHandler.HandleException(e, nameof(CheckPIN), nameof(PINHandler), nameof(Commons));
                return PINCheckResult.ERROR;
            }
        }
    }
}
