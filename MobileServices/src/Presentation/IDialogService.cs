/*
 * Declares user-facing dialogs: alerts, toasts, error notifications, password and credential
 * prompts, two-option prompts, retry prompts and spinner dialogs. Each returns an observable or a
 * disposable.
 */
using System;
using Microsoft.AppCenter.Crashes;

namespace Mobile.Services.Presentation
{
    public interface IDialogService
    {
        IObservable<string> ConfirmPasswordWithDialog(string title, string body = "");
        IObservable<object> DisplayAlert(string title, string message, string callToAction = "Ok");
        IDisposable DisplayErrorNotification(Exception exception);
        /// <summary>
        /// toastLengthMs defaults to 4000, which is four seconds.
        /// </summary>
        IDisposable DisplayToast(string message, long toastLengthMs = 4000);
        (IObservable<bool>, IObservable<bool>) PromptForOption(string title, string body, string primaryOption, string secondaryOption);
        /// <summary>
        /// The observable's element type is the exception type passed in.
        /// </summary>
        IObservable<T> PromptForRetryOrThrowAsync<T>(T ex) where T : Exception;
        IObservable<(string email, string password)> PromptForUsernameAndPassword(Exception exception, string cachedEmail);
        IDialog CreateSpinnerDialog(string title, string body = "");
        IDialog CreateCancellableSpinnerDialog(string title, string body = "");
    }
}
