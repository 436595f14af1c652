using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// Requests as a branch's e-mail templates read them: the master request with its request type
    /// and its business detail (the transfer detail, also on the parent request).
    /// </summary>
    public class BranchMasterRequestRepo : MasterRequestRepo, IBranchMasterRequestRepo
    {
        public BranchMasterRequestRepo(WorkflowContext context) : base(context)
        {
        }

        /// <summary>
        /// The request of that code with its business detail. The context is the current branch's
        /// database (WorkflowContext always opens it), so the branch number names the branch the
        /// caller works for and reads this one's.
        /// </summary>
        public WfMasterRequest GetRequestWithBusiness(int masterRequestCode, int branchId)
        {
            return base.GetDetails(masterRequestCode)
                .Include(p => p.RequestTypeCodeNavigation)
                .Include(p => p.TransferRequestNavigations)
                .Include(p => p.ParentRequestNavigation)
                    .ThenInclude(p => p.TransferRequestNavigations)
                .FirstOrDefault();
        }
    }
}
