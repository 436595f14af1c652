/*
 * Organization-structure rows of a request. RemoveRange takes a request code and a request type
 * code rather than entities, and AddRange inserts a list.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IReplacementOrganizationStructureRepo
    {
        void RemoveRange(int requestCode, int requestTypeCode);
        void AddRange(List<ReplacementOrganizationStructure> entities);
    }
}
