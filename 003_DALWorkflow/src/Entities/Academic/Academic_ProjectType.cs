/*
 * Entity holding only its integer ProjectTypeCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_ProjectType
    {
        public int ProjectTypeCode { get; set; }
    }
}
