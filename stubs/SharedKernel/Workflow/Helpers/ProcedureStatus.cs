// Stands in for the maker's SharedKernel.Workflow.Helpers.ProcedureStatus: the health certificate
// type of an external education certificate (type 1 is a new certificate, see
// HealthCertificateRequestAppService), which the payroll sync always adds as a new card.
namespace SharedKernel.Workflow.Helpers
{
    public enum ProcedureStatus : byte
    {
        ExternalEdu = 2
    }
}
