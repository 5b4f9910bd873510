// Stands in for Android (Mono.Android): the main looper, its UI thread, Handler, Bundle and Build.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Android.OS
{
    /// <summary>
    /// The main looper runs its own thread (the UI thread). Work posted to it runs there in order,
    /// delayed work when due; a SynchronizationContext on that thread brings awaits back to it.
    /// </summary>
    public sealed class Looper : Java.Lang.Object
    {
        static readonly object s_lock = new object();
        static Looper s_main;

        readonly object m_gate = new object();
        readonly List<(long Due, long Seq, Action Work)> m_queue = new List<(long, long, Action)>();
        long m_seq;
        readonly Thread m_thread;

        /// <summary>Called with an exception that escaped work on the UI thread (the app would crash).</summary>
        internal static Action<Exception> UncaughtException;

        Looper()
        {
            m_thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            m_thread.Start();
        }

        public static Looper MainLooper
        {
            get
            {
                lock (s_lock)
                {
                    // Created lazily on first use with its own background thread named main,
                    // unlike Android, where the framework prepares the main looper on the
                    // process's main thread before app code runs.
                    return s_main ?? (s_main = new Looper());
                }
            }
        }

        internal bool IsCurrentThread => Thread.CurrentThread == m_thread;

        /// <summary>Only the UI thread has a looper here: what needs one throws elsewhere, as on Android.</summary>
        internal static void CheckLooperThread()
        {
            if (!MainLooper.IsCurrentThread)
            {
                throw new Android.Util.AndroidRuntimeException("Can't create handler inside thread that has not called Looper.prepare()");
            }
        }

        internal void Post(Action work, int delayMillis = 0)
        {
            lock (m_gate)
            {
                m_queue.Add((Environment.TickCount64 + delayMillis, m_seq++, work));
                Monitor.PulseAll(m_gate);
            }
        }

        /// <summary>Whether work is queued that is due now.</summary>
        internal bool HasWorkDue
        {
            get
            {
                lock (m_gate)
                {
                    long now = Environment.TickCount64;
                    return m_queue.Any(w => w.Due <= now);
                }
            }
        }

        /// <summary>Runs the function on the UI thread and waits for it, including the work it posts
        /// without delay before returning.</summary>
        internal T Invoke<T>(Func<T> func, int timeoutMillis)
        {
            if (IsCurrentThread)
            {
                return func();
            }
            T result = default(T);
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try { result = func(); }
                    catch (Exception e) { error = e; }
                    // the marker runs after what func posted for now
                    Post(() => done.Set());
                });
                if (!done.Wait(timeoutMillis))
                {
                    throw new TimeoutException("The UI thread did not answer within " + timeoutMillis + " ms.");
                }
            }
            if (error != null)
            {
                throw new AggregateException(error);
            }
            return result;
        }

        void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(this));
            while (true)
            {
                Action work;
                lock (m_gate)
                {
                    while (true)
                    {
                        int next = -1;
                        for (int i = 0; i < m_queue.Count; i++)
                        {
                            if (next < 0 || m_queue[i].Due < m_queue[next].Due || (m_queue[i].Due == m_queue[next].Due && m_queue[i].Seq < m_queue[next].Seq))
                            {
                                next = i;
                            }
                        }
                        long now = Environment.TickCount64;
                        if (next >= 0 && m_queue[next].Due <= now)
                        {
                            work = m_queue[next].Work;
                            m_queue.RemoveAt(next);
                            break;
                        }
                        Monitor.Wait(m_gate, next < 0 ? Timeout.Infinite : (int)Math.Min(int.MaxValue, m_queue[next].Due - now));
                    }
                }
                try
                {
                    work();
                }
                catch (Exception e)
                {
                    if (UncaughtException != null)
                    {
                        UncaughtException(e);
                    }
                    else
                    {
                        // After printing, the loop goes on to the next queued work, unlike
                        // Android, where an exception escaping work on the main thread ends the
                        // process.
                        Console.Error.WriteLine("FATAL EXCEPTION: main\n" + e);
                    }
                }
            }
        }
    }

    sealed class LooperSynchronizationContext : SynchronizationContext
    {
        readonly Looper m_looper;

        public LooperSynchronizationContext(Looper looper)
        {
            m_looper = looper;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            m_looper.Post(() => d(state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            m_looper.Invoke<object>(() => { d(state); return null; }, Timeout.Infinite);
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }
    }

    public class Handler : Java.Lang.Object
    {
        readonly Looper m_looper;

        public Handler(Looper looper)
        {
            m_looper = looper;
        }

        public bool Post(Action action)
        {
            m_looper.Post(action);
            // Always true in this stub, unlike Android's Handler.post, which returns false when
            // the looper is quitting.
            return true;
        }
    }

    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, string> m_strings = new Dictionary<string, string>();

        internal void PutString(string key, string value)
        {
            m_strings[key] = value;
        }

        public string GetString(string key)
        {
            string value;
            return m_strings.TryGetValue(key, out value) ? value : null;
        }
    }

    public enum BuildVersionCodes
    {
        P = 28,
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>The phone runs Android 9 (API 28).</summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }
}
