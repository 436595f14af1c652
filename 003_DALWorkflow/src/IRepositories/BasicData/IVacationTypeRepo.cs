/*
 * Extends the generic repository for vacation types, keyed by byte rather than int, with one
 * queryable and two list forms.
 */
using DAL.Workflow.Entities.BasicData;
using DALTATO.ArchitectureBase.IRepositories;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories.BasicData
{
    public interface IVacationTypeRepo : IGenericRepository<VacationType, byte>
    {
        IQueryable<VacationType> GetAllQueryable();
        List<VacationType> GetAllList();
        List<VacationType> GetAllVacationTypes();
    }
}
