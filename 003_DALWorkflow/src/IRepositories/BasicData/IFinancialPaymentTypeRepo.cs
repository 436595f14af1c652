/*
 * Extends the generic repository for financial payment types with a full enumeration and two
 * filtered lists.
 */
using DAL.Workflow.Entities.BasicData;
using DALTATO.ArchitectureBase.IRepositories;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories.BasicData
{
    public interface IFinancialPaymentTypeRepo : IGenericRepository<FinancialPaymentType, int>
    {
        IEnumerable<FinancialPaymentType> GetAll();
        /// <summary>
        /// The overloads differ by argument type, a bool defaulting to true or an int, so a call
        /// with no argument binds to this one.
        /// </summary>
        List<FinancialPaymentType> GetFinancialPaymentTypeThatHaveDifferentTrack(bool haveDifferentTrack = true);
        List<FinancialPaymentType> GetFinancialPaymentTypeThatHaveDifferentTrack(int relatedTo);
    }
}
