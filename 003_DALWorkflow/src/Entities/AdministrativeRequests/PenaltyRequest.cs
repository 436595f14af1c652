/*
 * Penalty request against one employee: penalty code and date, department and HR approval values
 * with their status rows, the track, the creating, modifying and HR approving users, and a
 * signature collection.
 */
using System;
using System.Collections.Generic;
using DAL.Workflow.Entities.BasicData;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class PenaltyRequest
    {
        public long PenaltyRequestCode { get; set; }
        public byte DepartmentApproval { get; set; }
        public WfRequestStatus DepartmentApprovalStatusNavigation { get; set; }
        /// <summary>
        /// HRApproval and HRApprovalUser are nullable, so HRApprovalStatusNavigation and
        /// HRApprovalUserNavigation may be null; DepartmentApproval is required.
        /// </summary>
        public byte? HRApproval { get; set; }
        public WfRequestStatus HRApprovalStatusNavigation { get; set; }
        public DateTime PenaltyDate { get; set; }
        public short PenaltyCode { get; set; }
        public PenaltiesList PenaltiesListNavigation { get; set; }
        public int EmployeeCode { get; set; }
        public Employee EmployeesCodeNavigation { get; set; }
        public int? HRApprovalUser { get; set; }
        public SecurityUser HRApprovalUserNavigation { get; set; }
        public DateTime CreationDate { get; set; }
        public byte MainType { get; set; }
        public string Comment { get; set; }
        public int TrackCode { get; set; }
        public WfTrack TrackCodeNavigation { get; set; }
        public int CreatorUser { get; set; }
        public SecurityUser CreatorUserNavigation { get; set; }
        public int? ModifierUser { get; set; }
        public SecurityUser ModifierUserNavigation { get; set; }
        public bool? Closed { get; set; }
        public long? CancelRequestNumber { get; set; }
        /// <summary>
        /// The signature collection has no initializer, so it is null until loaded or assigned.
        /// </summary>
        public ICollection<PenaltyRequestSignature> WFPenaltyRequestSignature { get; set; }
    }
}
