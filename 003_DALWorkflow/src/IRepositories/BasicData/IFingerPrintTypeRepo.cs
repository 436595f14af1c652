/*
 * Extends the generic repository for fingerprint types with a queryable list, a per-employee-code
 * list and a by-project list.
 */
using DAL.Workflow.Entities.BasicData;
using DALTATO.ArchitectureBase.IRepositories;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories.BasicData
{
    public interface IFingerPrintTypeRepo : IGenericRepository<FingerPrintType, int>
    {
        IQueryable<FingerPrintType> GetAllQueryable();
        List<FingerPrintType> GetFingerPrintTypesByEmployeeCode(int employeeCode);
        List<FingerPrintType> GeFingerPrintTypeByProject();
    }
}
