/*
 * One signature on a penalty request, found by PenaltyRequestCode, with the signing user and an
 * optional signature date.
 */
using System;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class PenaltyRequestSignature
    {
        public long PenaltyRequestSignatureCode { get; set; }
        public long PenaltyRequestCode { get; set; }
        public DateTime? SignatureDate { get; set; }
        public int SecurityUserCode { get; set; }
        public SecurityUser SecurityUserNavigation { get; set; }
    }
}
