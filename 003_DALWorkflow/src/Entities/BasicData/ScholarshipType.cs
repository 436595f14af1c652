/*
 * Entity whose only member is its integer key, ScholarshipTypeCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class ScholarshipType
    {
        public int ScholarshipTypeCode { get; set; }
    }
}
