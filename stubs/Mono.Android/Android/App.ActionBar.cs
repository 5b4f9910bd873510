// Stands in for Android (Mono.Android): the action bar (title, custom view, tabs) and fragments.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public enum ActionBarNavigationMode
    {
        Standard = 0,
        List = 1,
        Tabs = 2,
    }

    public class ActionBar : Java.Lang.Object
    {
        readonly Activity m_activity;
        internal readonly List<Tab> Tabs = new List<Tab>();
        internal Tab Selected;

        internal ActionBar(Activity activity)
        {
            m_activity = activity;
        }

        public string Title { get; set; }

        public string Subtitle { get; set; }

        public View CustomView { get; set; }

        internal bool ShowCustom;

        public ActionBarNavigationMode NavigationMode { get; set; }

        public int TabCount => Tabs.Count;

        public void SetNavigationMode(ActionBarNavigationMode mode)
        {
            NavigationMode = mode;
        }

        /// <summary>
        /// This is empty in this stub, as are SetDisplayShowTitleEnabled and SetHomeButtonEnabled,
        /// so the flag has no effect. Android's action bar shows or hides the up arrow, the title
        /// or the home button.
        /// </summary>
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
        }

        public void SetDisplayShowTitleEnabled(bool showTitle)
        {
        }

        public void SetDisplayShowCustomEnabled(bool showCustom)
        {
            ShowCustom = showCustom;
        }

        public void SetHomeButtonEnabled(bool enabled)
        {
        }

        public Tab NewTab()
        {
            return new Tab(this);
        }

        public void AddTab(Tab tab)
        {
            Tabs.Add(tab);
            if (Selected == null)
            {
                SelectTab(tab);
            }
        }

        public Tab GetTabAt(int index)
        {
            return Tabs[index];
        }

        public void SelectTab(Tab tab)
        {
            var transaction = m_activity.FragmentManager.BeginTransaction();
            if (Selected == tab)
            {
                tab.RaiseReselected(transaction);
            }
            else
            {
                Selected?.RaiseUnselected(transaction);
                Selected = tab;
                tab.RaiseSelected(transaction);
            }
            transaction.Commit();
        }

        public class Tab : Java.Lang.Object
        {
            readonly ActionBar m_bar;

            internal Tab(ActionBar bar)
            {
                m_bar = bar;
            }

            public string Text { get; set; }

            public int Position => m_bar.Tabs.IndexOf(this);

            public Tab SetText(string text)
            {
                Text = text;
                return this;
            }

            public Tab SetText(int resId)
            {
                Text = ResourceTable.GetString(resId);
                return this;
            }

            public event EventHandler<TabEventArgs> TabSelected;
            public event EventHandler<TabEventArgs> TabUnselected;
            public event EventHandler<TabEventArgs> TabReselected;

            internal void RaiseSelected(FragmentTransaction transaction) => TabSelected?.Invoke(this, new TabEventArgs(transaction));
            internal void RaiseUnselected(FragmentTransaction transaction) => TabUnselected?.Invoke(this, new TabEventArgs(transaction));
            internal void RaiseReselected(FragmentTransaction transaction) => TabReselected?.Invoke(this, new TabEventArgs(transaction));
        }

        public class TabEventArgs : EventArgs
        {
            internal TabEventArgs(FragmentTransaction transaction)
            {
                FragmentTransaction = transaction;
            }

            public FragmentTransaction FragmentTransaction { get; }
        }
    }

    public class Fragment : Java.Lang.Object
    {
        internal Activity.LifeState State = Activity.LifeState.Initialized;
        internal ViewGroup Container;

        public Activity Activity { get; internal set; }

        public View View { get; internal set; }

        /// <summary>
        /// With no Activity attached, this throws NullReferenceException here. Android's Fragment
        /// throws IllegalStateException, saying the fragment is not attached to an activity.
        /// </summary>
        public Android.Content.Res.Resources Resources => Activity.Resources;

        public string GetString(int resId)
        {
            return ResourceTable.GetString(resId);
        }

        public void StartActivity(Android.Content.Intent intent)
        {
            Activity.StartActivity(intent);
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return null;
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        internal void PerformStart()
        {
            if (State == Activity.LifeState.Created || State == Activity.LifeState.Stopped)
            {
                State = Activity.LifeState.Started;
                OnStart();
            }
        }

        internal void PerformResume()
        {
            if (State == Activity.LifeState.Started || State == Activity.LifeState.Paused)
            {
                State = Activity.LifeState.Resumed;
                OnResume();
            }
        }

        internal void PerformPause()
        {
            if (State == Activity.LifeState.Resumed)
            {
                State = Activity.LifeState.Paused;
                OnPause();
            }
        }

        internal void PerformStop()
        {
            if (State == Activity.LifeState.Paused || State == Activity.LifeState.Started)
            {
                State = Activity.LifeState.Stopped;
            }
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        readonly Activity m_activity;

        internal FragmentManager(Activity activity)
        {
            m_activity = activity;
        }

        public FragmentTransaction BeginTransaction()
        {
            return new FragmentTransaction(m_activity);
        }
    }

    /// <summary>Carried out on the UI thread after Commit, as Android does.</summary>
    public class FragmentTransaction : Java.Lang.Object
    {
        readonly Activity m_activity;
        readonly List<(bool Replace, int ContainerId, Fragment Fragment)> m_ops = new List<(bool, int, Fragment)>();

        internal FragmentTransaction(Activity activity)
        {
            m_activity = activity;
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment)
        {
            m_ops.Add((false, containerViewId, fragment));
            return this;
        }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment)
        {
            m_ops.Add((true, containerViewId, fragment));
            return this;
        }

        public int Commit()
        {
            if (m_ops.Count > 0)
            {
                Looper.MainLooper.Post(Run);
            }
            // This always returns 0 in this stub. Android returns the back stack entry id after
            // AddToBackStack and a negative number otherwise.
            return 0;
        }

        void Run()
        {
            var activity = m_activity;
            if (activity.State == Activity.LifeState.Destroyed)
            {
                return;
            }
            foreach (var op in m_ops)
            {
                var container = op.ContainerId == Android.Resource.Id.Content ? activity.Content : (ViewGroup)activity.FindViewById(op.ContainerId);
                if (container == null)
                {
                    // Android raises IllegalArgumentException for a container view it cannot find.
                    // This stub throws InvalidOperationException instead.
                    throw new InvalidOperationException("No view found for id 0x" + op.ContainerId.ToString("x") + " for fragment " + op.Fragment.GetType().Name);
                }
                if (op.Replace)
                {
                    foreach (var old in activity.Fragments.Where(f => f.Container == container).ToArray())
                    {
                        old.PerformPause();
                        old.PerformStop();
                        old.State = Activity.LifeState.Destroyed;
                        if (old.View != null)
                        {
                            container.RemoveView(old.View);
                        }
                        activity.Fragments.Remove(old);
                    }
                }
                var fragment = op.Fragment;
                fragment.Activity = activity;
                fragment.Container = container;
                activity.Fragments.Add(fragment);
                fragment.State = Activity.LifeState.Created;
                // savedInstanceState is always null here, even where Android would hand back the
                // state it saved before recreating the fragment.
                fragment.OnCreate(null);
                fragment.View = fragment.OnCreateView(activity.LayoutInflater, container, null);
                if (fragment.View != null)
                {
                    container.AddView(fragment.View);
                }
                if (activity.State == Activity.LifeState.Started || activity.State == Activity.LifeState.Resumed)
                {
                    fragment.PerformStart();
                }
                if (activity.State == Activity.LifeState.Resumed)
                {
                    fragment.PerformResume();
                }
            }
        }
    }
}
