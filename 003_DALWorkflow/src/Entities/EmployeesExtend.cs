/*
 * Declares extra employee data linked by EmployeeCode: a residence number and a residence expiry
 * date, with the expiry also kept as a Hijri string.
 */
using System;

namespace DAL.Workflow.Entities
{
    public class EmployeesExtend
    {
        public int EmployeeExtendCode { get; set; }
        public DateTime? ResidenceExpireDate { get; set; }
        public string ResidenceExpireDateHijri { get; set; }
        public string ResidenceNumber { get; set; }
        public int EmployeeCode { get; set; }
    }
}
