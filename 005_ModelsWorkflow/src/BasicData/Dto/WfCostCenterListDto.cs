namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A cost center in a list.
    /// </summary>
    public class WfCostCenterListDto
    {
    }
}
