using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    /// <summary>
    /// Repository for introduction letter requests; each WfMasterRequest carries one IntroductionletterRequest detail with its letter type and authority; the parent request is loaded with the same detail, and the request
    /// type with the request.
    /// </summary>
    public class IntroductionletterRequestRepo : MasterRequestRepo, IIntroductionletterRequestRepo
    {
        public IntroductionletterRequestRepo(WorkflowContext context) : base(context)
        {
        }

        public WfMasterRequest GetById(int id)
        {
            return GetMasterRequestById(id)
                .Include(p => p.RequestTypeCodeNavigation)
                .Include(p => p.IntroductionletterRequest)
                    .ThenInclude(p => p.letterTypeCodeNavigation)
                .Include(p => p.IntroductionletterRequest)
                    .ThenInclude(p => p.AuthorityCodeNavigation)
                .Include(p => p.ParentRequestNavigation)
                    .ThenInclude(p => p.IntroductionletterRequest)
                    .ThenInclude(p => p.letterTypeCodeNavigation)
                .Include(p => p.ParentRequestNavigation)
                    .ThenInclude(p => p.IntroductionletterRequest)
                    .ThenInclude(p => p.AuthorityCodeNavigation)
                .FirstOrDefault();
        }
    }
}
