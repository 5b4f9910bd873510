namespace Mobile.Services.Telemetry
{
    using System.Collections.Generic;
    using ObviVex.App.Extensions;

    public partial class CoreTelemetryPropertiesProcessor
    {
        /// <summary>
        /// Adds the app version, environment, operation id and who the user is; a property the
        /// event already has is kept.
        /// </summary>
        public void Process(IDictionary<string, object> properties)
        {
            properties.TryAdd("Version", version);
            properties.TryAdd("Environment", environment);
            properties.TryAdd("OperationId", operationId);
            properties.TryAdd("IsLoggedIn", identityProvider.IsLoggedIn);
            properties.TryAdd("IsHomeOwner", identityProvider.IsHomeOwner);
            properties.TryAdd("IsUserInstaller", identityProvider.IsUserInstaller);
            properties.TryAdd("UserId", identityProvider.UserId);
        }
    }
}
