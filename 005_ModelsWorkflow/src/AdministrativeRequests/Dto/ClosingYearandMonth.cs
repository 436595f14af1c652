namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// The closing year and month that request dates are checked against.
    /// </summary>
    public class ClosingYearandMonth
    {
    }
}
