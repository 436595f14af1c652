/*
 * Models one resignation request through its workflow. It holds the resigning employee and an
 * optional reason, and the track that routes it. Department and HR approval codes each sit beside
 * a WfRequestStatus navigation. It also carries creation, modification and posting audit, and a
 * later disclaimer stage with its own optional track and department approval. Its signature
 * collection gathers the per-step ResignationRequestSignature rows.
 */
using DAL.Workflow.Entities.BasicData;
using System;
using System.Collections.Generic;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class ResignationRequest
    {
        public int ResignationRequestCode { get; set; }

        /// <summary>
        /// True for a request raised from a follow-up request; WorkflowContext's query filter hides those rows.
        /// </summary>
        public bool FromFollowRequest { get; set; }
        public int EmployeeCode { get; set; }
        public Employee EmployeesCodeNavigation { get; set; }
        public DateTime ResignationDate { get; set; }
        /// <summary>
        /// Each date here has a separate Hijri text field; the class does not keep a DateTime and
        /// its text in step, so whoever writes one must write the other.
        /// </summary>
        public string ResignationDateHijri { get; set; }
        public int? ResignationReasonCode { get; set; }
        public ResignationReason ResignationReasonCodeNavigation { get; set; }
        public string Comment { get; set; }
        public int TrackCode { get; set; }
        /// <summary>
        /// Approval codes are bytes. DepartmentApproval and HRApproval are required, while
        /// DisclaimerDepartmentApproval is nullable, so the disclaimer stage can exist with no
        /// approval value yet.
        /// </summary>
        public byte DepartmentApproval { get; set; }
        public WfRequestStatus DepartmentApprovalStatusNavigation { get; set; }
        public byte HRApproval { get; set; }
        public WfRequestStatus HRApprovalStatusNavigation { get; set; }
        public int? HRApprovalUserCode { get; set; }
        public DateTime? HrapprovalDate { get; set; }
        public string HRApprovalComment { get; set; }
        public string HRApprovalDateHijri { get; set; }
        public int CreatedBy { get; set; }
        public SecurityUser CreatorUserNavigation { get; set; }
        public DateTime CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        /// <summary>
        /// Closed is a nullable bool, so null is a third state besides open and closed.
        /// </summary>
        public bool? Closed { get; set; }
        public byte MainType { get; set; }
        public int? CancelRequestNumber { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public DateTime? PostingDate { get; set; }
        public string PostingDateHijri { get; set; }
        public string AttachementFilePath { get; set; }
        public bool IsTermsAndConditionsRead { get; set; }
        public bool IsSynced { get; set; }
        public DateTime? DisclaimerDate { get; set; }
        public int? DisclaimerTrackCode { get; set; }
        public byte? DisclaimerDepartmentApproval { get; set; }
        public WfRequestStatus DisclaimerDepartmentApprovalNavigation { get; set; }
        public bool SalaryAdvanceRequired { get; set; }
        public ICollection<ResignationRequestSignature> ResignationRequestSignatures { get; set; }
    }
}
