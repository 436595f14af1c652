/*
 * Entity holding only its integer CoExtraCurricularLocationCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_CoExtraCurricularLocation
    {
        public int CoExtraCurricularLocationCode { get; set; }
    }
}
