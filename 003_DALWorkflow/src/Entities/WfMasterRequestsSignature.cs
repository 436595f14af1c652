namespace DAL.Workflow.Entities
{
    public class WfMasterRequestsSignature
    {
        public int MasterRequestSignatureCode { get; set; }
        public int MasterRequestCode { get; set; }
        public int UserCode { get; set; }
        public int StepNumber { get; set; }
        public int Turn { get; set; }
        public int Approved { get; set; }
        public int UserTypeCode { get; set; }
        public bool IsRecommandOnly { get; set; }
        public SecurityUser UserCodeNavigation { get; set; }
    }
}
