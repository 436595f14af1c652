using System;

namespace Models.Workflow
{
    /// <summary>
    /// What the mail of a deleted request tells: the request and its employee.
    /// </summary>
    public class DataToSendToForDeletedRequest
    {
        public string RequestTypeName { get; set; }
        public string RequestTypeNameEn { get; set; }
        public int trackCode { get; set; }
        public int RequestTypeId { get; set; }
        public DateTime RequestDate { get; set; }
        public string EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeNameAr { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentNameAr { get; set; }
        public string SectionName { get; set; }
        public string SectionNameAr { get; set; }
        public string PositionName { get; set; }
        public string PositionNameAr { get; set; }
    }
}
