namespace Models.Workflow
{
    /// <summary>
    /// An employee as a request's details show them: names of the employee, section, department and position.
    /// </summary>
    public class EmployeeInfoOutPutDto
    {
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string English_Name { get; set; }
        public string Arabic_Name { get; set; }
        public string SectionName { get; set; }
        public string SectionNameAr { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentNameAr { get; set; }
        public string PositionName { get; set; }
        public string PositionNameAr { get; set; }
        public string LocationName { get; set; }
    }
}
