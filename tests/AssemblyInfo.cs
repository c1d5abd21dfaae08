using Xunit;

// Encryption.Instance holds one key for the whole process, and PasswordLogic keeps its general
// parameters in a static field: the tests run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
