using Xunit;

// The app's state (ConfigData, PINHandler, the status poller) is static, as on the phone: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
