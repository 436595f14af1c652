/*
 * Entity holding only its integer CoExtraCurricularActivityCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_CoExtraCurricularActivity
    {
        public int CoExtraCurricularActivityCode { get; set; }
    }
}
