using System;

namespace Models.Workflow
{
    /// <summary>
    /// Search of employees by health card: the certificate type, employee, position and date ranges.
    /// </summary>
    public class HealthCardEmployeesSerachDto
    {
        public int SrchHealthCertificateTypeCode { get; set; }
        public int? SrchEmployeeCode { get; set; }
        public string SrchPositionCode { get; set; }
        public DateTime? SrchIssueDateFrom { get; set; }
        public DateTime? SrchIssueDateTo { get; set; }
        public DateTime? SrchExpireDateFrom { get; set; }
        public DateTime? SrchExpireDateTo { get; set; }
        public DateTime? SrchEndTrainingDateFrom { get; set; }
        public DateTime? SrchEndTrainingDateTo { get; set; }
    }
}
