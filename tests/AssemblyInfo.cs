// The platform stand-in keeps one store and one callback table per process, so test classes run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
