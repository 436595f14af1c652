/*
 * Declares the resignation request operations. These give a paged search with SST paging, read a
 * request several ways (details, with navigation, full details, by id, without signatures), save,
 * validate, remove and cancel requests.
 */
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;
using SST.ExtensionMethods.Paging;
using System;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.AdministrativeRequests
{
    public interface IResignationRequestAppService : ILogData, ISendMailData
    {
        PagingResult<ResignationRequestGridDto> GetAll(RequestSearchDto search);
        Task<ResignationRequestDto> GetDetails(int id, int userCode);
        Task<ResignationRequestDto> GetDetailsNavigation(int id, int userCode);
        ResignationRequestDetailsDto GetFullDetailsNavigation(int id);
        Task<ResignationRequestDto> GetById(int id);
        ResignationRequestDto GetWithOutSigById(int id);
        Task<int> Remove(int id, int actionBy);
        /// <summary>
        /// The id parameter defaults to 0 when the caller leaves it out.
        /// </summary>
        Task SaveResignationRequest(ResignationRequestDto resignationRequest, int id = 0);
        Task<bool> ValidateResignationRequest(ResignationRequestDto resignationRequest);
        /// <summary>
        /// Cancelling takes the acting user and the action date as arguments.
        /// </summary>
        void CancelRequest(int id, int actionBy, DateTime actionDate);
    }
}
