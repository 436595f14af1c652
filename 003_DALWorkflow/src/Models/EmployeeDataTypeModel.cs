namespace DAL.Workflow.Models
{
    /// <summary>
    /// An employee data field (WF_EmployeeDataType) and the column it is stored in.
    /// </summary>
    public class EmployeeDataTypeModel
    {
        public int EmployeeDataTypeCode { get; set; }
        public string ColumnName { get; set; }
        public byte DataType { get; set; }
        public bool IsFromEmployeeExtend { get; set; }
    }
}
