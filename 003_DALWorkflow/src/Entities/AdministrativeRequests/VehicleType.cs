/*
 * Entity whose only member is its integer key, VehicleTypeCode.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class VehicleType
    {
        public int VehicleTypeCode { get; set; }
    }
}
