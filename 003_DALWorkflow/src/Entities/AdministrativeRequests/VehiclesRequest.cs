/*
 * Entity whose only member is its integer key, VehiclesRequestCode.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class VehiclesRequest
    {
        public int VehiclesRequestCode { get; set; }
    }
}
