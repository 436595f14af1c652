/*
 * Declares no members of its own; everything comes from the generic int-keyed repository.
 */
using DAL.Workflow.Entities;
using DALTATO.ArchitectureBase.IRepositories;

namespace DAL.Workflow.IRepositories.BasicData
{
    public interface IHealthCertificateTypeRepo : IGenericRepository<HealthCertificateType, int>
    {
    }
}
