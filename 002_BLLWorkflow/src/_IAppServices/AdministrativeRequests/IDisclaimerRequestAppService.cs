/*
 * Declares how to save a disclaimer request under a given request type. Nothing is returned.
 */
using DAL.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;

namespace BLL.Workflow._IAppServices.AdministrativeRequests
{
    public interface IDisclaimerRequestAppService
    {
        void SaveDisclaimerRequest(DisclaimerRequestDto disclaimerRequest, RequestType requestType);
    }
}
