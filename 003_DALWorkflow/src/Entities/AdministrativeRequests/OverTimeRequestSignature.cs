/*
 * Signature row for an overtime request with its user id, step number, turn, approval value,
 * comment and optional date.
 */
using System;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class OverTimeRequestSignature
    {
        public long OverTimeRequestSignatureId { get; set; }
        public long OverTimeRequestId { get; set; }
        public OverTimeRequest OverTimeRequestCodeNavigation { get; set; }
        /// <summary>
        /// UserId has no user navigation here, unlike the final signature class.
        /// </summary>
        public int UserId { get; set; }
        public int StepNumber { get; set; }
        public byte Turn { get; set; }
        public byte Approved { get; set; }
        public string SignatureComment { get; set; }
        public DateTime? SignatureDate { get; set; }
    }
}
