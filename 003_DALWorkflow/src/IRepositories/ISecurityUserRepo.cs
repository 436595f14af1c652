using DAL.Workflow.Entities;

namespace DAL.Workflow.IRepositories
{
    public interface ISecurityUserRepo
    {
        SecurityUser GetById(int id);
        SecurityUser GetByEmployeeCode(int employeeCode);
        Employee GetEmployeeByUserCode(int userCode);
    }
}
