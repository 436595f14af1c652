/*
 * Entity holding only its integer ChangeSectionDepartRequestCode key.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class ChangeSectionDepartRequest
    {
        public int ChangeSectionDepartRequestCode { get; set; }
    }
}
