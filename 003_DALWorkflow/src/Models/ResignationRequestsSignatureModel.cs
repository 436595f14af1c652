/*
 * One signer's decision on a resignation request, as copied to payroll.
 */
using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// A resignation signature copied to payroll ResignationRequestsSignatures.
    /// </summary>
    public class ResignationRequestsSignatureModel
    {
        /// <summary>
        /// LinkSerial is a long here but an int in VacationsRequestsSignatureModel.
        /// </summary>
        public long LinkSerial { get; set; }
        public int? SignerNumber { get; set; }
        public string UserName { get; set; }
        public string UserFullName { get; set; }
        public string UserArabic_Name { get; set; }
        public byte? Approved { get; set; }
        /// <summary>
        /// Held as byte? rather than the Turn enum, so values must be cast when compared with it.
        /// </summary>
        public byte? Turn { get; set; }
        public DateTime? SignDate { get; set; }
        public string SignDateHijri { get; set; }
        public TimeSpan? SignTime { get; set; }
        public string SignComment { get; set; }
        public DateTime? MDT { get; set; }
    }
}
