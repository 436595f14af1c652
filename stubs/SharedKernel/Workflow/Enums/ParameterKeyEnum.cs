// Stands in for the maker's SharedKernel.Workflow.Enums.ParameterKeyEnum: configuration keys of
// ConfigParameter, whose names the code reads with nameof.
namespace SharedKernel.Workflow.Enums
{
    public enum ParameterKeyEnum
    {
        SyncUsedWebTransaction
    }
}
