/*
 * Declares IoT authentication: per-serial-number connection info delivered as an observable, and
 * an API token refreshed from a username and password.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Mobile.Services.Identity
{
    public interface IIoTAuthService
    {
        IObservable<IoTConnectionInfo> GetIoTConnectionInfo(string serialNumber);
        Task<string> RefreshApiTokenAsync(string username, string password, CancellationToken ct);
    }
}
