/*
 * Plain data access for agency types. GetAll returns a deferred IQueryable for further filtering;
 * the rest work by id or by entity.
 */
using DAL.Workflow.Entities.Academic;
using System.Linq;

namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicAgencyTypeRepo
    {
        IQueryable<Academic_AgencyType> GetAll();
        Academic_AgencyType GetById(int id);
        void Add(Academic_AgencyType entity);
        void Edit(Academic_AgencyType entity);
        void Remove(Academic_AgencyType entity);
    }
}
