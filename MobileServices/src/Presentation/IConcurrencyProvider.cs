/*
 * Supplies three Rx schedulers, for default, main-thread and task-pool work, through one
 * interface.
 */
using System.Reactive.Concurrency;

namespace Mobile.Services.Presentation
{
    public interface IConcurrencyProvider
    {
        IScheduler Default { get; }
        IScheduler MainThread { get; }
        IScheduler TaskPool { get; }
    }
}
