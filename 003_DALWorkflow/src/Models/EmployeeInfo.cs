namespace DAL.Workflow.Models
{
    /// <summary>
    /// An employee with the names of their section, department and position, and their user, as the request services show and mail them.
    /// </summary>
    public class EmployeeInfo
    {
        public int EmployeeCode { get; set; }
        public int UserId { get; set; }
        public string Name { get; set; }
        public string English_Name { get; set; }
        public string Arabic_Name { get; set; }
        public byte Active { get; set; }
        public string EMail { get; set; }
        public string Mobile { get; set; }
        public string SectionCode { get; set; }
        public string SectionName { get; set; }
        public string SectionNameAr { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentNameAr { get; set; }
        public string PositionName { get; set; }
        public string PositionNameAr { get; set; }
        public int? LevelCode { get; set; }
        public string LocationName { get; set; }
    }
}
