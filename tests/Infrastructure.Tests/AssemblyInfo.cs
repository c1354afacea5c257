// The host stand-in keeps one current application, so the tests run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
