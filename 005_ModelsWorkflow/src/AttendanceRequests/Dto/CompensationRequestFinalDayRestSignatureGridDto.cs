namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// A rest-day compensation final signature row of the user's grid.
    /// </summary>
    public class CompensationRequestFinalDayRestSignatureGridDto
    {
    }
}
