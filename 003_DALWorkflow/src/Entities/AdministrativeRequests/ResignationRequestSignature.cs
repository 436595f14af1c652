/*
 * One approver's row on a resignation request, joined by ResignationRequestCode. It records the
 * user and user type, and the step number and byte turn within the route. It also holds an
 * approval byte, and an optional signature date with its Hijri text, time of day and comment.
 */
using System;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class ResignationRequestSignature
    {
        public int ResignationRequestSignatureCode { get; set; }
        public int ResignationRequestCode { get; set; }
        public int UserCode { get; set; }
        public SecurityUser SecurityUserNavigation { get; set; }
        public int UserTypeCode { get; set; }
        public int StepNumber { get; set; }
        public byte Turn { get; set; }
        public byte Approved { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        public TimeSpan? SignatureTime { get; set; }
        public string SignatureComment { get; set; }
    }
}
