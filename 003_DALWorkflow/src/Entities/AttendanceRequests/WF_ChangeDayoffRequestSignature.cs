/*
 * One signature on a day-off change request, keyed by a 64-bit id and joined by
 * ChangeDayoffRequestId. It holds the signing user with navigation, an optional date, and an
 * approval byte with its WfRequestStatus navigation.
 */
using System;

namespace DAL.Workflow.Entities.AttendanceRequests
{
    public class WF_ChangeDayoffRequestSignature
    {
        public long ChangeDayoffRequestSignatureId { get; set; }
        public long ChangeDayoffRequestId { get; set; }
        public DateTime? SignatureDate { get; set; }
        public int SecurityUserCode { get; set; }
        public SecurityUser SecurityUser { get; set; }
        public byte Approved { get; set; }
        public WfRequestStatus WF_RequestStatus { get; set; }
    }
}
