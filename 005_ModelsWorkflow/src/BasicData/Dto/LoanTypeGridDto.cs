namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A loan type row of the search grid.
    /// </summary>
    public class LoanTypeGridDto
    {
    }
}
