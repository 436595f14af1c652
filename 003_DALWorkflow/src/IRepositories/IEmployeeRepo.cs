namespace DAL.Workflow.IRepositories
{
    public interface IEmployeeRepo
    {
        int GetEmployeeType(int employeeCode, int userTypeId, int userId, string hirarchyCode = "", string otherSectionCode = "");
        int GetEmployeeTypeAcadmicSection(int employeeCode, int userTypeId, int userId, int assignmentCode);
    }
}
