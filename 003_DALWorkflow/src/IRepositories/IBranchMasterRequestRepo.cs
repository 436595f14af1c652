/*
 * Declares one lookup of a master request by its code together with a branch id.
 */
using DAL.Workflow.Entities;

namespace DAL.Workflow.IRepositories
{
    public interface IBranchMasterRequestRepo
    {
        WfMasterRequest GetRequestWithBusiness(int masterRequestCode, int branchId);
    }
}
