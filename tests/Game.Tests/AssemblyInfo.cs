// The tests share the engine stand-in's statics: run them one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
