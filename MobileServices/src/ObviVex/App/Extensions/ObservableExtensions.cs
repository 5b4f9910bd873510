/*
 * Reactive Extensions helpers that tie work to subscription disposal, hold off subscribing or
 * connecting until a trigger observable emits, and resubscribe to a failing source under retry
 * rules. RetryWith builds its policy as a pipeline over the error stream and hands it to the
 * private RetryWhen, which resubscribes each time that pipeline emits.
 */
namespace ObviVex.App.Extensions
{
    using System;
    using System.Reactive.Disposables;
    using System.Reactive.Linq;
    using System.Reactive.Subjects;

    public static class ObservableExtensions
    {
        /// <summary>
        /// Wraps the source so the action runs when a subscriber disposes its subscription; the
        /// inner subscription is disposed at the same time.
        /// </summary>
        public static IObservable<T> OnDispose<T>(this IObservable<T> @this, Action action)
        {
            return Observable.Create<T>(obs =>
            {
                var subscription = @this.Subscribe(obs);
                var disposable = new CompositeDisposable { Disposable.Create(action), subscription };

                return disposable;
            });
        }

        /// <summary>
        /// Registers the disposable with the composite and returns it unchanged, so the call can
        /// end a subscription chain.
        /// </summary>
        public static IDisposable DisposeWith<T>(this T @this, CompositeDisposable compositeDisposable)
            where T : IDisposable
        {
            compositeDisposable.Add(@this);
            return @this;
        }

        /// <summary>
        /// Calls Connect on the source when the trigger first emits. An error from the trigger is
        /// ignored and leaves the source unconnected. Disposing the result ends the trigger
        /// subscription and also the connection, if one was made.
        /// </summary>
        public static IDisposable DelaySubscriptionUntil<T, Y>(this IConnectableObservable<T> source, IObservable<Y> delayUntilObservable)
        {
            var singleAssignmentDisopsable = new SingleAssignmentDisposable();

            var outerSubscription = delayUntilObservable
                .Take(1) // take only 1 value, two subscriptions means source will have Connect() called twice if not...
                .Subscribe(_ =>
                {
                    singleAssignmentDisopsable.Disposable = source.Connect();
                }, e =>
                {
                });

            return new CompositeDisposable { outerSubscription, singleAssignmentDisopsable };
        }

        /// <summary>
        /// Subscribes the observer to the source only after the trigger's first value. Trigger
        /// errors pass to the observer, and a trigger that completes without a value completes the
        /// observer.
        /// </summary>
        public static IObservable<T> DelaySubscriptionUntil<T, Y>(this IObservable<T> source, IObservable<Y> delayUntilObservable)
        {
            return Observable.Create<T>(observer =>
            {
                var singleAssignmentDisposable = new SingleAssignmentDisposable();

                var outerSubscription = delayUntilObservable
                    .Take(1)
                    .Subscribe(_ =>
                    {
                        singleAssignmentDisposable.Disposable = source.Subscribe(observer);
                    }, ex =>
                    {
                        // Forward errors from the sources
                        observer.OnError(ex);
                    }, () =>
                    {
                        // When we complete without getting a single result propagate an empty completed
                        if (singleAssignmentDisposable.Disposable == null)
                        {
                            // After Take(1) delivers a value it also completes, but the inner
                            // subscription is already set by then, so no completion is sent here.
                            observer.OnCompleted();
                        }
                    });

                return new CompositeDisposable { outerSubscription, singleAssignmentDisposable };
            });
        }

        /// <summary>
        /// Defer gives each subscriber its own subjects. The BehaviorSubject starts with the
        /// source, each retry signal pushes the source again, and Concat subscribes to these one
        /// after another. A run's error goes to errorSignal and is swallowed by OnErrorResumeNext,
        /// so Concat moves on; a run that completes completes errorSignal. An error from the retry
        /// signal reaches the BehaviorSubject and ends the result.
        /// </summary>
        static IObservable<T> RetryWhen<T, U>(this IObservable<T> source, Func<IObservable<Exception>, IObservable<U>> retryStream)
        {
            return Observable.Defer(() => {
                var errorSignal = new Subject<Exception>();
                var retrySignal = retryStream(errorSignal);
                var sources = new BehaviorSubject<IObservable<T>>(source);
                // Using disposes the retry-signal subscription when the result terminates or is
                // disposed.
                return Observable.Using(
                    () =>
                        retrySignal.Select(s => source)
                                   .Subscribe(sources),
                    r =>
                        sources.Select(src => 
                           src.Do(_ => { }, 
                                  sourceException => errorSignal.OnNext(sourceException), 
                                  () => errorSignal.OnCompleted())
                               .OnErrorResumeNext(Observable.Empty<T>())).Concat());
            });
        }

        /// <summary>
        ///     Retries the specified source, when an error occurs.
        /// </summary>
        /// <typeparam name="TSource">The type of the t source.</typeparam>
        /// <param name="source">The source.</param>
        /// <param name="where">
        ///     Keep retrying while the where matches an
        ///     observable.
        /// </param>
        /// <param name="maxRetries">The maximum retries.</param>
        /// <param name="exponentialBackoffStrategy">The delay.</param>
        /// <param name="onError">The await retry.</param>
        /// <param name="onCompleted">The map exception.</param>
        /// <returns>
        ///     A sequence of vales without the exceptions or new exception if the max retry/condition is except and
        ///     an
        ///     exception occurs.
        /// </returns>
        public static IObservable<TSource> RetryWith<TSource>(this IObservable<TSource> source, Func<Exception, bool> where = null, int maxRetries = int.MaxValue, Func<int, TimeSpan> exponentialBackoffStrategy = null, Func<Exception, int, IObservable<object>> onError = null, Func<Exception, Exception> onCompleted = null)
        {
            // Errors that match where (all errors if it is null) are counted from zero. With
            // maxRetries 3, the first three are retried and the fourth is rethrown, mapped through
            // onCompleted if given. Before each retry, the backoff delay for that count elapses
            // and then the onError observable must emit. Errors that don't match where go through
            // the merged branch and are rethrown at once.
            return source.RetryWhen(errors => errors.Where(e => where == null || @where(e))
                                                    .SelectMany((ex, attempt) => attempt >= maxRetries ? Observable.Throw<Exception>(ex) : Observable.Return(ex))
                                                    .SelectMany((e, attempt) => exponentialBackoffStrategy == null ? Observable.Return(e) : Observable.Timer(exponentialBackoffStrategy(attempt)).Select(_ => e))
                                                    .SelectMany((e, attempt) => onError == null ? Observable.Return(e) : onError(e, attempt).Select(_ => e))
                                                    .Catch((Exception ex) => Observable.Throw<Exception>(onCompleted != null ? onCompleted(ex) : ex))
                                      .Merge(errors.Where(e => @where != null && !@where(e))
                                                   .SelectMany(e => Observable.Throw<Exception>(e))));
        }

    }
}
