/*
 * One signer's decision on a vacation request, in payroll's shape.
 */
using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// A vacation request signature copied to payroll VacationsRequestsSignatures.
    /// </summary>
    public class VacationsRequestsSignatureModel
    {
        /// <summary>
        /// An int here, while ResignationRequestsSignatureModel uses a long LinkSerial.
        /// </summary>
        public int LinkSerial { get; set; }
        public int? SignerNumber { get; set; }
        public string UserName { get; set; }
        public string UserFullName { get; set; }
        public string UserArabic_Name { get; set; }
        public byte? Approved { get; set; }
        public DateTime? SignDate { get; set; }
        public TimeSpan? SignTime { get; set; }
        public string SignComment { get; set; }
        /// <summary>
        /// Turn is a byte? rather than the Turn enum, so values must be cast when compared.
        /// </summary>
        public byte? Turn { get; set; }
        public string SignDatehijri { get; set; }
        public DateTime? MDT { get; set; }
    }
}
