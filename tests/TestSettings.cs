using Xunit;

// The three programs share DigiSave.xml and DigiSave.user beside the running assembly, so tests
// that touch them must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
