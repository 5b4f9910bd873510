// Stands in for Android (Mono.Android): Context, Intent, dialog click arguments.
using System;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Locations;
using Android.Net.Wifi;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string LocationService = "location";
        public const string WifiService = "wifi";

        public virtual Resources Resources => Resources.Instance;

        public virtual AssetManager Assets => AssetManager.Instance;

        public virtual Context ApplicationContext => Android.App.Application.Instance;

        public virtual PackageManager PackageManager => PackageManager.Instance;

        public virtual string PackageName => PackageManager.Instance.ManifestPackage;

        public string GetString(int resId)
        {
            return Resources.GetString(resId);
        }

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case WifiService: return WifiManager.Instance;
                case LocationService: return LocationManager.Instance;
                default: return null;
            }
        }

        public virtual void StartActivity(Intent intent)
        {
            ActivityThread.StartActivity(intent);
        }

        public Permission CheckSelfPermission(string permission)
        {
            return ActivityThread.IsGranted(permission) ? Permission.Granted : Permission.Denied;
        }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";

        internal readonly Type ComponentType;
        internal readonly string Action;
        internal readonly Android.Net.Uri Data;

        /// <summary>
        /// The context argument is ignored; on Android it supplies the package name that, together
        /// with the class, forms the explicit component.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            ComponentType = type;
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Android.OS.Bundle Extras { get; private set; }

        public Intent PutExtra(string name, string value)
        {
            if (Extras == null)
            {
                Extras = new Android.OS.Bundle();
            }
            Extras.PutString(name, value);
            return this;
        }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
    }

    [Flags]
    public enum PackageInfoFlags
    {
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; internal set; }

        public int VersionCode { get; internal set; }
    }

    /// <summary>Reads the app's AndroidManifest.xml beside the app assembly.</summary>
    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();

        System.Xml.Linq.XElement m_manifest;

        System.Xml.Linq.XElement Manifest
        {
            get
            {
                if (m_manifest == null)
                {
                    var path = System.IO.Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml");
                    m_manifest = System.Xml.Linq.XElement.Load(path);
                }
                return m_manifest;
            }
        }

        internal string ManifestPackage => (string)Manifest.Attribute("package");

        /// <summary>
        /// Both arguments are ignored, and the values always come from the manifest beside the app.
        /// Android looks up the named package and throws NameNotFoundException when it is not
        /// installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            System.Xml.Linq.XNamespace android = "http://schemas.android.com/apk/res/android";
            return new PackageInfo
            {
                VersionName = (string)Manifest.Attribute(android + "versionName"),
                VersionCode = int.Parse((string)Manifest.Attribute(android + "versionCode") ?? "0"),
            };
        }
    }
}
