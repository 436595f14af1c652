/*
 * Holds a workflow request with the fields all request types share and, beside them, one detail
 * navigation per kind of request (helpdesk, training courses, health certificate, financial,
 * residence, new job, delegation and others), so a single type can carry any kind; it also carries
 * the request's signatures, files, creator, employee, track and state.
 */
using System;
using System.Collections.Generic;
using Models.Workflow.FinancialRequests.Dto;
using Models.Workflow.Helpdesk;
using Models.Workflow.RecruitRequests.Dto;

namespace Models.Workflow
{
    /// <summary>
    /// A workflow request as the request services read and show it: its codes, dates, state and
    /// who created it.
    /// </summary>
    public class WfMasterRequestDto
    {
        public int? MasterRequestCode { get; set; }
        public int RequestTypeCode { get; set; }
        public int? EmployeeCode { get; set; }
        public string EmployeeFullName { get; set; }
        public string PositionName { get; set; }
        public string SectionName { get; set; }
        public string DepartmentName { get; set; }
        public DateTime? RequestDate { get; set; }
        /// <summary>
        /// Hijri strings sit beside the DateTime values they show; CreationDate is not nullable
        /// while RequestDate is.
        /// </summary>
        public string RequestDateHijri { get; set; }
        public int? TrackCode { get; set; }
        public DateTime CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// A short code, with its display text in DepartmentApprovalName.
        /// </summary>
        public short DepartmentApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        public string UserPendingName { get; set; }
        public bool HaveAnyApproval { get; set; }
        public bool? Canceled { get; set; }
        public byte? MainType { get; set; }
        public int CreatedBy { get; set; }
        public string CreatedByUser { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// Points to the request that a cancellation (RequestMainType.CancellationOfPrevious) acts
        /// on, and is itself a WfMasterRequestDto, so parents can chain.
        /// </summary>
        public WfMasterRequestDto ParentRequestNavigation { get; set; }
        public WfRequestTypeDto RequestTypeCodeNavigation { get; set; }
        public List<WfMasterRequestsFileDto> WfMasterRequestsFiles { get; set; }
        public HelpdeskRequestDto HelpdeskRequestNavigation { get; set; }
        /// <summary>
        /// A list because one training request can ask for several courses.
        /// </summary>
        public List<TrainingCourseRequestDto> TrainingCourseRequestNavigation { get; set; }
        public HealthCertificateRequestDto HealthCertificateRequestNavigations { get; set; }
        public FinancialPaymentHrRequestOutPutDto FinancialPaymentHrRequestNavigations { get; set; }
        public FinancialPaymentRequestDto FinancialPaymentRequestNavigations { get; set; }
        public PrintBusinessCardRequestDto PrintBusinessCardRequest { get; set; }
        public GeneralsRequestDto GeneralsRequestNavigations { get; set; }
        public IntroductionletterRequestDto IntroductionletterRequest { get; set; }
        public ChangeEmployeeDataRequestDto ChangeEmployeeDataRequest { get; set; }
        public BonusesRequestDto BonusesRequestNavigations { get; set; }
        public TransferRequestDto TransferRequestNavigations { get; set; }
        public BackToWorkRequestDto BackToWorkRequest { get; set; }
        /// <summary>
        /// NewJobRequestDto points back here through MasterRequestsCodeNavigation, and
        /// ResidenceRequestDto likewise through MasterRequestCodeNavigation, so a fully filled
        /// graph can loop.
        /// </summary>
        public NewJobRequestDto NewJobRequestNavigations { get; set; }
        public int? ModifiedBy { get; set; }
        public bool DisplayFromSig { get; set; }
        /// <summary>
        /// Each signature carries its own files; MasterRequestsSignatureFiles below holds signature
        /// files at request level, each with its StepNumber.
        /// </summary>
        public List<WfMasterRequestsSignatureDto> WfMasterRequestsSignatures { get; set; }
        public EmployeeDto EmployeeCodeNavigation { get; set; }
        public SecurityUserDto CreatedByNavigation { get; set; }
        public WfRequestStatusDto WfRequestStatus { get; set; }
        public WfTrackDto TrackCodeNavigation { get; set; }
        public ResidenceRequestDto ResidenceRequestNavigations { get; set; }
        public EmployeeDelegationRequestDto EmployeeDelegationRequestNavigations { get; set; }
        public List<WfMasterRequestsSignatureFilesDto> MasterRequestsSignatureFiles { get; set; }
    }
}
