/*
 * Entity holding only its integer FundStatusCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_FundStatus
    {
        public int FundStatusCode { get; set; }
    }
}
