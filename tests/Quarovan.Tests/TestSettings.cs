using Xunit;

// The framework keeps process-wide state (the transformer, the event publisher, the log), as the programs do;
// the tests therefore run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
