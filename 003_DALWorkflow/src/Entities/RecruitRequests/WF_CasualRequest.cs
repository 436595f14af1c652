/*
 * Declares a casual request: department and HR approval codes, each paired with a WfRequestStatus
 * navigation, the creator and HR approver users, event place, dates and attendee count, an
 * optional currency, a track, and collections of signatures and sections.
 */
using System;
using System.Collections.Generic;

namespace DAL.Workflow.Entities.RecruitRequests
{
    public class WF_CasualRequest
    {
        public int CasualRequestCode { get; set; }
        public byte DepartmentApproval { get; set; }
        public WfRequestStatus DepartmentApprovalStatus { get; set; }
        /// <summary>
        /// HRApproval and HRApprovalUserCode are nullable while DepartmentApproval is not, so a row
        /// can carry a department code with no HR decision or approver.
        /// </summary>
        public byte? HRApproval { get; set; }
        public WfRequestStatus HRApprovalStatus { get; set; }
        public int CreatedBy { get; set; }
        public SecurityUser CreatorUser { get; set; }
        public int? HRApprovalUserCode { get; set; }
        public SecurityUser HRApprovalUser { get; set; }
        /// <summary>
        /// CancelRequestNumber and the two WF_CasualRequest navigations refer the type to itself:
        /// WF_CasualRequest2 holds one request and WF_CasualRequest1 holds a collection of them.
        /// </summary>
        public int? CancelRequestNumber { get; set; }
        public ICollection<WF_CasualRequest> WF_CasualRequest1 { get; set; }
        public WF_CasualRequest WF_CasualRequest2 { get; set; }
        public byte? CurrencyCode { get; set; }
        public Currency Currencies { get; set; }
        public byte MainType { get; set; }
        public DateTime CreationDate { get; set; }
        public string Comment { get; set; }
        public string EventLocation { get; set; }
        public int AttendeesCount { get; set; }
        public DateTime EventDateFrom { get; set; }
        /// <summary>
        /// EventDateTo is optional, while EventDateFrom is always set.
        /// </summary>
        public DateTime? EventDateTo { get; set; }
        public int TrackCode { get; set; }
        public WfTrack WF_Track { get; set; }
        public bool? Closed { get; set; }
        public ICollection<WF_CasualRequestSignature> WF_CasualRequestSignature { get; set; }
        public ICollection<WF_CasualRequestSection> WF_CasualRequestSection { get; set; }
    }
}
