namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// An employment status type.
    /// </summary>
    public class EmploymentStatusTypesDto
    {
    }
}
