/*
 * Entity whose only member is its integer key, ScholarshipTypeContractCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class ScholarshipTypeContract
    {
        public int ScholarshipTypeContractCode { get; set; }
    }
}
