/*
 * Extends the generic int-keyed repository for document types with lists, an edit stamped with
 * user and time, and the mandatory codes.
 */
using DAL.Workflow.Entities.BasicData;
using DALTATO.ArchitectureBase.IRepositories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories.BasicData
{
    public interface IDocumentsTypesRepo : IGenericRepository<DocumentsTypes, int>
    {
        IList<DocumentsTypes> GetAll();
        /// <summary>
        /// The acting user id and action time are arguments, so the caller supplies both.
        /// </summary>
        void Edit(DocumentsTypes entity, int actionBy, DateTime actionDate);
        /// <summary>
        /// Returns int codes only, not entities.
        /// </summary>
        List<int> GetDocumentsTypeMandatoryCods();
        IQueryable<DocumentsTypes> GetDocTypesShowInNewHireRequest();
    }
}
