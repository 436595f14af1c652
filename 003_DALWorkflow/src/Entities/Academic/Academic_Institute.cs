/*
 * Entity holding only its integer InstituteCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_Institute
    {
        public int InstituteCode { get; set; }
    }
}
