/*
 * Wraps Android alert dialogs and toasts in Rx observables and disposables, so callers can show
 * prompts and tear them down by disposing. Most prompts are built inside Observable.Create, which
 * makes them cold: each subscription creates and shows its own dialog. A button handler pushes the
 * user's choice to the observer, and the returned disposable dismisses the dialog. Dialogs are
 * shown through RunOnUiThread on the activity passed to the constructor. DisposableDialog holds an
 * already created dialog for progress display and exposes its dismiss and cancel events.
 */
using System;
using ObviVex.App.Exceptions;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Android.App;
using Android.Views;
using Android.Widget;
using System.Reactive.Disposables;
using Android.Content;
using LorviTix.Utilities;
using LorviTix.Frameworks;
using ObviVex.App.Extensions;

namespace LorviTix.Utilities
{
    /// <summary>
    /// Holds one created AlertDialog and runs Show, Dismiss and Dispose on the UI thread. Each
    /// checks IsShowing first, so a second Show or Dismiss in a row does nothing.
    /// </summary>
    public class DisposableDialog : IDisposable
    {
        readonly Android.App.Activity CurrentContext;
        readonly AlertDialog alertDialog;
        public readonly IObservable<EventPattern<object>> DismissEvent;
        public readonly IObservable<EventPattern<object>> CancelEvent;

        public DisposableDialog(AlertDialog dialog, Android.App.Activity activity)
        {
            alertDialog = dialog;

            // FromEventPattern attaches the handler when a subscription starts and detaches it
            // when the subscription ends. A subscriber therefore sees only the events fired while
            // it is subscribed.
            DismissEvent = Observable.FromEventPattern(ev => dialog.DismissEvent += ev, ev => dialog.DismissEvent -= ev);
            CancelEvent = Observable.FromEventPattern(ev => dialog.CancelEvent += ev, ev => dialog.CancelEvent -= ev);

            CurrentContext = activity;
        }

        public void Dismiss()
        {
            CurrentContext.RunOnUiThread(() =>
            {
                if (alertDialog.IsShowing)
                {
                    alertDialog.Dismiss();
                }
            });
        }

        public void Show()
        {
            CurrentContext.RunOnUiThread(() =>
            {
                if (!alertDialog.IsShowing)
                {
                    alertDialog.Show();
                }
            });
        }

        public void Dispose()
        {
            // Disposal is queued on the UI thread after the dismissal, so the dialog is disposed
            // only after it has been dismissed.
            Dismiss();
            CurrentContext.RunOnUiThread(alertDialog.Dispose);
        }
    }

    public class DialogService
    {
        Activity CurrentContext;

        public DialogService(Activity context)
        {
            CurrentContext = context;
        }

        /// <summary>
        /// Returns one observable per button. Each emits true once and completes when its own
        /// button is pressed. TakeUntil completes the other observable without a value, so across
        /// both observables a caller sees exactly one choice.
        /// </summary>
        public (IObservable<bool>, IObservable<bool>) PromptForOption(string title, string body, string primaryOption, string secondaryOption)
        {
            // ReplaySubjects keep a click that happens before the caller has subscribed to the
            // returned pair.
            var primaryAction = new ReplaySubject<bool>();
            var secondaryAction = new ReplaySubject<bool>();

            CurrentContext.RunOnUiThread(() =>
            {
                MessageDialogHandler.ShowMessageWithTwoButtons(title, body, primaryOption, secondaryOption, false,
                cb_func_1: () =>
                {
                    primaryAction.OnNext(true);
                    primaryAction.OnCompleted();
                }, cb_func_2: () =>
                {
                    secondaryAction.OnNext(true);
                    secondaryAction.OnCompleted();
                });
            });

            // For example, when the secondary button is pressed, the second observable yields true
            // and completes. The first ends empty, because secondaryAction fired its TakeUntil.
            return (primaryAction.Take(1).TakeUntil(secondaryAction), secondaryAction.Take(1).TakeUntil(primaryAction));
        }

        /// <summary>
        /// The dialog is cancelable by back or outside touch only when userCanDismiss is true. It
        /// is not shown here: callers show it through the returned DisposableDialog.
        /// </summary>
        public DisposableDialog DisplayProgress(string title, string body, bool userCanDismiss = false)
        {
            var alertDialog = new AlertDialog.Builder(CurrentContext);

            alertDialog.SetTitle(title);
            alertDialog.SetMessage(body);
            alertDialog.SetCancelable(userCanDismiss);

            DisposableDialog displayNotification = null;

            CurrentContext.RunOnUiThread(() =>
            {
                displayNotification = new DisposableDialog(alertDialog.Create(), CurrentContext);
            });

            return displayNotification;
        }

        /// <summary>
        /// Emits the typed text once and completes when the positive button is pressed. Cancel,
        /// back or an outside touch complete with no value, so an empty completion means the user
        /// backed out.
        /// </summary>
        public IObservable<string> ConfirmPasswordWithDialog(string title, string body = "")
        {
            return Observable.Create<string>(observer =>
            {
                var dialogView = CurrentContext.LayoutInflater.Inflate(Resource.Layout.dialog_username_password, null);
                var editInput = dialogView.FindViewById<EditText>(2131165299);
                var showPasswordToggle = dialogView.FindViewById<CheckBox>(2131165298);

                // Scan without a seed passes the first true through and then negates the previous
                // state on each click. Successive clicks therefore give visible, hidden, visible
                // and so on.
                var passwordToggleEvents = Observable.FromEventPattern(ev => showPasswordToggle.Click += ev, ev => showPasswordToggle.Click -= ev)
                    .Select(_ => true)
                    .Scan((prev, _) => !prev)
                    .Subscribe(state =>
                    {
                        editInput.InputType = state ? Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationVisiblePassword : Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;
                        // SetSelection with the text length puts the cursor after the last
                        // character once the input type has been swapped.
                        editInput.SetSelection(editInput.Text.Length);
                    });

                var dialogBuilder = new AlertDialog.Builder(CurrentContext);

                dialogBuilder.SetView(dialogView);
                dialogBuilder.SetTitle(title);
                dialogBuilder.SetCancelable(true);
                dialogBuilder.SetNegativeButton(Resource.String.cancel, (d, e) =>
                {
                    observer.OnCompleted();
                });
                dialogBuilder.SetPositiveButton(Resource.String.yes, (d, e) =>
                {
                    observer.OnNext(editInput.Text);
                    observer.OnCompleted();
                });

                var dialog = dialogBuilder.Create();

                CurrentContext.RunOnUiThread(() =>
                {
                    dialog.Show();
                });

                // Any dismissal completes the observer. After a button press this is a second
                // completion, which the observer from Observable.Create ignores once it has
                // terminated.
                var dismisalSubscription = Observable.FromEventPattern(ev => dialog.DismissEvent += ev, ev => dialog.DismissEvent -= ev)
                    .Subscribe(_ => { observer.OnCompleted(); });

                // Unsubscribing detaches both handlers first, then cancels the dialog if it is
                // still on screen.
                return () =>
                {
                    dismisalSubscription.Dispose();
                    passwordToggleEvents.Dispose();

                    if (dialog.IsShowing)
                    {
                        dialog.Cancel();
                    }
                };

            });
        }

        /// <summary>
        /// Only a UserFriendlyException has its message shown verbatim; any other exception gets
        /// the generic error string instead of its own message.
        /// </summary>
        public IDisposable DisplayErrorNotification(Exception exception)
        {
            if (exception is UserFriendlyException e)
            {
                return DisplayToast(e.Message);
            }
            else
            {
                return DisplayToast(Resource.String.generalErrorDesc);
            }
        }

        /// <summary>
        /// Shows a login dialog that cannot be dismissed by back or outside touch, prefilled from
        /// the exception. Continue emits the email and password pair and completes. Cancel errors
        /// with an OperationCanceledException that wraps the original exception. Unlike
        /// ConfirmPasswordWithDialog, backing out here is an error rather than an empty completion.
        /// </summary>
        public IObservable<(string email, string password)> PromptForUsernameAndPassword(Exception exception, string cachedEmail)
        {
            return Observable.Create<(string email, string password)>(observer =>
            {
                var disposable = new CompositeDisposable();

                CurrentContext.RunOnUiThread(() =>
                {
                    var dialogView = CurrentContext.LayoutInflater.Inflate(Resource.Layout.login_failed_dialog, null);
                    var emailInput = dialogView.FindViewById<EditText>(Resource.Id.emailInput);
                    var errorMessage = dialogView.FindViewById<TextView>(Resource.Id.errorMessage);
                    var passwordInput = dialogView.FindViewById<EditText>(Resource.Id.passwordInput);
                    errorMessage.SetText(exception.Message, TextView.BufferType.Normal);

                    // After a credential failure both fields are refilled with the failed attempt.
                    // Otherwise only the cached email is filled and the password stays empty.
                    if (exception is InvalidLoginCredentialException credentialException)
                    {
                        emailInput.SetText(credentialException.EmailAttempt, TextView.BufferType.Normal);
                        passwordInput.SetText(credentialException.PasswordAttempt, TextView.BufferType.Normal);
                    }
                    else
                    {
                        emailInput.SetText(cachedEmail, TextView.BufferType.Normal);
                    }

                    // With a non-blank cached email, focus starts in the password field.
                    if (!string.IsNullOrWhiteSpace(cachedEmail))
                    {
                        passwordInput.RequestFocus();
                    }

                    var showPasswordToggle = dialogView.FindViewById<CheckBox>(Resource.Id.showPassword);

                    // After a credential failure the password is shown in clear text and the
                    // checkbox starts checked, so the toggle's seed below begins from true.
                    if (exception is InvalidLoginCredentialException)
                    {
                        showPasswordToggle.Checked = true;
                        passwordInput.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationVisiblePassword;
                        passwordInput.SetSelection(passwordInput.Text.Length);
                    }

                    // Scan is seeded with the checkbox state, so the first click flips away from
                    // it. For example, a checked box gives false and hides the password, a second
                    // click gives true.
                    Observable.FromEventPattern(ev => showPasswordToggle.Click += ev, ev => showPasswordToggle.Click -= ev)
                        .Select(_ => true)
                        .Scan(showPasswordToggle.Checked, (prev, _) => !prev)
                        .Subscribe(state =>
                        {
                            passwordInput.InputType = state ? Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationVisiblePassword : Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;
                            passwordInput.SetSelection(passwordInput.Text.Length);
                        })
                        .DisposeWith(disposable);

                    var dialogBuilder = new AlertDialog.Builder(CurrentContext);

                    dialogBuilder.SetView(dialogView);
                    dialogBuilder.SetTitle("Login");
                    dialogBuilder.SetCancelable(false);
                    dialogBuilder.SetNegativeButton("Cancel", (d, e) =>
                    {
                        observer.OnError(new OperationCanceledException("User canceled operation", exception));
                    });
                    dialogBuilder.SetPositiveButton("Continue", (d, e) =>
                    {
                        observer.OnNext((emailInput.Text, passwordInput.Text));
                        observer.OnCompleted();
                    });

                    var dialog = dialogBuilder.Create();

                    dialog.Show();

                    // If the composite was already disposed, DisposeWith runs this cleanup at
                    // once, so the dialog just shown is cancelled on the next UI pass.
                    Disposable.Create(() =>
                    {
                        CurrentContext.RunOnUiThread(() =>
                        {
                            if (dialog.IsShowing)
                            {
                                dialog.Cancel();
                                dialog.Dispose();
                                dialogView.Dispose();
                            }
                        });
                    })
                    .DisposeWith(disposable);
                });

                return disposable;
            });
        }

        /// <summary>
        /// Shows a long toast on the UI thread and returns a handle that cancels it. If the handle
        /// is disposed before the UI thread runs this block, the toast is never shown, and the
        /// cleanup added to the already disposed composite runs immediately.
        /// </summary>
        public IDisposable DisplayToast(string message)
        {
            var disposable = new CompositeDisposable();

            CurrentContext.RunOnUiThread(() =>
            {
                Toast toast = Toast.MakeText(CurrentContext, message, ToastLength.Long);

                if (!disposable.IsDisposed)
                {
                    toast.Show();
                }

                disposable.Add(Disposable.Create(() =>
                {
                    toast.Cancel();
                    toast.Dispose();
                }));
            });

            return disposable;
        }

        /// <summary>
        /// The string resource is resolved on the calling thread before deferring to the string
        /// overload.
        /// </summary>
        public IDisposable DisplayToast(int resourceId)
        {
            return DisplayToast(CurrentContext.GetString(resourceId));
        }

        /// <summary>
        /// Uses a fixed title with the exception message as the body.
        /// </summary>
        public IObservable<object> DisplayAlert(Exception e, string callToAction = "Ok")
        {
            return DisplayAlert("Action required", e.Message, callToAction);
        }

        /// <summary>
        /// Emits Unit once and completes when the single button is pressed. Back and outside touch
        /// are disabled, so that button is the only way to get a value. BluetoothPermissionHandler
        /// relies on this to open settings or request permissions only after the press.
        /// </summary>
        public IObservable<object> DisplayAlert(string title, string message, string callToAction = "Ok")
        {
            return Observable.Create<object>(observer =>
            {
                var disposable = new CompositeDisposable();
                var dialogBuilder = new AlertDialog.Builder(CurrentContext);

                dialogBuilder.SetTitle(title);
                dialogBuilder.SetMessage(message);
                dialogBuilder.SetCancelable(false);
                dialogBuilder.SetPositiveButton(callToAction, (d, e) =>
                {
                    observer.OnNext(Unit.Default);
                    observer.OnCompleted();
                });

                CurrentContext.RunOnUiThread(() =>
                {
                    var dialog = dialogBuilder.Create();

                    // Skips showing if the subscriber unsubscribed before the UI thread reached
                    // this point; the cleanup added below then runs at once.
                    if (!disposable.IsDisposed)
                    {
                        dialog.Show();
                    }

                    // Unsubscribing dismisses and disposes the dialog, posted back onto the UI
                    // thread.
                    disposable.Add(Disposable.Create(() =>
                    {
                        CurrentContext.RunOnUiThread(() =>
                        {
                            dialog.Dismiss();
                            dialog.Dispose();
                        });
                    }));
                });

                return disposable;
            });   
        }

        /// <summary>
        /// Turns an exception into a retry choice. Try Again emits the same exception and
        /// completes, while Cancel passes it on through OnError. Subscribers therefore see the
        /// error only when the user gives up.
        /// </summary>
        public IObservable<T> PromptForRetryOrThrowAsync<T>(T ex) where T : Exception
        {
            return Observable.Create<T>(observer =>
            {
                var disposable = new CompositeDisposable();
                var dialogBuilder = new AlertDialog.Builder(CurrentContext);

                // A UserFriendlyException supplies the title from Message and the body from
                // Description; other exceptions get a fixed title and their own message.
                if (ex is UserFriendlyException friendlyException)
                {
                    dialogBuilder.SetTitle(friendlyException.Message);
                    dialogBuilder.SetMessage(friendlyException.Description);
                }
                else
                {
                    dialogBuilder.SetTitle("Error");
                    dialogBuilder.SetMessage(ex.Message);
                }
                // Back and outside touch are disabled, so the sequence ends only through one of
                // the two buttons or by unsubscribing.
                dialogBuilder.SetCancelable(false);
                dialogBuilder.SetNegativeButton("Cancel", (d, e) =>
                {
                    observer.OnError(ex);
                });
                dialogBuilder.SetPositiveButton("Try Again", (d, e) =>
                {
                    observer.OnNext(ex);
                    observer.OnCompleted();
                });

                CurrentContext.RunOnUiThread(() =>
                {
                    var dialog = dialogBuilder.Create();

                    if (!disposable.IsDisposed)
                    {
                        dialog.Show();
                    }

                    disposable.Add(Disposable.Create(() =>
                    {
                        CurrentContext.RunOnUiThread(() =>
                        {
                            dialog.Dismiss();
                            dialog.Dispose();
                        });
                    }));
                });

                return disposable;
            });
        }
    }
}
