namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// What a signature save on a finger area employee request needs.
    /// </summary>
    public class FingerAreaEmpDataForSaveSignatureDto
    {
    }
}
