using Models.Workflow.BasicData.Dto;
using System.Collections.Generic;

namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// What an overtime request form shows of an employee: section, cost center, track and salary per hour.
    /// </summary>
    public class EmployeeInfoDataDto
    {
        public string EmpSections { get; set; }
        public string EmpCostCenter { get; set; }
        public int? TrackId { get; set; }
        public string TrackName { get; set; }
        public bool IsOverloadBudget { get; set; }
        public double? BasicSalary { get; set; }
        public double? SalaryForHour { get; set; }
        public List<SalaryItemDto> SalaryDetails { get; set; }
    }
}
