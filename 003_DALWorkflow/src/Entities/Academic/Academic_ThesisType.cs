/*
 * Entity holding only its integer ThesisTypeCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_ThesisType
    {
        public int ThesisTypeCode { get; set; }
    }
}
