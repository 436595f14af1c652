// Stands in for the maker's SharedKernel.Workflow.Helpers.RequestType: request type codes
// (WF_RequestType) of the requests the payroll sync reads from WF_MasterRequests. Each code is the
// one DAL.Workflow.Models.RequestTypeEnum gives the same request, by which the sync is dispatched.
namespace SharedKernel.Workflow.Helpers
{
    public enum RequestType : byte
    {
        ChangeEmployeeData = 107,
        RenewEmployeeContract = 108,
        Rehire = 110,
        HealthCertificateRenew = 121
    }
}
