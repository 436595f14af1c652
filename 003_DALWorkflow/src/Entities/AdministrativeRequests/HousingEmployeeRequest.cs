/*
 * Entity holding only its integer HousingEmployeeRequestCode key.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class HousingEmployeeRequest
    {
        public int HousingEmployeeRequestCode { get; set; }
    }
}
