namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A compensation allowance type offered for a level and day.
    /// </summary>
    public class CompensationAllowanceTypeCustomDto
    {
    }
}
