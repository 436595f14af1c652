/*
 * Carries one request's health certificate detail, with the renewed card's values in the Old
 * fields. Each date is held as a nullable DateTime and also as two strings, the Str and Hijri
 * fields. Nothing in the class ties these forms together, so whoever fills one form must fill the
 * others.
 */
using System;

namespace Models.Workflow
{
    /// <summary>
    /// The health certificate detail of a request: the certificate and the one it renews.
    /// </summary>
    public class HealthCertificateRequestDto
    {
        /// <summary>
        /// Links this detail row to its master request; every detail DTO here uses the same key.
        /// </summary>
        public int MasterRequestCode { get; set; }
        public HealthCertificateTypeDto HealthCertificateTypeCodeNavigation { get; set; }
        public string CardNumber { get; set; }
        public DateTime? IssueDate { get; set; }
        public DateTime? ExpireDate { get; set; }
        public string IssuePlace { get; set; }
        public DateTime? EndTrainingDate { get; set; }
        public string OldCardNumber { get; set; }
        public DateTime? OldIssueDate { get; set; }
        public DateTime? OldExpireDate { get; set; }
        public string OldIssuePlace { get; set; }
        public DateTime? OldEndTrainingDate { get; set; }
        /// <summary>
        /// Nullable, so a detail may have no type. When it is set,
        /// HealthCertificateTypeCodeNavigation holds the type's English and Arabic names, and
        /// HealthCertificateTypeNameStr holds a single text form.
        /// </summary>
        public int? HealthCertificateTypeCode { get; set; }
        public string HealthCertificateTypeNameStr { get; set; }
        public string IssueDateStr { get; set; }
        public string ExpireDateStr { get; set; }
        public string EndTrainingDateStr { get; set; }
        public string OldIssueDateStr { get; set; }
        public string OldExpireDateStr { get; set; }
        public string OldEndTrainingDateStr { get; set; }
        public string IssueDateHijri { get; set; }
        public string ExpireDateHijri { get; set; }
        public string EndTrainingDateHijri { get; set; }
        public string OldIssueDateHijri { get; set; }
        public string OldExpireDateHijri { get; set; }
        public string OldEndTrainingDateHijri { get; set; }
    }
}
