using Xunit;

// The suite keeps static state (project folder, program options): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
