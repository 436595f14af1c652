using System.Collections.Generic;

namespace Models.Workflow
{
    /// <summary>
    /// A signature of a request, with the files its signer attached.
    /// </summary>
    public class WfMasterRequestsSignatureDto
    {
        public int MasterRequestSignatureCode { get; set; }
        public int MasterRequestCode { get; set; }
        public int RequestTypeCode { get; set; }
        public List<WfMasterRequestsSignatureFilesDto> MasterRequestsSignatureFiles { get; set; }
        public int Approved { get; set; }
        public int Turn { get; set; }
        public SecurityUserDto UserCodeNavigation { get; set; }
    }
}
