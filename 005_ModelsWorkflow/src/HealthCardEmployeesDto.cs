using System;

namespace Models.Workflow
{
    /// <summary>
    /// An employee with the health card held (or none): the card, whether it has expired and its state for display.
    /// </summary>
    public class HealthCardEmployeesDto
    {
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string HealthCertificateTypeName { get; set; }
        public string PositionName { get; set; }
        public string CardNumber { get; set; }
        public DateTime? IssueDate { get; set; }
        public DateTime? ExpireDate { get; set; }
        public int IsValidHealthCertificate { get; set; }
        public string Status { get; set; }
        public string IssuePlace { get; set; }
        public DateTime? EndTrainingDate { get; set; }
        public string IssueDateHijri { get; set; }
        public string ExpireDateHijri { get; set; }
        public string EndTrainingDateHijri { get; set; }
    }
}
