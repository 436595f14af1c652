/*
 * Extends the generic repository for loan types with enumerable, queryable and list forms, a
 * single lookup by int id, detail records and the split rows of one loan type.
 */
using DAL.Workflow.Entities.BasicData;
using DALTATO.ArchitectureBase.IRepositories;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories.BasicData
{
    public interface ILoanTypeRepo : IGenericRepository<LoanType, int>
    {
        IEnumerable<LoanType> GetAll();
        LoanTypeDetials GetLoanTypeDetails(int id);
        IQueryable<LoanType> GetAllQueryable();
        LoanType GetByLoanTypeById(int id);
        List<LoanTypeSplit> GetLoanTypeSplit(int id);
        LoanTypeDetials GetLoanTypeDetials(int id);
        List<LoanType> GetLoanTypes();
    }
}
