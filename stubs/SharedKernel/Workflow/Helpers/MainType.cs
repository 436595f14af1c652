// Stands in for the maker's SharedKernel.Workflow.Helpers.MainType: the main type of a request; an
// employee's own (new) request is 0, as the payroll sync's queries filter it (MainType=0).
namespace SharedKernel.Workflow.Helpers
{
    public enum MainType : byte
    {
        Employee = 0
    }
}
