// Stands in for Android (Mono.Android): views as plain objects, and the inflater that builds them from the app's layout XML.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Widget;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    [Flags]
    public enum GravityFlags
    {
        CenterHorizontal = 1,
        Left = 3,
        Right = 5,
        CenterVertical = 16,
        Center = 17,
    }

    public interface IMenuItem
    {
    }

    public class View : Java.Lang.Object
    {
        /// <summary>The element name it was inflated from (shown on the screen).</summary>
        internal string TypeName;

        public View(Context context)
        {
            Context = context;
            TypeName = GetType().Name;
        }

        public Context Context { get; }

        public int Id { get; set; } = -1;

        public ViewStates Visibility { get; set; }

        public virtual bool Enabled { get; set; } = true;

        public bool Clickable { get; set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        internal ViewGroup ParentGroup { get; set; }

        public event EventHandler Click;

        internal bool HasClickHandler => Click != null;

        /// <summary>
        /// Because Id defaults to -1, a lookup with -1 matches the first view that never got an id,
        /// whereas Android returns null for View.NO_ID.
        /// </summary>
        public View FindViewById(int id)
        {
            return FindViewTraversal(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewTraversal(id);
        }

        internal virtual View FindViewTraversal(int id)
        {
            return Id == id ? this : null;
        }

        /// <summary>
        /// Always reports success without moving focus; Android returns false when the view cannot
        /// take focus.
        /// </summary>
        public bool RequestFocus()
        {
            return true;
        }

        /// <summary>
        /// Padding, and the background colour below, are discarded; Android keeps both on the view.
        /// </summary>
        public void SetPadding(int left, int top, int right, int bottom)
        {
        }

        public void SetBackgroundColor(Color color)
        {
        }

        /// <summary>A tap: raises Click, or passes it to the list row it sits in.</summary>
        internal virtual void PerformClick()
        {
            if (Click != null)
            {
                Click(this, EventArgs.Empty);
                return;
            }
            for (View child = this, parent = ParentGroup; parent != null; child = parent, parent = parent.ParentGroup)
            {
                if (parent is AdapterView list && list.PerformItemClick(child))
                {
                    return;
                }
            }
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> m_children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public int ChildCount => m_children.Count;

        public View GetChildAt(int index)
        {
            return index >= 0 && index < m_children.Count ? m_children[index] : null;
        }

        public void AddView(View child)
        {
            AddView(child, -1);
        }

        public void AddView(View child, int index)
        {
            if (child.ParentGroup != null)
            {
                // Android throws Java.Lang.IllegalStateException here; this stub throws a .NET
                // InvalidOperationException instead.
                throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            }
            child.ParentGroup = this;
            if (index < 0 || index > m_children.Count)
            {
                m_children.Add(child);
            }
            else
            {
                m_children.Insert(index, child);
            }
        }

        public void RemoveView(View view)
        {
            if (m_children.Remove(view))
            {
                view.ParentGroup = null;
            }
        }

        public void RemoveViewAt(int index)
        {
            RemoveView(m_children[index]);
        }

        public void RemoveAllViews()
        {
            foreach (var child in m_children)
            {
                child.ParentGroup = null;
            }
            m_children.Clear();
        }

        internal override View FindViewTraversal(int id)
        {
            if (Id == id)
            {
                return this;
            }
            foreach (var child in m_children)
            {
                var found = child.FindViewTraversal(id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public int LeftMargin { get; set; }

            public int TopMargin { get; set; }

            public int RightMargin { get; set; }

            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }

    /// <summary>Builds views from the app's Resources/layout/*.xml and Android's list item layouts.</summary>
    public class LayoutInflater : Java.Lang.Object
    {
        static readonly XNamespace s_android = "http://schemas.android.com/apk/res/android";
        readonly Context m_context;

        internal LayoutInflater(Context context)
        {
            m_context = context;
        }

        public View Inflate(int resource, ViewGroup root)
        {
            return Inflate(resource, root, root != null);
        }

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = FrameworkLayout(resource);
            if (view == null)
            {
                var xml = ResourceTable.Layout(resource);
                // A merge root is added into root even when root is null or attachToRoot is false;
                // Android throws InflateException in both cases.
                if (xml.Name.LocalName == "merge")
                {
                    AddChildren(root, xml);
                    return root;
                }
                view = Build(xml);
            }
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        static int SizeValue(string size)
        {
            if (size == null || size == "wrap_content")
            {
                return ViewGroup.LayoutParams.WrapContent;
            }
            if (size == "match_parent" || size == "fill_parent")
            {
                return ViewGroup.LayoutParams.MatchParent;
            }
            // Only the leading digits are kept, so 16dp gives 16 rather than the 42 pixels Android
            // would use at density 2.625.
            return int.TryParse(new string(size.TakeWhile(char.IsDigit).ToArray()), out int value) ? value : ViewGroup.LayoutParams.WrapContent;
        }

        View FrameworkLayout(int resource)
        {
            if (resource == Android.Resource.Layout.SimpleListItem1 || resource == Android.Resource.Layout.SimpleSpinnerDropDownItem)
            {
                return new TextView(m_context) { Id = Android.Resource.Id.Text1 };
            }
            if (resource == Android.Resource.Layout.SimpleListItem2)
            {
                return new TwoLineListItem(m_context);
            }
            return null;
        }

        View Build(XElement element)
        {
            // Only the attributes read below are applied; orientation, gravity, textSize and the
            // rest keep their defaults, unlike on Android.
            var view = Create(element.Name.LocalName);
            var id = (string)element.Attribute(s_android + "id");
            if (id != null)
            {
                view.Id = IdValue(id);
            }
            // As on Android, each inflated view carries its size from the layout.
            view.LayoutParameters = new ViewGroup.MarginLayoutParams(SizeValue((string)element.Attribute(s_android + "layout_width")), SizeValue((string)element.Attribute(s_android + "layout_height")));
            if (element.Attribute(s_android + "visibility") is XAttribute visibility)
            {
                view.Visibility = visibility.Value == "gone" ? ViewStates.Gone : visibility.Value == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            }
            if ((string)element.Attribute(s_android + "enabled") == "false")
            {
                view.Enabled = false;
            }
            if (view is TextView text)
            {
                if (element.Attribute(s_android + "text") is XAttribute value)
                {
                    text.Text = TextValue(value.Value);
                }
                if (element.Attribute(s_android + "hint") is XAttribute hint)
                {
                    text.Hint = TextValue(hint.Value);
                }
                if (((string)element.Attribute(s_android + "inputType") ?? "").Contains("Password"))
                {
                    text.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;
                }
            }
            if (view is CompoundButton compound && (string)element.Attribute(s_android + "checked") == "true")
            {
                compound.Checked = true;
            }
            if (view is ViewGroup group)
            {
                AddChildren(group, element);
            }
            return view;
        }

        void AddChildren(ViewGroup group, XElement element)
        {
            foreach (var child in element.Elements())
            {
                // Of the include tag only its id is applied; Android also lets its layout_
                // attributes override the included root.
                if (child.Name.LocalName == "include")
                {
                    var name = ((string)child.Attribute("layout")).Substring("@layout/".Length);
                    var included = ResourceTable.Layout(name);
                    if (included.Name.LocalName == "merge")
                    {
                        AddChildren(group, included);
                        continue;
                    }
                    var view = Build(included);
                    var id = (string)child.Attribute(s_android + "id");
                    if (id != null)
                    {
                        view.Id = IdValue(id);
                    }
                    group.AddView(view);
                }
                else if (char.IsUpper(child.Name.LocalName.Split('.').Last()[0]))
                {
                    group.AddView(Build(child));
                }
            }
        }

        /// <summary>The widget of that name, or a plain View / ViewGroup (a group when it has children).</summary>
        View Create(string name)
        {
            var shortName = name.Split('.').Last();
            var type = typeof(View).Assembly.GetType("Android.Widget." + shortName) ?? typeof(View).Assembly.GetType("Android.Views." + shortName);
            View view;
            if (type != null && typeof(View).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(new[] { typeof(Context) }) != null)
            {
                view = (View)Activator.CreateInstance(type, m_context);
            }
            else
            {
                // Unknown class names silently become a View when named View and a ViewGroup
                // otherwise; Android throws InflateException for a class it cannot load.
                view = name == "View" ? new View(m_context) : (View)new ViewGroup(m_context);
            }
            view.TypeName = shortName;
            return view;
        }

        static int IdValue(string id)
        {
            if (id.StartsWith("@android:id/"))
            {
                return id.EndsWith("/text1") ? Android.Resource.Id.Text1 : id.EndsWith("/text2") ? Android.Resource.Id.Text2 : 0;
            }
            return ResourceTable.Value("Id", id.Substring(id.IndexOf('/') + 1));
        }

        static string TextValue(string value)
        {
            return value.StartsWith("@string/") ? ResourceTable.GetString(value.Substring("@string/".Length)) : value;
        }
    }
}
