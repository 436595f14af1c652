/*
 * Service contract for employee finger-area requests: paged listing, reads by int id with or
 * without signatures, asynchronous removal, saving through a master request DTO, and preparing or
 * reading signature data for a request code. It inherits ILogData and ISendMailData.
 */
using Microsoft.EntityFrameworkCore;
using Models.Workflow;
using Models.Workflow.AttendanceRequests.Dto;
using SST.ExtensionMethods.Paging;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.AttendanceRequests
{
    public interface IFingerAreaEmployeeAppService : ILogData, ISendMailData
    {
        PagingResult<WfFingerAreaEmployeeRequestOutPutGridDto> GetAll(RequestSearchDto search);
        Task<WfFingerAreaEmployeeRequestOutPutDto> GetById(int id);
        Task<WfFingerAreaEmployeeRequestOutPutDto> GetDetails(int id);
        WfFingerAreaEmployeeRequestOutPutDto GetWithOutSigById(int id);
        Task<int> Remove(int id, int actionBy);
        Task SaveFingerAreaEmployeeRequest(WfMasterRequestDto masterRequest);
        Task<FingerAreaEmpDataForSaveSignatureDto> GetPrepareForSignatureSave(int id);
        FingerAreaEmpDataSignatureDto GetFingerAreaEmployeeRequestSign(int fingerAreaEmployeeRequestCode);
    }
}
