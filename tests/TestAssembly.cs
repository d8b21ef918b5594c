using Xunit;

// The programs share process-wide state (Mono's registry, IPC channels, static settings): run the tests one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
