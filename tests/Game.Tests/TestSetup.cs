using Xunit;

// the game keeps its state in statics, as Unity games do: tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]
