/*
 * Entity holding only its integer SponserCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_Sponser
    {
        public int SponserCode { get; set; }
    }
}
