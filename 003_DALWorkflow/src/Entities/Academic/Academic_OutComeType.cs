/*
 * Entity holding only its integer OutComeTypeCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_OutComeType
    {
        public int OutComeTypeCode { get; set; }
    }
}
