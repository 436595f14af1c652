namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// The details of one loan type.
    /// </summary>
    public class LoanTypeDetialsDto
    {
    }
}
