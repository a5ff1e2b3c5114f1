using Xunit;

// Log, IoC, the trace listeners and ControlValidationManager are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
