using System;

namespace Models.Workflow
{
    /// <summary>
    /// An employee in a pick list: code and name, position, hiring, contract and resignation dates.
    /// </summary>
    public class EmployeeLookupDto
    {
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public DateTime? HiringDate { get; set; }
        public string HiringDateHijri { get; set; }
        public string PositionCode { get; set; }
        public string PositionName { get; set; }
        public DateTime? ContractExpireDate { get; set; }
        public DateTime? ResignationDate { get; set; }
    }
}
