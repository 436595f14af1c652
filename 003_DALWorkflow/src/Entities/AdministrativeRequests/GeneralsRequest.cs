/*
 * General request for a master request, holding its GeneralRequestTypeCode and the
 * GeneralRequestType navigation.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class GeneralsRequest
    {
        public int MasterRequestCode { get; set; }
        public int GeneralRequestTypeCode { get; set; }
        public GeneralRequestType GeneralRequestTypeCodeNavigation { get; set; }
    }
}
