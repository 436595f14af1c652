using System;
using Models.Workflow.BasicData.Dto;

namespace Models.Workflow
{
    /// <summary>
    /// The residence detail of a request: the residence type, its fees, the payment and the residence's expiry; IsGroup, LastLoop and IsSaveOther tell how a request saved for several employees handles its files.
    /// </summary>
    public class ResidenceRequestDto
    {
        public int? MasterRequestCode { get; set; }
        public int ResidenceTypeCode { get; set; }
        public string ResidenceRequestTypeName { get; set; }
        public ResidenceTypeDto ResidenceTypeCodeNavigation { get; set; }
        public double? Fee1 { get; set; }
        public double? Fee2 { get; set; }
        public double? Fee3 { get; set; }
        public double? Fee4 { get; set; }
        public double? Fee5 { get; set; }
        public string PaymentNo { get; set; }
        public DateTime? ResidenceExpireDate { get; set; }
        public bool IsGroup { get; set; }
        public bool LastLoop { get; set; }
        public bool IsSaveOther { get; set; }
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
    }
}
