using System;
using System.Collections.Generic;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.Entities.AdministrativeRequests;

namespace DAL.Workflow.Entities
{
    public class WfMasterRequest
    {
        public int MasterRequestCode { get; set; }
        public int? CancelRequestNumber { get; set; }
        public int RequestTypeCode { get; set; }
        public int? EmployeeCode { get; set; }
        public DateTime RequestDate { get; set; }
        public DateTime CreationDate { get; set; }
        public int CreatedBy { get; set; }
        public byte MainType { get; set; }
        public byte DepartmentApproval { get; set; }
        public bool? Canceled { get; set; }
        public int? ParentRequest { get; set; }
        public WfMasterRequest ParentRequestNavigation { get; set; }
        public Academic_Award AcademicAward { get; set; }
        public MaintenancesRequest MaintenancesRequestNavigations { get; set; }
        public MedicalInquiryRequest MedicalInquiryRequest { get; set; }
        public ICollection<WfMasterRequestsSignature> WfMasterRequestsSignatures { get; set; }
        public int? TrackCode { get; set; }
        public int? ModifiedBy { get; set; }
    }
}
