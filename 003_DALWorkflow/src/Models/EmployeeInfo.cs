namespace DAL.Workflow.Models
{
    /// <summary>
    /// An employee as e-mail and notification templates show them: names, department, section and
    /// position in both languages, and the level that picks an e-mail template.
    /// </summary>
    public class EmployeeInfo
    {
        public int EmployeeCode { get; set; }
        public string English_Name { get; set; }
        public string Arabic_Name { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentNameAr { get; set; }
        public string SectionName { get; set; }
        public string SectionNameAr { get; set; }
        public string PositionName { get; set; }
        public string PositionNameAr { get; set; }
        public int? LevelCode { get; set; }
    }
}
