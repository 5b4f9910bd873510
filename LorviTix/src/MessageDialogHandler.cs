/*
 * Builds and shows modal Android dialogs for the current activity
 * (AndroidConstants.CurrentActivity): one with no buttons, some with one to three buttons, and one
 * with a single-line text field. Each method creates the dialog, wires click handlers that run the
 * caller's callback and then close the dialog, and applies the cancel flags. It then shows the
 * dialog and returns it, so the caller can update or dismiss it later. When a dialog is
 * cancelable, closing it with back or an outside touch runs the same callback as one chosen
 * button.
 */
using System;
using Android.App;
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Widget;

namespace LorviTix
{
    public static class MessageDialogHandler
    {
        /// <summary>
        /// A ProgressDialog is used because it has no buttons by default, and it can be returned as
        /// an AlertDialog because ProgressDialog derives from it. The cancel flags are applied
        /// after Show. update_function receives the dialog already on screen. With is_cancelable
        /// false the user cannot close it, so the caller must keep the returned dialog and dismiss
        /// it.
        /// </summary>
        public static AlertDialog ShowMessageWithoutButton(string title, string message, bool is_cancelable = false, Action<AlertDialog> update_function = null)
        {
            ProgressDialog alert = new ProgressDialog(AndroidConstants.CurrentActivity);
            alert.SetTitle(title);
            alert.SetMessage(message);
            alert.Show();
            alert.SetCanceledOnTouchOutside(is_cancelable);
            alert.SetCancelable(is_cancelable);
            update_function?.Invoke(alert);
            return alert;
        }

        /// <summary>
        /// The single button goes in the positive slot; clicking it runs cb_func and then
        /// dismisses. Dismiss does not raise CancelEvent, so cb_func runs once whether the user
        /// clicks the button or cancels. The default is_cancelable is true, unlike the other
        /// builders.
        /// </summary>
        public static AlertDialog ShowMessageWithOneButton(string title, string message, string btn_text, Action cb_func = null, bool is_cancelable = true)
        {
            var alert = new AlertDialog.Builder(AndroidConstants.CurrentActivity).Create();
            alert.SetTitle(title);
            alert.SetMessage(message);
            alert.SetButton(btn_text, (sender, e) =>
            {
                cb_func?.Invoke();
                alert.Dismiss();
            });
            if (is_cancelable)
            {
                alert.CancelEvent += (s, e) =>
                {
                    cb_func?.Invoke();
                };
            }
            alert.SetCanceledOnTouchOutside(is_cancelable);
            alert.SetCancelable(is_cancelable);
            alert.Show();
            return alert;
        }

        /// <summary>
        /// btn_text_1 goes in the negative slot through SetButton2 and btn_text_2 in the positive
        /// slot through SetButton. A cancel by back or an outside touch is treated as choosing the
        /// second button, so cb_func_2 runs.
        /// </summary>
        public static AlertDialog ShowMessageWithTwoButtons(string title, string message, string btn_text_1, string btn_text_2, bool is_cancelable = false, Action cb_func_1 = null, Action cb_func_2 = null)
        {
            var alert = new AlertDialog.Builder(AndroidConstants.CurrentActivity).Create();
            alert.SetTitle(title);
            alert.SetMessage(message);
            alert.SetButton2(btn_text_1, (sender, e) =>
            {
                cb_func_1?.Invoke();
                alert.Dismiss();
            });
            alert.SetButton(btn_text_2, (sender, e) =>
            {
                cb_func_2?.Invoke();
                alert.Dismiss();
            });
            if (is_cancelable)
            {
                alert.CancelEvent += (s, e) =>
                {
                    cb_func_2?.Invoke();
                };
            }
            alert.SetCanceledOnTouchOutside(is_cancelable);
            alert.SetCancelable(is_cancelable);
            alert.Show();
            return alert;
        }

        /// <summary>
        /// The slots are negative for button 1, neutral for button 2 through SetButton3, and
        /// positive for button 3. When cancelable, a cancel runs cb_func_3, the same as clicking
        /// the third button.
        /// </summary>
        public static AlertDialog ShowMessageWithThreeButtons(string title, string message, string btn_text_1, string btn_text_2, string btn_text_3, bool is_cancelable = false,
            Action cb_func_1 = null, Action cb_func_2 = null, Action cb_func_3 = null)
        {
            var alert = new AlertDialog.Builder(AndroidConstants.CurrentActivity).Create();
            alert.SetTitle(title);
            alert.SetMessage(message);
            alert.SetButton2(btn_text_1, (sender, e) =>
            {
                cb_func_1?.Invoke();
                alert.Dismiss();
            });
            alert.SetButton3(btn_text_2, (sender, e) =>
            {
                cb_func_2?.Invoke();
                alert.Dismiss();
            });
            alert.SetButton(btn_text_3, (sender, e) =>
            {
                cb_func_3?.Invoke();
                alert.Dismiss();
            });
            if (is_cancelable)
            {
                alert.CancelEvent += (s, e) =>
                {
                    cb_func_3?.Invoke();
                };
            }
            alert.SetCanceledOnTouchOutside(is_cancelable);
            alert.SetCancelable(is_cancelable);
            alert.Show();
            return alert;
        }

        public static AlertDialog ShowMessageWithOneEditText(string title, string message, string btn_text_confirm, Action<string> cb_func_confirm, bool is_cancelable = false, string btn_text_cancel = "", Action cb_func_cancel = null, bool is_password = true)
        {
            var alert = new AlertDialog.Builder(AndroidConstants.CurrentActivity).Create();
            alert.SetTitle(title);
            alert.SetMessage(message);

            // The vertical layout stacks the text field above the optional show-password check
            // box.
            LinearLayout lay_out = new LinearLayout(AndroidConstants.CurrentActivity);
            EditText text_password = new EditText(AndroidConstants.CurrentActivity);
            text_password.SetSingleLine(true);
            lay_out.Orientation = Orientation.Vertical;
            lay_out.AddView(text_password);

            if (is_password)
            {
                // ClassText has to be combined with the password variation in this assignment and
                // in the toggle below, or the field loses its text class and masking.
                text_password.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;

                Android.Widget.CheckBox show_check = new CheckBox(AndroidConstants.CurrentActivity);
                show_check.Text = AndroidConstants.CurrentActivity.GetString(Resource.String.message_dialog_checkbox);
                show_check.CheckedChange += (s, e) =>
                {
                    text_password.InputType = InputTypes.ClassText | (e.IsChecked ? InputTypes.TextVariationVisiblePassword : InputTypes.TextVariationPassword);
                };

                show_check.SetMinHeight(44);
                lay_out.AddView(show_check);
            }

            alert.SetView(lay_out);
            
            // With cancel text, cancel takes the positive slot and confirm the negative slot. With
            // the default empty text, confirm is the only button and sits in the positive slot.
            if (btn_text_cancel != string.Empty)
            {
                alert.SetButton(btn_text_cancel, (sender, e) =>
                {
                    cb_func_cancel?.Invoke();
                    alert.Dismiss();
                });
                alert.SetButton2(btn_text_confirm, (sender, e) =>
                {
                    // The raw field text goes to the callback as entered, possibly empty; no check
                    // is made here.
                    cb_func_confirm?.Invoke(text_password.Text);
                    alert.Dismiss();
                });
            } else
            {
                alert.SetButton(btn_text_confirm, (sender, e) =>
                {
                    cb_func_confirm?.Invoke(text_password.Text);
                    alert.Dismiss();
                });
            }
            
            // The cancel path calls cb_func_cancel even when no cancel button was created.
            if (is_cancelable)
            {
                alert.CancelEvent += (s, e) =>
                {
                    cb_func_cancel?.Invoke();
                };
            }
            
            alert.SetCanceledOnTouchOutside(is_cancelable);
            alert.SetCancelable(is_cancelable);
            alert.Show();

            return alert;
        }
    }
}
