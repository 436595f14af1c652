using DAL.Workflow.Entities.TrainingCoursesRequests;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.Entities.FinancialRequests;
using DAL.Workflow.Entities.BasicData;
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
        public string Notes { get; set; }
        public string FileName { get; set; }
        public WfRequestType RequestTypeCodeNavigation { get; set; }
        public ICollection<WfMasterRequestsFile> WfMasterRequestsFiles { get; set; }
        public HelpdeskRequest HelpdeskRequestNavigation { get; set; }
        public ICollection<TrainingCourseRequest> TrainingCourseRequestNavigation { get; set; }
        public HealthCertificateRequest HealthCertificateRequestNavigations { get; set; }
        public FinancialPaymentHrRequest FinancialPaymentHrRequestNavigations { get; set; }
        public FinancialPaymentRequest FinancialPaymentRequestNavigations { get; set; }
        public PrintBusinessCardRequest PrintBusinessCardRequest { get; set; }
        public GeneralsRequest GeneralsRequestNavigations { get; set; }
        public IntroductionletterRequest IntroductionletterRequest { get; set; }
        public ChangeEmployeeDataRequest ChangeEmployeeDataRequest { get; set; }
        public BonusesRequest BonusesRequestNavigations { get; set; }
        public TransferRequest TransferRequestNavigations { get; set; }
        public BackToWorkRequest BackToWorkRequest { get; set; }
        public WF_NewJobRequest NewJobRequestNavigations { get; set; }
        public SalaryAdvanceRequest SalaryAdvanceRequestNavigations { get; set; }
        public DateTime? ModificationDate { get; set; }
        public WfRequestStatus WfRequestStatus { get; set; }
        public SecurityUser CreatedByNavigation { get; set; }
        public WfTrack TrackCodeNavigation { get; set; }
        public string CreationDateHijri { get; set; }
        public string RequestDateHijri { get; set; }
    }
}
