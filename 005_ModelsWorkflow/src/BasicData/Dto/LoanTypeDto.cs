namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A loan type.
    /// </summary>
    public class LoanTypeDto
    {
    }
}
