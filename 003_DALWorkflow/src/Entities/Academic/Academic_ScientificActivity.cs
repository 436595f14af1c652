/*
 * Entity holding only its integer ScientificActivityCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_ScientificActivity
    {
        public int ScientificActivityCode { get; set; }
    }
}
