using Xunit;

// The module keeps static state (its load, lock, exit lists, current directory and environment):
// every test class joins this one collection, so none runs in parallel with another.
[CollectionDefinition("Module1", DisableParallelization = true)]
public class Module1Collection
{
}
