// Stands in for the maker's SharedKernel.Global.Helper.DataTypes: the data type code of an employee
// data field (WF_EmployeeDataType.DataType); a date field also gets its Hijri column written.
namespace SharedKernel.Global.Helper
{
    public enum DataTypes : byte
    {
        DateTime = 3
    }
}
