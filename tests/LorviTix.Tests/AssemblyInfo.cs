using System.Runtime.CompilerServices;
using System.Threading;
using Xunit;

// The app's state (ConfigData, PINHandler, the status poller) is static, as on the phone: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LorviTix.Tests
{
    internal static class ThreadPoolSetup
    {
        /// <summary>
        /// The LAN sweep holds a pool thread for each address and port of lan0's /24 while it
        /// probes them, and the device stand-in answers on the same pool in this process: the
        /// pool starts with enough threads that the device answers as a device of its own would.
        /// </summary>
        [ModuleInitializer]
        internal static void Start()
        {
            ThreadPool.GetMinThreads(out int workers, out int io);
            ThreadPool.SetMinThreads(1100, io);
        }
    }
}
