using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    /// <summary>
    /// Repository for business card requests; each WfMasterRequest carries one PrintBusinessCardRequest detail; the parent request is loaded with the same detail, and the request
    /// type with the request.
    /// </summary>
    public class PrintBusinessCardRequestRepo : MasterRequestRepo, IPrintBusinessCardRequestRepo
    {
        public PrintBusinessCardRequestRepo(WorkflowContext context) : base(context)
        {
        }

        public WfMasterRequest GetById(int id)
        {
            return GetMasterRequestById(id)
                .Include(p => p.RequestTypeCodeNavigation)
                .Include(p => p.PrintBusinessCardRequest)
                .Include(p => p.ParentRequestNavigation)
                    .ThenInclude(p => p.PrintBusinessCardRequest)
                .FirstOrDefault();
        }
    }
}
