namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class GeneralRequestType
    {
        public int GeneralRequestTypeCode { get; set; }
    }
}
