using Xunit;

// The parts share the registry, ports and one Local process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
