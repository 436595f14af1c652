using System;

namespace Models.Workflow
{
    /// <summary>
    /// An employee as a request's approver or addressee: the user who signs, whether that user is
    /// active, and where mail and messages go.
    /// </summary>
    public class EmployeeDto
    {
        public int UserId { get; set; }
        public int EmployeeCode { get; set; }
        public byte Active { get; set; }
        public string English_Name { get; set; }
        public string Arabic_Name { get; set; }
        public string EMail { get; set; }
        public string Mobile { get; set; }
        public string Name { get; set; }
        public string PositionName { get; set; }
        public DateTime? ResidenceExpireDate { get; set; }
        public string ResidenceExpireDateHijiri { get; set; }
        public string ResidenceNumber { get; set; }
        public double? TotalSalary { get; set; }
        public DateTime? ContractExpireDate { get; set; }
        public short? NationalityCode { get; set; }
        public string DivisionCode { get; set; }
        public DateTime? HiringDate { get; set; }
        public string HiringDateHijri { get; set; }
        public int EstablishmentCode { get; set; }
        public string DivisionName { get; set; }
        public string NationalityName { get; set; }
    }
}
