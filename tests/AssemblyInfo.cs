using Xunit;

// The suite's forms and controls share one UI thread and the registry: run the tests one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
