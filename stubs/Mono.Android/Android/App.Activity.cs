// Stands in for Android (Mono.Android): Activity, Application and their attributes.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public string Theme { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

    public class Application : Context
    {
        internal static readonly Application Instance = new Application();

        public Application()
        {
        }

        protected Application(IntPtr javaReference, JniHandleOwnership transfer)
        {
        }
    }

    public class Activity : Context
    {
        internal enum LifeState { Initialized, Created, Started, Resumed, Paused, Stopped, Destroyed }

        internal LifeState State = LifeState.Initialized;
        internal readonly FrameLayout Content;
        internal readonly List<Fragment> Fragments = new List<Fragment>();
        ActionBar m_actionBar;
        LayoutInflater m_inflater;
        FragmentManager m_fragmentManager;

        public Activity()
        {
            Content = new FrameLayout(this);
        }

        public Intent Intent { get; set; }

        public bool IsFinishing { get; private set; }

        public ActionBar ActionBar => m_actionBar ?? (m_actionBar = new ActionBar(this));

        internal bool HasActionBar => m_actionBar != null;

        public LayoutInflater LayoutInflater => m_inflater ?? (m_inflater = new LayoutInflater(this));

        public FragmentManager FragmentManager => m_fragmentManager ?? (m_fragmentManager = new FragmentManager(this));

        public void SetContentView(int layoutResID)
        {
            Content.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, Content, true);
        }

        public View FindViewById(int id)
        {
            return Content.FindViewById(id) ?? m_actionBar?.CustomView?.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrentThread)
            {
                action();
            }
            else
            {
                Looper.MainLooper.Post(action);
            }
        }

        public void Finish()
        {
            if (!IsFinishing)
            {
                IsFinishing = true;
                ActivityThread.Finish(this);
            }
        }

        public bool ShouldShowRequestPermissionRationale(string permission)
        {
            // This is always false in this stub, whatever was asked before. Android returns true
            // once the user has turned the permission down without choosing not to be asked again.
            return false;
        }

        /// <summary>The phone's user grants every permission asked for.</summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            Looper.MainLooper.Post(() =>
            {
                var results = new Permission[permissions.Length];
                foreach (var permission in permissions)
                {
                    ActivityThread.Grant(permission);
                }
                OnRequestPermissionsResult(requestCode, permissions, results);
            });
        }

        /// <summary>
        /// Android throws SuperNotCalledException when an override of OnCreate, OnStart, OnResume,
        /// OnPause, OnStop or OnDestroy skips the base call. These empty bodies check nothing, so a
        /// missing base call goes unnoticed here.
        /// </summary>
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            return false;
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        internal void PerformCreate()
        {
            State = LifeState.Created;
            // savedInstanceState is always null here, whereas Android passes the saved Bundle when
            // it recreates an activity.
            OnCreate(null);
        }

        internal void PerformStart()
        {
            State = LifeState.Started;
            OnStart();
            foreach (var fragment in Fragments.ToArray())
            {
                fragment.PerformStart();
            }
        }

        internal void PerformResume()
        {
            State = LifeState.Resumed;
            OnResume();
            foreach (var fragment in Fragments.ToArray())
            {
                fragment.PerformResume();
            }
        }

        internal void PerformPause()
        {
            foreach (var fragment in Fragments.ToArray())
            {
                fragment.PerformPause();
            }
            State = LifeState.Paused;
            OnPause();
        }

        internal void PerformStop()
        {
            foreach (var fragment in Fragments.ToArray())
            {
                fragment.PerformStop();
            }
            State = LifeState.Stopped;
            OnStop();
        }

        internal void PerformDestroy()
        {
            State = LifeState.Destroyed;
            OnDestroy();
        }
    }
}
