namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A cost center row of the search grid.
    /// </summary>
    public class WfCostCenterGridDto
    {
    }
}
