using Xunit;

// Test classes run one after another: they share the static database path and, under Mono, the
// WCF hosts of the integration tests delay System.Threading timers of tests running beside them.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
