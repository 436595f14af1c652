/*
 * Entity holding only its integer CurricularActivityTypeCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_CurricularActivityType
    {
        public int CurricularActivityTypeCode { get; set; }
    }
}
