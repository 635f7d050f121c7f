using Xunit;

// The program keeps its conversation, its IDE config and its open forms in statics: the test
// classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
