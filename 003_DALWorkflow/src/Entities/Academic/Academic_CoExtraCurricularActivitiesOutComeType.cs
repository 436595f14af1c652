/*
 * Entity holding only its integer CoExtraCurricularActivitiesOutComeTypeCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_CoExtraCurricularActivitiesOutComeType
    {
        public int CoExtraCurricularActivitiesOutComeTypeCode { get; set; }
    }
}
