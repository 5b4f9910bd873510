using System;
using System.Threading.Tasks;

namespace ObviVex.App.Extensions
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Awaits the task and hands its failure to onError. The await comes back on the caller's
        /// context, so called from the UI thread, onError runs there.
        /// </summary>
        public static async Task ConfigureAwaitMainThread(this Task task, Action<Exception> onError)
        {
            try
            {
                await task;
            }
            catch (Exception ex)
            {
                onError(ex);
            }
        }
    }
}
