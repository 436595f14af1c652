/*
 * Entity holding only its integer SchoolTitleTypeCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_SchoolTitleType
    {
        public int SchoolTitleTypeCode { get; set; }
    }
}
