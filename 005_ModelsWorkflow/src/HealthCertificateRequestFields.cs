namespace Models.Workflow
{
    /// <summary>
    /// The template values (RequestFields) of a health certificate request: the certificate and the one it renews.
    /// </summary>
    public class HealthCertificateRequestFields : RequestFields
    {
        public string HealthCertificateTypeEnglish_Name { get; set; }
        public string HealthCertificateTypeArabic_Name { get; set; }
        public string CardNumber { get; set; }
        public string IssueDate { get; set; }
        public string ExpireDate { get; set; }
        public string IssuePlace { get; set; }
        public string EndTrainingDate { get; set; }
        public string OldCardNumber { get; set; }
        public string OldIssueDate { get; set; }
        public string OldExpireDate { get; set; }
        public string OldIssuePlace { get; set; }
        public string OldEndTrainingDate { get; set; }
    }
}
