/*
 * Entity holding only its integer NewSectionDepartRequestCode key.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class NewSectionDepartRequest
    {
        public int NewSectionDepartRequestCode { get; set; }
    }
}
