/*
 * Declares one signature on a casual request: the request and the signing security user, each with
 * an id and a navigation, an optional signature date, and a byte Approved code with its
 * WfRequestStatus navigation.
 */
using System;

namespace DAL.Workflow.Entities.RecruitRequests
{
    public class WF_CasualRequestSignature
    {
        public int CasualRequestSignatureCode { get; set; }
        public int CasualRequestCode { get; set; }
        public WF_CasualRequest WF_CasualRequest { get; set; }
        public DateTime? SignatureDate { get; set; }
        public int SecurityUserCode { get; set; }
        public SecurityUser SecurityUser { get; set; }
        public byte Approved { get; set; }
        public WfRequestStatus WF_RequestStatus { get; set; }
    }
}
