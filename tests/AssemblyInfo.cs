// The tests share Vars' static state and the registry, so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
