namespace DAL.Workflow.Models
{
    /// <summary>
    /// A decided request to copy into payroll: its type (RequestTypeEnum), main type and code.
    /// </summary>
    public class RequestsSignatureModel
    {
        public int MainType { get; set; }
        public long? RequestCode { get; set; }
        public int RequestTypeCode { get; set; }
    }
}
