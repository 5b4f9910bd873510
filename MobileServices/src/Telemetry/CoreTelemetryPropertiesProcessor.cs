/*
 * Holds the app version, environment and identity provider given at construction, plus an
 * operation id, as state for a telemetry processor.
 */
namespace Mobile.Services.Telemetry
{
    using System;
    using Identity;
    using static SeldeNex.App.Framework.Network.NetworkConnect;

    public partial class CoreTelemetryPropertiesProcessor : ITelemetryProcessor
    {
        readonly RbEnvironment environment;
        readonly IIdentityProvider identityProvider;
        readonly Guid operationId;
        readonly string version;

        public CoreTelemetryPropertiesProcessor(string version, RbEnvironment environment, IIdentityProvider identityProvider)
        {
            this.version = version;
            this.environment = environment;
            this.identityProvider = identityProvider;
            // A new Guid per instance, so it stays the same for the whole lifetime of one
            // processor instance.
            operationId = Guid.NewGuid();
        }
    }
}
