/*
 * Extends the generic repository for general request types with a full enumeration and the list
 * returned by GetRequestTypeTrack.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using DALTATO.ArchitectureBase.IRepositories;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories.BasicData
{
    public interface IGeneralRequestTypeRepo : IGenericRepository<GeneralRequestType, int>
    {
        IEnumerable<GeneralRequestType> GetAll();
        List<GeneralRequestType> GetRequestTypeTrack();
    }
}
