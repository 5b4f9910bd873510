// Stands in for Android (Mono.Android): resources and assets, read from the app's Resources/ and Assets/ folders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Android.Util;

namespace Android.Content.Res
{
    public partial class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        public string GetString(int id)
        {
            return ResourceTable.GetString(id);
        }
    }

    public class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Instance = new AssetManager();

        public Stream Open(string fileName)
        {
            // A missing asset surfaces as a System.IO exception from File.OpenRead, whereas
            // Android's AssetManager.Open throws Java.IO.FileNotFoundException.
            return File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Assets", fileName));
        }
    }

    /// <summary>
    /// The app's generated Resource class (found by reflection) and its Resources/ folder next to the
    /// app assembly.
    /// </summary>
    internal static class ResourceTable
    {
        static readonly Dictionary<string, Dictionary<string, int>> s_byName = new Dictionary<string, Dictionary<string, int>>();
        static readonly Dictionary<string, Dictionary<int, string>> s_byValue = new Dictionary<string, Dictionary<int, string>>();
        static Dictionary<string, string> s_strings;
        static Assembly s_assembly;

        internal static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static void Init(Assembly app)
        {
            if (s_assembly == app)
            {
                return;
            }
            s_assembly = app;
            s_byName.Clear();
            s_byValue.Clear();
            var resource = app.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Id") != null)
                ?? app.GetTypes().FirstOrDefault(t => t.Name == "Resource");
            if (resource == null)
            {
                return;
            }
            foreach (var kind in resource.GetNestedTypes())
            {
                var byName = new Dictionary<string, int>();
                var byValue = new Dictionary<int, string>();
                foreach (var field in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    var value = (int)field.GetValue(null);
                    byName[field.Name] = value;
                    byValue[value] = field.Name;
                }
                s_byName[kind.Name] = byName;
                s_byValue[kind.Name] = byValue;
            }
        }

        internal static string Name(string kind, int value)
        {
            Dictionary<int, string> map;
            string name;
            return s_byValue.TryGetValue(kind, out map) && map.TryGetValue(value, out name) ? name : null;
        }

        internal static int Value(string kind, string name)
        {
            Dictionary<string, int> map;
            int value;
            return s_byName.TryGetValue(kind, out map) && map.TryGetValue(name, out value) ? value : 0;
        }

        internal static string GetString(int id)
        {
            var name = Name("String", id);
            if (name == null)
            {
                throw new Resources.NotFoundException("String resource ID #0x" + id.ToString("x"));
            }
            return GetString(name);
        }

        internal static string GetString(string name)
        {
            if (s_strings == null)
            {
                var strings = new Dictionary<string, string>();
                // Only the unqualified values folder is read, so locale folders such as values-fr
                // are never consulted, unlike Android, which picks strings by the device
                // configuration.
                var values = Path.Combine(Folder, "values");
                if (Directory.Exists(values))
                {
                    foreach (var file in Directory.GetFiles(values, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
                    {
                        foreach (var element in XElement.Load(file).Elements("string"))
                        {
                            strings[(string)element.Attribute("name")] = Unescape(element.Value);
                        }
                    }
                }
                s_strings = strings;
            }
            string value;
            if (!s_strings.TryGetValue(name, out value))
            {
                throw new Resources.NotFoundException("String resource " + name);
            }
            return value;
        }

        /// <summary>Android's reading of a string value: quoted text stays as it is, otherwise
        /// whitespace collapses; backslash escapes are resolved.</summary>
        static string Unescape(string raw)
        {
            var text = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < raw.Length; i++)
            {
                char c = raw[i];
                if (c == '\\' && i + 1 < raw.Length)
                {
                    char n = raw[++i];
                    if (n == 'n') text.Append('\n');
                    else if (n == 't') text.Append('\t');
                    else if (n == 'u' && i + 4 < raw.Length)
                    {
                        text.Append((char)Convert.ToInt32(raw.Substring(i + 1, 4), 16));
                        i += 4;
                    }
                    else text.Append(n);
                }
                else if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (text.Length == 0 || text[text.Length - 1] != ' ')
                    {
                        text.Append(' ');
                    }
                }
                else
                {
                    text.Append(c);
                }
            }
            return text.ToString().Trim(' ');
        }

        internal static XElement Layout(int id)
        {
            var name = Name("Layout", id);
            if (name == null)
            {
                throw new Resources.NotFoundException("Layout resource ID #0x" + id.ToString("x"));
            }
            return Layout(name);
        }

        internal static XElement Layout(string name)
        {
            // Layouts likewise come only from the plain layout folder, with no orientation or size
            // qualifiers, whereas Android chooses among qualified layout folders.
            return XElement.Load(Path.Combine(Folder, "layout", name + ".xml"));
        }
    }
}

namespace Android.Content.Res
{
    public partial class Resources
    {
        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }
}

namespace Android.Util
{
    /// <summary>A phone screen 1080 pixels wide at 420 dpi.</summary>
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; } = 2.625f;

        public int WidthPixels { get; } = 1080;
    }

    public class AndroidRuntimeException : Exception
    {
        public AndroidRuntimeException(string message) : base(message)
        {
        }
    }

    public enum ComplexUnitType
    {
        Dip = 1,
    }
}
