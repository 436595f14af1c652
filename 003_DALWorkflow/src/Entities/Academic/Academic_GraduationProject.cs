/*
 * Entity holding only its integer GraduationProjectCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_GraduationProject
    {
        public int GraduationProjectCode { get; set; }
    }
}
