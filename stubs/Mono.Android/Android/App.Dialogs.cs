// Stands in for Android (Mono.Android): dialogs, recorded on the screen so the host can show and press them.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Dialog : Java.Lang.Object
    {
        internal readonly Activity Owner;
        internal bool Cancelable = true;

        public Dialog(Context context)
        {
            Looper.CheckLooperThread();
            // A context that is not an Activity falls back to the top activity here. On Android,
            // showing a dialog built on the application context throws
            // WindowManager.BadTokenException.
            Owner = context as Activity ?? ActivityThread.Top;
        }

        public bool IsShowing { get; private set; }

        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;

        public void SetCancelable(bool flag)
        {
            Cancelable = flag;
        }

        /// <summary>
        /// This is ignored in this stub. Android cancels the dialog on a touch outside it when this
        /// is true.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel)
        {
        }

        public void Show()
        {
            Looper.CheckLooperThread();
            if (!IsShowing)
            {
                IsShowing = true;
                ActivityThread.Dialogs.Add(this);
            }
        }

        public void Dismiss()
        {
            if (!Looper.MainLooper.IsCurrentThread)
            {
                Looper.MainLooper.Post(Dismiss);
                return;
            }
            if (IsShowing)
            {
                IsShowing = false;
                ActivityThread.Dialogs.Remove(this);
                DismissEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Cancel()
        {
            if (!Looper.MainLooper.IsCurrentThread)
            {
                Looper.MainLooper.Post(Cancel);
                return;
            }
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }

        internal virtual string Title => null;
        internal virtual string Message => null;
        internal virtual View ContentView => null;

        /// <summary>The buttons from left to right.</summary>
        internal virtual IList<(string Text, Action Press)> Buttons => new List<(string, Action)>();
    }

    public class AlertDialog : Dialog
    {
        const int ButtonPositive = -1;
        const int ButtonNegative = -2;
        const int ButtonNeutral = -3;

        string m_title;
        string m_message;
        View m_view;
        readonly Dictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)> m_buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();

        protected AlertDialog(Context context) : base(context)
        {
        }

        public void SetTitle(string title)
        {
            m_title = title;
        }

        public void SetMessage(string message)
        {
            m_message = message;
        }

        public void SetView(View view)
        {
            m_view = view;
        }

        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler)
        {
            m_buttons[ButtonPositive] = (text, handler);
        }

        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler)
        {
            m_buttons[ButtonNegative] = (text, handler);
        }

        public void SetButton3(string text, EventHandler<DialogClickEventArgs> handler)
        {
            m_buttons[ButtonNeutral] = (text, handler);
        }

        internal override string Title => m_title;
        internal override string Message => m_message;
        internal override View ContentView => m_view;

        internal override IList<(string Text, Action Press)> Buttons
        {
            get
            {
                var buttons = new List<(string, Action)>();
                foreach (var which in new[] { ButtonNegative, ButtonNeutral, ButtonPositive })
                {
                    (string Text, EventHandler<DialogClickEventArgs> Handler) button;
                    if (m_buttons.TryGetValue(which, out button))
                    {
                        buttons.Add((button.Text, () =>
                        {
                            button.Handler?.Invoke(this, new DialogClickEventArgs(which));
                            Dismiss();
                        }));
                    }
                }
                return buttons;
            }
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context m_context;
            readonly List<Action<AlertDialog>> m_steps = new List<Action<AlertDialog>>();

            public Builder(Context context)
            {
                m_context = context;
            }

            public Builder SetTitle(string title)
            {
                m_steps.Add(d => d.SetTitle(title));
                return this;
            }

            public Builder SetTitle(int titleId)
            {
                return SetTitle(ResourceTable.GetString(titleId));
            }

            public Builder SetMessage(string message)
            {
                m_steps.Add(d => d.SetMessage(message));
                return this;
            }

            public Builder SetMessage(int messageId)
            {
                return SetMessage(ResourceTable.GetString(messageId));
            }

            public Builder SetCancelable(bool cancelable)
            {
                m_steps.Add(d => d.SetCancelable(cancelable));
                return this;
            }

            public Builder SetView(View view)
            {
                m_steps.Add(d => d.SetView(view));
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                m_steps.Add(d => d.SetButton(text, handler));
                return this;
            }

            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler)
            {
                return SetPositiveButton(ResourceTable.GetString(textId), handler);
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                m_steps.Add(d => d.SetButton2(text, handler));
                return this;
            }

            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler)
            {
                return SetNegativeButton(ResourceTable.GetString(textId), handler);
            }

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(m_context);
                foreach (var step in m_steps)
                {
                    step(dialog);
                }
                return dialog;
            }
        }
    }

    /// <summary>
    /// This is only an AlertDialog here: no spinner or progress bar is drawn, unlike Android's
    /// ProgressDialog.
    /// </summary>
    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context)
        {
        }
    }

    public class TimePickerDialog : AlertDialog
    {
        readonly EventHandler<TimeSetEventArgs> m_callback;
        readonly EditText m_time;

        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            m_callback = callBack;
            // An EditText holding HH:mm takes the place of Android's time picker widget, and
            // is24HourView is ignored. For example, hour 9, minute 5 shows 09:05, and OK splits at
            // ':' to hand back 9 and 5.
            m_time = new EditText(context) { Text = hourOfDay.ToString("00") + ":" + minute.ToString("00") };
            SetView(m_time);
            // The button texts are fixed English words here, where Android takes them from its own
            // translated resources.
            SetButton2("Cancel", null);
            SetButton("OK", (s, e) =>
            {
                var parts = m_time.Text.Split(':');
                m_callback?.Invoke(this, new TimeSetEventArgs(int.Parse(parts[0]), int.Parse(parts[1])));
            });
        }

        public class TimeSetEventArgs : EventArgs
        {
            public TimeSetEventArgs(int hourOfDay, int minute)
            {
                HourOfDay = hourOfDay;
                Minute = minute;
            }

            public int HourOfDay { get; }

            public int Minute { get; }
        }
    }

    /// <summary>Shows the date as yyyy-MM-dd (month 1-12); the callback gets the month as 0-11, as on Android.</summary>
    public class DatePickerDialog : AlertDialog
    {
        readonly EventHandler<DateSetEventArgs> m_callback;
        readonly EditText m_date;

        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            m_callback = callBack;
            // For example, monthOfYear 11 shows as month 12, and OK subtracts 1 again so the
            // callback gets 11. The text can be edited freely, where Android offers a calendar or
            // spinners.
            m_date = new EditText(context) { Text = year.ToString("0000") + "-" + (monthOfYear + 1).ToString("00") + "-" + dayOfMonth.ToString("00") };
            SetView(m_date);
            SetButton2("Cancel", null);
            SetButton("OK", (s, e) =>
            {
                var parts = m_date.Text.Split('-');
                m_callback?.Invoke(this, new DateSetEventArgs(int.Parse(parts[0]), int.Parse(parts[1]) - 1, int.Parse(parts[2])));
            });
        }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(int year, int monthOfYear, int dayOfMonth)
            {
                Year = year;
                MonthOfYear = monthOfYear;
                DayOfMonth = dayOfMonth;
            }

            public int Year { get; }

            public int MonthOfYear { get; }

            public int DayOfMonth { get; }
        }
    }
}
