/*
 * Plain data access for agency natures. GetAll returns a deferred IQueryable that callers can
 * filter before it runs; the rest work by id or by entity.
 */
using DAL.Workflow.Entities.Academic;
using System.Linq;

namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicAgencyNatureRepo
    {
        IQueryable<Academic_AgencyNature> GetAll();
        Academic_AgencyNature GetById(int id);
        void Add(Academic_AgencyNature entity);
        void Edit(Academic_AgencyNature entity);
        void Remove(Academic_AgencyNature entity);
    }
}
