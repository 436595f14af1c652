/*
 * Ties a stored file name to one signature id on a request, which is named by its code together
 * with its request-type code.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class RequestSignaturesFile
    {
        public int RequestSignaturesFileCode { get; set; }
        public int RequestCode { get; set; }
        public int RequestTypeCode { get; set; }
        public int SignatureId { get; set; }
        public string FileName { get; set; }
    }
}
