/*
 * Entity holding only its integer ScientificActivityTypeCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_ScientificActivityType
    {
        public int ScientificActivityTypeCode { get; set; }
    }
}
