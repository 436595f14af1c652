namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class PenaltyRequest
    {
        public long PenaltyRequestCode { get; set; }
    }
}
