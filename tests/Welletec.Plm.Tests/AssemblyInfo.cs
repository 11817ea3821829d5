using Xunit;

// The program keeps static state (the SSO command map, the audit log, caches) that each started host sets up;
// test classes that start hosts run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
