using DAL.Workflow.Models;
using DAL.Workflow.Entities;

namespace DAL.Workflow.IRepositories
{
    public interface ISecurityUserRepo
    {
        SecurityUser GetById(int id);
        SecurityUser GetByEmployeeCode(int employeeCode);
        int? GetEmployeeCodeByUserId(int userId);
        EmployeeInfo GetEmployeeByUserCode(int userCode);
    }
}
