/*
 * Plain data access for activity types. GetAll returns an IQueryable, so callers can filter or
 * page before it runs; the other members work by id or by entity.
 */
using DAL.Workflow.Entities.Academic;
using System.Linq;

namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicActivityTypeRepo
    {
        IQueryable<Academic_ActivityType> GetAll();
        Academic_ActivityType GetById(int id);
        void Add(Academic_ActivityType entity);
        void Edit(Academic_ActivityType entity);
        void Remove(Academic_ActivityType entity);
    }
}
