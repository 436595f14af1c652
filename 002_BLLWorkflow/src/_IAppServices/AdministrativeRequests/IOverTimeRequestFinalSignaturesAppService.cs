/*
 * Declares the overtime final signature operations. These give a paged list for the user's search,
 * read one signature plain or with details, save one, prepare one, and compute employees' final
 * overtime from a search.
 */
using DALTATO.ExtensionMethods.Paging;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.AdministrativeRequests
{
    public interface IOverTimeRequestFinalSignaturesAppService : ILogData, ISendMailData
    {
        /// <summary>
        /// This PagingResult is the DALTATO type, not the SST one that several other request
        /// services return.
        /// </summary>
        PagingResult<OverTimeRequestFinalSignatureGridDto> GetOverTimeRequestFinalSignaturesByUser(RequestSearchDto searchDto);
        OverTimeRequestFinalSignatureDto GetFinalSignatureById(long overTimeRequestFinalSignatureCode);
        OverTimeFinalSigDetailsDto GetFinalSigWithDetails(long finalSigId);
        int SaveOverTimeFinalSignature(OverTimeRequestFinalSignatureDto dto);
        OverTimeFinalSigDetailsDto PrepareOverTimeFinal(long id);
        List<OverTimeRequestCalculateEmpOvertimeView> CalculateEmployeesOvertimeFinal(RequestSearchDto searchDto);
    }
}
