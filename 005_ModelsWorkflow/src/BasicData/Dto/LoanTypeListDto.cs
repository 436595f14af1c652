namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A loan type in a list.
    /// </summary>
    public class LoanTypeListDto
    {
    }
}
