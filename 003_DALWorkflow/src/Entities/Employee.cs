/*
 * Declares the employee entity: an int code, English and Arabic names, string codes for section,
 * division, department, cost center and position, and optional type, level, status, location,
 * salary, date and calculation fields.
 */
using System;

namespace DAL.Workflow.Entities
{
    public class Employee
    {
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string ArabicName { get; set; }
        public string SectionCode { get; set; }
        public string DivisionCode { get; set; }
        public string DepartmentCode { get; set; }
        public byte? GeneralTypeCode { get; set; }
        /// <summary>
        /// SectionCodeNavigation is the Section object behind the string SectionCode. Division and
        /// department are held as codes only, with no navigation.
        /// </summary>
        public Section SectionCodeNavigation { get; set; }
        public string CostCenterCode { get; set; }
        public string PositionCode { get; set; }
        public int? LevelCode { get; set; }
        public DateTime? HiringDate { get; set; }
        /// <summary>
        /// HiringDateHijri is a separate string beside the DateTime? HiringDate. Both are plain
        /// auto-properties, so setting one does not set the other.
        /// </summary>
        public string HiringDateHijri { get; set; }
        public DateTime? ContractExpireDate { get; set; }
        public DateTime? ResignationDate { get; set; }
        public short? NationalityCode { get; set; }
        public double? TotalSalary { get; set; }
        public byte? HRStatusCode { get; set; }
        public byte? LocationCode { get; set; }
        public int? VacationCalcCode { get; set; }
        public bool OutAutoWeekendDay { get; set; }
        public int? CalculateAccordCode { get; set; }
        public int? ShiftCode { get; set; }
    }
}
