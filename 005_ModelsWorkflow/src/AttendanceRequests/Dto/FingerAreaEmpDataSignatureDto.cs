namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// The signature data of a finger area employee request.
    /// </summary>
    public class FingerAreaEmpDataSignatureDto
    {
    }
}
