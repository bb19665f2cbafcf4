// The engine stand-in is one single-threaded world: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
