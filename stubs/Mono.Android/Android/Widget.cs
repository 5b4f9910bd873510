// Stands in for Android (Mono.Android): the widgets the app uses, as plain objects with their events.
using System;
using System.Collections;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }

    public class TextView : View
    {
        string m_text = "";

        public TextView(Context context) : base(context)
        {
        }

        public enum BufferType
        {
            Normal = 0,
            Spannable = 1,
            Editable = 2,
        }

        /// <summary>Setting it tells the text watchers, as Android's setText does.</summary>
        public string Text
        {
            get => m_text;
            set
            {
                var before = m_text;
                m_text = value ?? "";
                TextChanged?.Invoke(this, new TextChangedEventArgs(m_text, 0, before.Length, m_text.Length));
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs());
            }
        }

        internal string Hint;

        public InputTypes InputType { get; set; }

        public GravityFlags Gravity { get; set; }

        public float TextSize { get; set; } = 14;

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public void SetText(string text, BufferType type)
        {
            Text = text;
        }

        public void SetText(int resid)
        {
            Text = ResourceTable.GetString(resid);
        }

        public void Append(string text)
        {
            Text = m_text + text;
        }

        /// <summary>
        /// Text colour, text appearance and the height limits below are discarded; on Android,
        /// SetTextAppearance also changes size and colour.
        /// </summary>
        public void SetTextColor(Color color)
        {
        }

        public void SetTextAppearance(Context context, int resId)
        {
        }

        /// <summary>
        /// The unit is ignored and the size is stored as given; Android converts it, and its
        /// TextSize getter returns pixels.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size)
        {
            TextSize = size;
        }

        public void SetMaxHeight(int maxHeight)
        {
        }

        public void SetMinHeight(int minHeight)
        {
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }

        public void SetSingleLine(bool singleLine)
        {
        }

        /// <summary>
        /// There is no range check here; Android throws IndexOutOfBoundsException when the index is
        /// past the text length.
        /// </summary>
        public void SetSelection(int index)
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public class CompoundButton : Button
    {
        bool m_checked;

        public CompoundButton(Context context) : base(context)
        {
        }

        public bool Checked
        {
            get => m_checked;
            set
            {
                if (m_checked != value)
                {
                    m_checked = value;
                    CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                }
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        /// <summary>A tap toggles, then raises Click.</summary>
        internal override void PerformClick()
        {
            Checked = !Checked;
            base.PerformClick();
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context)
        {
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context)
        {
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context)
        {
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public Orientation Orientation { get; set; }

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context)
        {
        }
    }

    public class TableRow : LinearLayout
    {
        public TableRow(Context context) : base(context)
        {
        }
    }

    /// <summary>Android's simple_list_item_2: two text lines.</summary>
    public class TwoLineListItem : RelativeLayout
    {
        public TwoLineListItem(Context context) : base(context)
        {
            AddView(new TextView(context) { Id = Android.Resource.Id.Text1 });
            AddView(new TextView(context) { Id = Android.Resource.Id.Text2 });
        }

        public TextView Text1 => FindViewById<TextView>(Android.Resource.Id.Text1);

        public TextView Text2 => FindViewById<TextView>(Android.Resource.Id.Text2);
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context)
        {
        }

        internal virtual bool PerformItemClick(View row)
        {
            return false;
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    /// <summary>Tells ItemSelected after layout (posted), and only when the selection differs
    /// from the one told last, as Android does; a new adapter selects its first item.</summary>
    public class Spinner : AdapterView
    {
        BaseAdapter m_adapter;
        int m_selected = -1;
        int m_notified = -1;

        public Spinner(Context context) : base(context)
        {
        }

        public BaseAdapter Adapter
        {
            get => m_adapter;
            set
            {
                // The adapter's NotifyDataSetChanged is not followed here, unlike Android, so the
                // selection is not rechecked when the data changes.
                m_adapter = value;
                m_notified = -1;
                m_selected = value != null && value.Count > 0 ? 0 : -1;
                NotifyLater();
            }
        }

        public int SelectedItemPosition => m_selected;

        public long SelectedItemId => m_selected >= 0 ? m_adapter.GetItemId(m_selected) : long.MinValue;

        public Java.Lang.Object SelectedItem => m_selected >= 0 && m_selected < m_adapter.Count ? m_adapter.GetItem(m_selected) : null;

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public void SetSelection(int position)
        {
            m_selected = position;
            NotifyLater();
        }

        void NotifyLater()
        {
            Looper.MainLooper.Post(() =>
            {
                if (m_selected != m_notified && m_selected >= 0 && m_adapter != null && m_selected < m_adapter.Count)
                {
                    m_notified = m_selected;
                    // The view argument is always null, whereas Android passes the view shown for
                    // the selected item.
                    ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, null, m_selected, m_adapter.GetItemId(m_selected)));
                }
            });
        }
    }

    /// <summary>Shows one row view per item of its adapter.</summary>
    public class ListView : AdapterView
    {
        BaseAdapter m_adapter;

        public ListView(Context context) : base(context)
        {
        }

        public BaseAdapter Adapter
        {
            get => m_adapter;
            set
            {
                if (m_adapter != null)
                {
                    m_adapter.Changed -= Fill;
                }
                m_adapter = value;
                if (m_adapter != null)
                {
                    m_adapter.Changed += Fill;
                }
                Fill();
            }
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        /// <summary>
        /// Every row is built at once with a null convertView, so nothing is recycled; Android
        /// creates only the visible rows and reuses their views.
        /// </summary>
        void Fill()
        {
            RemoveAllViews();
            for (int i = 0; m_adapter != null && i < m_adapter.Count; i++)
            {
                AddView(m_adapter.GetView(i, null, this));
            }
        }

        internal override bool PerformItemClick(View row)
        {
            for (int i = 0; i < ChildCount; i++)
            {
                if (GetChildAt(i) == row)
                {
                    ItemClick?.Invoke(this, new ItemClickEventArgs(this, row, i, m_adapter.GetItemId(i)));
                    return true;
                }
            }
            return false;
        }
    }

    public abstract class BaseAdapter : Java.Lang.Object
    {
        internal event Action Changed;

        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public void NotifyDataSetChanged()
        {
            Changed?.Invoke();
        }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
    }

    public class ArrayAdapter : BaseAdapter
    {
        readonly Context m_context;
        readonly int m_resource;
        readonly IList m_objects;

        public ArrayAdapter(Context context, int textViewResourceId, IList objects)
        {
            m_context = context;
            m_resource = textViewResourceId;
            m_objects = objects;
        }

        public override int Count => m_objects.Count;

        public override Java.Lang.Object GetItem(int position)
        {
            var item = m_objects[position];
            return item as Java.Lang.Object ?? (Java.Lang.Object)item?.ToString();
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // The context must be an Activity or the cast throws. Where the layout's root is not a
            // TextView, Android throws IllegalStateException instead of falling back to a new one.
            var view = (convertView ?? ((Activity)m_context).LayoutInflater.Inflate(m_resource, parent, false)) as TextView
                ?? new TextView(m_context);
            view.Text = GetItem(position)?.ToString();
            return view;
        }

        /// <summary>
        /// This is ignored, since the spinner here never shows a drop-down.
        /// </summary>
        public void SetDropDownViewResource(int resource)
        {
        }
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    /// <summary>A shown toast goes on the screen the host prints next.</summary>
    public class Toast : Java.Lang.Object
    {
        readonly string m_text;

        Toast(string text)
        {
            m_text = text;
        }

        /// <summary>
        /// The duration is ignored.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            Looper.CheckLooperThread();
            return new Toast(text);
        }

        public static Toast MakeText(Context context, int resId, ToastLength duration)
        {
            return MakeText(context, ResourceTable.GetString(resId), duration);
        }

        public void Show()
        {
            Looper.MainLooper.Post(() => ActivityThread.Toasts.Add(m_text));
        }

        /// <summary>
        /// Cancel removes nothing, so a text already posted for the screen stays there, whereas
        /// Android hides the toast.
        /// </summary>
        public void Cancel()
        {
        }
    }
}

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        ClassText = 1,
        TextVariationPassword = 128,
        TextVariationVisiblePassword = 144,
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
        {
            Text = text;
            Start = start;
            BeforeCount = before;
            AfterCount = after;
        }

        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int r, int g, int b) : this(r, g, b, 255)
        {
        }

        public Color(int r, int g, int b, int a)
        {
            R = (byte)r;
            G = (byte)g;
            B = (byte)b;
            A = (byte)a;
        }

        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
        public byte A { get; }

        public static Color Argb(int alpha, int red, int green, int blue)
        {
            return new Color(red, green, blue, alpha);
        }

        public static Color White => new Color(255, 255, 255);
        public static Color Black => new Color(0, 0, 0);
        public static Color Red => new Color(255, 0, 0);
        public static Color Green => new Color(0, 128, 0);
        public static Color Gray => new Color(128, 128, 128);
        public static Color DarkGray => new Color(169, 169, 169);
        public static Color Orange => new Color(255, 165, 0);
    }
}
