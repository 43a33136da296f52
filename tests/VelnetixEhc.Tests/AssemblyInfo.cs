using Xunit;

// The parsers, the settings and the local dictionary are static, shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
