/*
 * A disposable dialog that can be shown and hidden, with an observable that signals completion.
 */
using System;
using System.Reactive;

namespace Mobile.Services.Presentation
{
    public interface IDialog : IDisposable
    {
        IObservable<Unit> CompletionHandler { get; }

        void Hide();
        void Show();
    }
}
