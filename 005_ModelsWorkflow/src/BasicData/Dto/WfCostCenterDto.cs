namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A cost center.
    /// </summary>
    public class WfCostCenterDto
    {
    }
}
