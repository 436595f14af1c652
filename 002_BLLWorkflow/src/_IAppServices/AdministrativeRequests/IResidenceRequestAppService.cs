/*
 * Declares the residence request operations. These give a paged search, read a request in several
 * forms (details, details with navigation, by id, without signatures), add, edit and remove
 * requests, and check the track of a request's type. They also provide lookups for residence
 * types, fee types and nationalities, set a request's payment number and add attachment lists.
 */
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;
using Models.Workflow.BasicData.Dto;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.AdministrativeRequests
{
    public interface IResidenceRequestAppService : ILogData, ISendMailData
    {
        /// <summary>
        /// The page type is DALTATO's PagingResult, like the final signature service and unlike the
        /// SST-based help-desk service.
        /// </summary>
        PagingResult<ResidenceRequestOutPutGridDto> GetAll(RequestSearchDto search);
        Task<WfResidenceRequestOutPutDto> GetDetailsWithNavigation(int id);
        Task<WfResidenceRequestOutPutDto> GetDetails(int id);
        Task<WfResidenceRequestOutPutDto> GetById(int id);
        WfMasterRequestDto GetWithOutSigById(int id);
        /// <summary>
        /// Add and Edit take the same save DTO and each returns an int.
        /// </summary>
        Task<int> Add(WfResidenceRequestSaveDto dto);
        Task<int> Edit(WfResidenceRequestSaveDto dto);
        void CheckTrackForType(WfMasterRequestDto model);
        Task<int> Remove(int id, int actionBy);
        List<EmployeeDto> GetEmployeeByDivisionAndResidenceType(int userCode, SearchEmployeeResidenceDto search);
        List<ResidenceTypeDto> GetResidenceType();
        Task<ResidenceTypesAndRequestPrintDto> GetResidenceTypeAndRequestPrint(int id);
        ResidencyFeesNationalitiesEstablishment ResidencyFeesNationalitiesEstablishment();
        List<TypeResidencyFeesDto> GetTypeResidencyFee();
        /// <summary>
        /// The track is looked up from both an employee code and a residence type code.
        /// </summary>
        WfTrackDto GetTrackForResidenceType(int employeeCode, int residenceTypeCode);
        /// <summary>
        /// Sets the payment number on one request and returns a bool.
        /// </summary>
        Task<bool> ChangeResidenceRequestPaymentNo(int requestId, string paymentNo);
        Task AddAttachmentListFiles(WfMasterRequestDto model);
    }
}
