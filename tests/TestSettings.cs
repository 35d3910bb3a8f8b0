// The tests share one running site and database: run them one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
