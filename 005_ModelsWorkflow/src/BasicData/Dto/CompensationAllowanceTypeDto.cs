namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A compensation allowance type.
    /// </summary>
    public class CompensationAllowanceTypeDto
    {
    }
}
