/*
 * Entity holding only its integer LogisticCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_Logistic
    {
        public int LogisticCode { get; set; }
    }
}
