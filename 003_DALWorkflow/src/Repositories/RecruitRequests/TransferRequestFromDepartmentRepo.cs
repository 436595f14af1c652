using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    /// <summary>
    /// Repository for transfer requests from a department; each WfMasterRequest carries one TransferRequest detail; the parent request is loaded with the same detail, and the request
    /// type with the request.
    /// </summary>
    public class TransferRequestFromDepartmentRepo : MasterRequestRepo, ITransferRequestFromDepartmentRepo
    {
        public TransferRequestFromDepartmentRepo(WorkflowContext context) : base(context)
        {
        }

        public WfMasterRequest GetById(int id)
        {
            return GetMasterRequestById(id)
                .Include(p => p.RequestTypeCodeNavigation)
                .Include(p => p.TransferRequestNavigations)
                .Include(p => p.ParentRequestNavigation)
                    .ThenInclude(p => p.TransferRequestNavigations)
                .FirstOrDefault();
        }
    }
}
