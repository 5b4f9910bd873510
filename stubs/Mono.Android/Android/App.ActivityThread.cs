// Stands in for Android (Mono.Android): the system side of activities (back stack, lifecycle), and what the screen shows besides views.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.Res;
using Android.OS;

namespace Android.App
{
    /// <summary>Runs on the UI thread: the back stack, the dialogs and toasts on show, granted
    /// permissions and the intents meant for other apps.</summary>
    internal static class ActivityThread
    {
        internal static readonly List<Activity> Stack = new List<Activity>();
        internal static readonly List<Dialog> Dialogs = new List<Dialog>();
        internal static readonly List<string> Toasts = new List<string>();
        internal static readonly List<string> OtherApps = new List<string>();
        static readonly HashSet<string> s_granted = new HashSet<string>();

        internal static Activity Top => Stack.Count == 0 ? null : Stack[Stack.Count - 1];

        internal static bool IsGranted(string permission)
        {
            lock (s_granted)
            {
                return s_granted.Contains(permission);
            }
        }

        internal static void Grant(string permission)
        {
            lock (s_granted)
            {
                s_granted.Add(permission);
            }
        }

        /// <summary>Starts the app at the given activity (on the UI thread), closing what runs.</summary>
        internal static void Launch(Type activity)
        {
            ResourceTable.Init(activity.Assembly);
            foreach (var running in Stack.ToArray())
            {
                Close(running);
            }
            Dialogs.Clear();
            Toasts.Clear();
            OtherApps.Clear();
            Create(new Intent(Application.Instance, activity));
        }

        internal static void StartActivity(Intent intent)
        {
            Looper.MainLooper.Post(() =>
            {
                if (intent.ComponentType == null)
                {
                    OtherApps.Add((intent.Action + " " + intent.Data).Trim());
                    return;
                }
                Create(intent);
            });
        }

        static void Create(Intent intent)
        {
            var previous = Top;
            if (previous != null && previous.State == Activity.LifeState.Resumed)
            {
                previous.PerformPause();
            }
            var activity = (Activity)Activator.CreateInstance(intent.ComponentType);
            activity.Intent = intent;
            Stack.Add(activity);
            activity.PerformCreate();
            // An activity that calls Finish in OnCreate is pushed but never started. The one below
            // it is still stopped by the step after this, then started and resumed again by the
            // posted Finish. Android resumes that activity straight from paused without stopping
            // it.
            if (!activity.IsFinishing)
            {
                activity.PerformStart();
                activity.PerformResume();
            }
            if (previous != null && previous.State == Activity.LifeState.Paused)
            {
                previous.PerformStop();
                var attribute = previous.GetType().GetCustomAttribute<ActivityAttribute>();
                if (attribute != null && attribute.NoHistory)
                {
                    Stack.Remove(previous);
                    Close(previous);
                }
            }
        }

        internal static void Finish(Activity activity)
        {
            Looper.MainLooper.Post(() =>
            {
                if (!Stack.Contains(activity))
                {
                    return;
                }
                bool wasTop = Top == activity;
                Stack.Remove(activity);
                if (wasTop && activity.State == Activity.LifeState.Resumed)
                {
                    activity.PerformPause();
                }
                var next = Top;
                if (wasTop && next != null && next.State != Activity.LifeState.Resumed)
                {
                    if (next.State != Activity.LifeState.Started)
                    {
                        next.PerformStart();
                    }
                    next.PerformResume();
                }
                Close(activity);
            });
        }

        static void Close(Activity activity)
        {
            Stack.Remove(activity);
            if (activity.State == Activity.LifeState.Resumed)
            {
                activity.PerformPause();
            }
            if (activity.State == Activity.LifeState.Paused || activity.State == Activity.LifeState.Started)
            {
                activity.PerformStop();
            }
            if (activity.State != Activity.LifeState.Destroyed)
            {
                activity.PerformDestroy();
            }
            Dialogs.RemoveAll(d => d.Owner == activity);
        }

        internal static string Label(Activity activity)
        {
            // Without an ActivityAttribute or Label, this gives null. Android falls back to the
            // application's label.
            var label = activity.GetType().GetCustomAttribute<ActivityAttribute>()?.Label;
            if (label != null && label.StartsWith("@string/"))
            {
                label = ResourceTable.GetString(label.Substring("@string/".Length));
            }
            return label;
        }
    }
}
