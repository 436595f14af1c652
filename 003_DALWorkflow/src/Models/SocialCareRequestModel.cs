using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// A social care request as the payroll sync reads it, with its loan amount.
    /// </summary>
    public class SocialCareRequestModel
    {
        public int MasterRequestCode { get; set; }
        public int EmployeeCode { get; set; }
        public int? NumberOfInstallments { get; set; }
        public double? LoanAmount { get; set; }
        public DateTime RequestDate { get; set; }
        public string RequestDateHijri { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? TrackCode { get; set; }
        public string RequestReason { get; set; }
        public int? LoanBandCode { get; set; }
        public byte? CalculateNumber { get; set; }
        public int? SocialCareTypeCode { get; set; }
        public int? LevelCode { get; set; }
    }
}
