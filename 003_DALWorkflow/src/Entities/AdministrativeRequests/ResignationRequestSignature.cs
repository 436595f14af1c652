namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class ResignationRequestSignature
    {
        public int ResignationRequestSignatureCode { get; set; }
    }
}
