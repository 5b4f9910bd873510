// Stands in for Android (Mono.Android): the phone's user; runs typed commands on the UI thread and prints the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace AndroidHost
{
    /// <summary>A command the screen can't carry out (no such view, no dialog...).</summary>
    public class HostCommandException : Exception
    {
        public HostCommandException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Drives the app as its user does. Start launches the MainLauncher activity; Run takes one
    /// command (screen, tap ID|"text", type ID text, select ID index|"text", check ID on|off,
    /// dialog "button", dialog-type N text, tab N, back, wait MS) and returns the screen after it.
    /// Commands run on the UI thread, then the host waits until the work they queued is done.
    /// </summary>
    public class Host
    {
        static readonly object s_crashLock = new object();
        static readonly List<Exception> s_crashes = new List<Exception>();

        /// <summary>Milliseconds a command may keep the UI thread busy.</summary>
        public int CommandTimeout { get; set; } = 30000;

        /// <summary>Exceptions the app let escape on the UI thread (on a phone: a crash).</summary>
        public static IList<Exception> Crashes
        {
            get { lock (s_crashLock) return s_crashes.ToList(); }
        }

        int m_crashesShown;

        Host()
        {
        }

        /// <summary>Gives the app its private data folder: HOME with Documents/ (MyDocuments).</summary>
        public static void PrepareHome(string home)
        {
            home = Path.GetFullPath(home);
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            Environment.SetEnvironmentVariable("HOME", home);
        }

        /// <summary>Closes whatever runs and starts the app at its MainLauncher activity.</summary>
        public static Host Start(Assembly app)
        {
            var launcher = app.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            if (launcher == null)
            {
                throw new InvalidOperationException("No activity with MainLauncher = true in " + app.GetName().Name);
            }
            return Start(launcher);
        }

        public static Host Start(Type activity)
        {
            Looper.UncaughtException = Crash;
            var host = new Host();
            lock (s_crashLock)
            {
                host.m_crashesShown = s_crashes.Count;
            }
            host.OnUiThread(() => ActivityThread.Launch(activity));
            host.Settle();
            return host;
        }

        /// <summary>
        /// On a phone, an exception that escapes the main thread ends the app's process. Here it is
        /// unwrapped from any TargetInvocationException or AggregateException layers, added to the
        /// crash list and logged, and the app keeps running, so later commands still reach it.
        /// </summary>
        static void Crash(Exception e)
        {
            while ((e is TargetInvocationException || e is AggregateException) && e.InnerException != null)
            {
                e = e.InnerException;
            }
            lock (s_crashLock)
            {
                s_crashes.Add(e);
            }
            Console.Error.WriteLine("FATAL EXCEPTION: main\n" + e);
        }

        /// <summary>The activity on top, or null when the app has closed.</summary>
        public Activity CurrentActivity => Looper.MainLooper.Invoke(() => ActivityThread.Top, CommandTimeout);

        public string Run(string command)
        {
            var words = Split(command);
            if (words.Count == 0)
            {
                throw new HostCommandException("empty command");
            }
            var name = words[0];
            switch (name)
            {
                case "screen":
                    break;
                case "wait":
                    Thread.Sleep(int.Parse(Arg(words, 1)));
                    break;
                case "tap":
                    OnUiThread(() => Find(Arg(words, 1)).PerformClick());
                    break;
                case "type":
                    OnUiThread(() => Type(Find<TextView>(Arg(words, 1)), Rest(command, 2)));
                    break;
                case "select":
                    OnUiThread(() => Select(Find<Spinner>(Arg(words, 1)), Arg(words, 2)));
                    break;
                case "check":
                    OnUiThread(() =>
                    {
                        var box = Find<CompoundButton>(Arg(words, 1));
                        if (box.Checked != (Arg(words, 2) == "on"))
                        {
                            box.PerformClick();
                        }
                    });
                    break;
                case "dialog":
                    OnUiThread(() =>
                    {
                        var dialog = TopDialog() ?? throw new HostCommandException("no dialog is open");
                        var text = Arg(words, 1).Trim('"');
                        var button = dialog.Buttons.FirstOrDefault(b => b.Text == text);
                        if (button.Press == null)
                        {
                            throw new HostCommandException("the dialog has no button \"" + text + "\": " + dialog.Title + " " + dialog.Message);
                        }
                        button.Press();
                    });
                    break;
                case "dialog-type":
                    OnUiThread(() =>
                    {
                        var dialog = TopDialog() ?? throw new HostCommandException("no dialog is open");
                        var fields = Fields(dialog);
                        int n = int.Parse(Arg(words, 1));
                        if (n < 1 || n > fields.Count)
                        {
                            throw new HostCommandException("the dialog has no field " + n);
                        }
                        Type(fields[n - 1], Rest(command, 2));
                    });
                    break;
                case "tab":
                    OnUiThread(() =>
                    {
                        var top = ActivityThread.Top ?? throw new HostCommandException("no activity");
                        int n = int.Parse(Arg(words, 1));
                        if (!top.HasActionBar || n < 0 || n >= top.ActionBar.TabCount)
                        {
                            throw new HostCommandException("no tab " + n);
                        }
                        top.ActionBar.SelectTab(top.ActionBar.GetTabAt(n));
                    });
                    break;
                case "back":
                    OnUiThread(() =>
                    {
                        var dialog = TopDialog();
                        if (dialog != null)
                        {
                            if (dialog.Cancelable)
                            {
                                dialog.Cancel();
                            }
                        }
                        else
                        {
                            ActivityThread.Top?.OnBackPressed();
                        }
                    });
                    break;
                default:
                    throw new HostCommandException("unknown command: " + name);
            }
            Settle();
            return Screen();
        }

        /// <summary>What the phone shows now: activity and title, the visible views, open dialogs,
        /// and the toasts, crashes and other apps' intents since the last screen.</summary>
        public string Screen()
        {
            var text = Looper.MainLooper.Invoke(() =>
            {
                var screen = new StringBuilder();
                var top = ActivityThread.Top;
                if (top == null)
                {
                    screen.AppendLine("== (no activity)");
                }
                else
                {
                    var title = (top.HasActionBar ? top.ActionBar.Title : null) ?? ActivityThread.Label(top);
                    screen.AppendLine("== " + top.GetType().Name + (title != null ? " \"" + title + "\"" : ""));
                    if (top.HasActionBar)
                    {
                        var bar = top.ActionBar;
                        if (bar.Subtitle != null)
                        {
                            screen.AppendLine("subtitle: \"" + bar.Subtitle + "\"");
                        }
                        if (bar.CustomView != null && bar.ShowCustom)
                        {
                            screen.AppendLine("actionbar:");
                            Print(screen, bar.CustomView, 1);
                        }
                        if (bar.TabCount > 0)
                        {
                            screen.AppendLine("tabs: " + string.Join(" | ", bar.Tabs.Select((t, i) => t == bar.Selected ? "[" + i + " " + t.Text + "]" : i + " " + t.Text)));
                        }
                    }
                    Print(screen, top.Content, 1);
                }
                foreach (var dialog in ActivityThread.Dialogs.Where(Shown))
                {
                    screen.AppendLine("dialog" + (dialog.Title != null ? " \"" + dialog.Title + "\"" : "") + (dialog.GetType() != typeof(AlertDialog) ? " (" + dialog.GetType().Name + ")" : ""));
                    if (dialog.Message != null)
                    {
                        screen.AppendLine("  message: \"" + dialog.Message + "\"");
                    }
                    var fields = Fields(dialog);
                    if (dialog.ContentView != null)
                    {
                        Print(screen, dialog.ContentView, 1, v => fields.IndexOf(v as TextView) is int i && i >= 0 ? (i + 1) + ": " : "");
                    }
                    var buttons = dialog.Buttons;
                    if (buttons.Count > 0)
                    {
                        screen.AppendLine("  buttons: " + string.Join(" ", buttons.Select(b => "[" + b.Text + "]")));
                    }
                }
                foreach (var toast in ActivityThread.Toasts)
                {
                    screen.AppendLine("toast: \"" + toast + "\"");
                }
                // A phone keeps a toast on screen for its short or long duration. Here each toast
                // is listed only on the first screen printed after it is made and is then dropped,
                // whatever its duration.
                ActivityThread.Toasts.Clear();
                foreach (var intent in ActivityThread.OtherApps)
                {
                    screen.AppendLine("other app: " + intent);
                }
                ActivityThread.OtherApps.Clear();
                return screen.ToString();
            }, CommandTimeout);
            var crashes = Crashes;
            foreach (var crash in crashes.Skip(m_crashesShown))
            {
                text += "crash: " + crash.GetType().FullName + ": " + crash.Message + Environment.NewLine;
            }
            m_crashesShown = crashes.Count;
            return text;
        }

        void OnUiThread(Action action)
        {
            try
            {
                Looper.MainLooper.Invoke<object>(() =>
                {
                    try
                    {
                        action();
                    }
                    catch (HostCommandException)
                    {
                        throw;
                    }
                    catch (Exception e)
                    {
                        // As in Crash, an exception thrown by the app's own work here does not end
                        // the app as it would on a phone; it is recorded and the command goes on.
                        // Only a HostCommandException reaches the caller of Run.
                        Crash(e);
                    }
                    return null;
                }, CommandTimeout);
            }
            catch (AggregateException e) when (e.InnerException is HostCommandException)
            {
                throw e.InnerException;
            }
        }

        /// <summary>Waits until the UI thread has no work due now.</summary>
        void Settle()
        {
            for (int i = 0; i < 100 && Looper.MainLooper.Invoke(() => Looper.MainLooper.HasWorkDue, CommandTimeout); i++)
            {
            }
        }

        static Dialog TopDialog()
        {
            return ActivityThread.Dialogs.LastOrDefault(Shown);
        }

        /// <summary>A dialog is a window of its activity: one whose activity has another on top of it is hidden.</summary>
        static bool Shown(Dialog dialog)
        {
            return dialog.Owner == ActivityThread.Top || !ActivityThread.Stack.Contains(dialog.Owner);
        }

        static List<TextView> Fields(Dialog dialog)
        {
            return dialog.ContentView == null ? new List<TextView>() : Visible(dialog.ContentView).OfType<EditText>().Cast<TextView>().ToList();
        }

        /// <summary>The views the user can reach: the top dialog's, else the activity's.</summary>
        static IEnumerable<View> Reachable()
        {
            var dialog = TopDialog();
            if (dialog != null)
            {
                return dialog.ContentView == null ? Enumerable.Empty<View>() : Visible(dialog.ContentView);
            }
            var top = ActivityThread.Top ?? throw new HostCommandException("no activity");
            var views = Visible(top.Content);
            if (top.HasActionBar && top.ActionBar.CustomView != null && top.ActionBar.ShowCustom)
            {
                views = Visible(top.ActionBar.CustomView).Concat(views);
            }
            return views;
        }

        static IEnumerable<View> Visible(View view)
        {
            if (view.Visibility != ViewStates.Visible)
            {
                yield break;
            }
            yield return view;
            if (view is ViewGroup group)
            {
                for (int i = 0; i < group.ChildCount; i++)
                {
                    foreach (var child in Visible(group.GetChildAt(i)))
                    {
                        yield return child;
                    }
                }
            }
        }

        static View Find(string target)
        {
            return Find<View>(target);
        }

        /// <summary>A visible, enabled view by id name, id number or "text".</summary>
        static T Find<T>(string target) where T : View
        {
            View view;
            if (target.StartsWith("\""))
            {
                var text = target.Trim('"');
                view = Reachable().FirstOrDefault(v => v is TextView t && t.Text == text);
            }
            else
            {
                int id;
                if (!int.TryParse(target, out id))
                {
                    id = ResourceTable.Value("Id", target);
                    if (id == 0)
                    {
                        throw new HostCommandException("no id named " + target);
                    }
                }
                view = Reachable().FirstOrDefault(v => v.Id == id);
            }
            if (view == null)
            {
                throw new HostCommandException("no visible view " + target);
            }
            if (!(view is T))
            {
                throw new HostCommandException(target + " is a " + view.TypeName + ", not a " + typeof(T).Name);
            }
            if (!view.Enabled)
            {
                throw new HostCommandException(target + " is disabled");
            }
            return (T)view;
        }

        /// <summary>Types like a keyboard: clears the field, then one key at a time.</summary>
        static void Type(TextView field, string text)
        {
            // A phone's keyboard sends key events through the input method. Here the field is
            // cleared and then set to each prefix of the text in turn, so its text changes once
            // per character without any key events.
            if (field.Text.Length > 0)
            {
                field.Text = "";
            }
            for (int i = 1; i <= text.Length; i++)
            {
                field.Text = text.Substring(0, i);
            }
        }

        static void Select(Spinner spinner, string item)
        {
            var adapter = spinner.Adapter ?? throw new HostCommandException("the spinner has no items");
            int index;
            if (item.StartsWith("\""))
            {
                var text = item.Trim('"');
                index = Enumerable.Range(0, adapter.Count).FirstOrDefault(i => adapter.GetItem(i)?.ToString() == text, -1);
            }
            else
            {
                index = int.Parse(item);
            }
            if (index < 0 || index >= adapter.Count)
            {
                throw new HostCommandException("no item " + item);
            }
            spinner.SetSelection(index);
        }

        static void Print(StringBuilder screen, View root, int depth, Func<View, string> prefix = null)
        {
            if (root.Visibility != ViewStates.Visible)
            {
                return;
            }
            var id = root.Id > 0 ? ResourceTable.Name("Id", root.Id) ?? (root.Id == Android.Resource.Id.Text1 ? "text1" : root.Id == Android.Resource.Id.Text2 ? "text2" : root.Id.ToString()) : null;
            bool shown = id != null || root is TextView || root is AdapterView;
            if (shown)
            {
                var line = new StringBuilder(new string(' ', depth * 2));
                line.Append(prefix?.Invoke(root) ?? "");
                line.Append((id ?? "-") + " " + root.TypeName);
                if (root is TextView text)
                {
                    line.Append(" \"" + text.Text + "\"");
                    if (text.Text.Length == 0 && text.Hint != null)
                    {
                        line.Append(" hint \"" + text.Hint + "\"");
                    }
                }
                if (root is CompoundButton box)
                {
                    line.Append(box.Checked ? " [x]" : " [ ]");
                }
                if (root is Spinner spinner && spinner.Adapter != null)
                {
                    var items = Enumerable.Range(0, spinner.Adapter.Count).Select(i => spinner.Adapter.GetItem(i)?.ToString());
                    line.Append(" \"" + spinner.SelectedItem?.ToString() + "\" of [" + string.Join(" | ", items) + "]");
                }
                if (!root.Enabled)
                {
                    line.Append(" (disabled)");
                }
                screen.AppendLine(line.ToString());
            }
            if (root is ViewGroup group && !(root is Spinner))
            {
                for (int i = 0; i < group.ChildCount; i++)
                {
                    Print(screen, group.GetChildAt(i), shown ? depth + 1 : depth, prefix);
                }
            }
        }

        static string Arg(List<string> words, int index)
        {
            if (index >= words.Count)
            {
                throw new HostCommandException("missing argument " + index + " of " + words[0]);
            }
            return words[index];
        }

        /// <summary>The text from the given word on; one quoted word loses its quotes.</summary>
        static string Rest(string command, int index)
        {
            var rest = command.Trim();
            for (int i = 0; i < index; i++)
            {
                rest = rest.Substring(Math.Min(rest.Length, NextWordEnd(rest))).TrimStart();
            }
            return rest.Length >= 2 && rest.StartsWith("\"") && rest.EndsWith("\"") ? rest.Substring(1, rest.Length - 2) : rest;
        }

        static int NextWordEnd(string text)
        {
            if (text.StartsWith("\""))
            {
                var end = text.IndexOf('"', 1);
                return end < 0 ? text.Length : end + 1;
            }
            var space = text.IndexOf(' ');
            return space < 0 ? text.Length : space;
        }

        /// <summary>Words split at spaces; "quoted words" keep their quotes.</summary>
        static List<string> Split(string command)
        {
            var words = new List<string>();
            var rest = command.Trim();
            while (rest.Length > 0)
            {
                var end = NextWordEnd(rest);
                words.Add(rest.Substring(0, end));
                rest = rest.Substring(end).TrimStart();
            }
            return words;
        }
    }
}
