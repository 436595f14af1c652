/*
 * Entity holding only its long OverTimeSymphonyRequestSignatureId key.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class OverTimeSymphonyRequestSignature
    {
        public long OverTimeSymphonyRequestSignatureId { get; set; }
    }
}
