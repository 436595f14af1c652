using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// A new job request that creates a payroll position (and its section budget).
    /// </summary>
    public class NewJobRequestModel
    {
        public int MasterRequestCode { get; set; }
        public string PositionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int? LevelCode { get; set; }
        public int? EmployeeGradeCode { get; set; }
        public string SectionCode { get; set; }
        public DateTime? MDT { get; set; }
    }
}
