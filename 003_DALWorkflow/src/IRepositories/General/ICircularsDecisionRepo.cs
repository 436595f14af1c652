/*
 * Extends the generic repository for circulars decisions with a dedicated edit and a queryable
 * listing.
 */
using DAL.Workflow.Entities.General;
using DALTATO.ArchitectureBase.IRepositories;
using System.Linq;

namespace DAL.Workflow.IRepositories.General
{
    public interface ICircularsDecisionRepo : IGenericRepository<CircularsDecision, int>
    {
        void EditCircularsDecision(CircularsDecision entity);
        IQueryable<CircularsDecision> GetAll();
    }
}
