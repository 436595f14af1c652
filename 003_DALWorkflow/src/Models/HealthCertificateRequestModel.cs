/*
 * Holds the same card fields as HealthCardModel, plus the master request and the certificate type,
 * and it has no MDT field.
 */
using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// A health certificate renewal request as the payroll sync reads it.
    /// </summary>
    public class HealthCertificateRequestModel
    {
        public int MasterRequestCode { get; set; }
        public int EmployeeCode { get; set; }
        /// <summary>
        /// The certificate type is a nullable byte, so it holds a code from 0 to 255 or null.
        /// </summary>
        public byte? HealthCertificateTypeCode { get; set; }
        public string CardNumber { get; set; }
        public DateTime? IssueDate { get; set; }
        public string IssueDateHijri { get; set; }
        public DateTime? ExpireDate { get; set; }
        public string ExpireDateHijri { get; set; }
        public string IssuePlace { get; set; }
        public DateTime? EndTrainingDate { get; set; }
        public string EndTrainingDateHijri { get; set; }
    }
}
