/*
 * Entity whose only member is its integer key, CompensationAllowanceTypeCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class CompensationAllowanceType
    {
        public int CompensationAllowanceTypeCode { get; set; }
    }
}
