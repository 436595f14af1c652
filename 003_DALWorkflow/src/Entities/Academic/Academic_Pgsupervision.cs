/*
 * Entity holding only its integer PgsupervisionCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_Pgsupervision
    {
        public int PgsupervisionCode { get; set; }
    }
}
