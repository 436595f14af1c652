/*
 * Declares the health certificate requests. Requests are listed in pages, read, added and edited
 * from a save DTO, and removed. Attachment lists can be added to them. The interface also gives
 * lookups of employees by the user's position and certificate type, of health card employees and
 * of the health certificate positions.
 */
using Models.Workflow;
using Models.Workflow.BasicData.Dto;
using SST.ExtensionMethods.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices
{
    public interface IHealthCertificateRequestAppService : ILogData, ISendMailData
    {
        PagingResult<HealthCertificateRequestGridDto> GetAll(RequestSearchDto search);
        Task<WfMasterRequestDto> GetDetails(int id);
        WfMasterRequestDto GetById(int id);
        WfMasterRequestDto GetWithOutSigById(int id);
        Task<int> Add(WfHealthCertificateRequestSaveDto model);
        Task<int> Edit(WfHealthCertificateRequestSaveDto model);
        Task<int> Remove(int id, int actionBy);
        Task AddAttachmentListFiles(WfMasterRequestDto model);
        /// <summary>
        /// Takes the acting user and a certificate type code, and returns employee lookups.
        /// </summary>
        List<EmployeeLookupDto> GethealthCertificateEmployeesByUserPosition(int actionBy, int healthCertificateTypeCode);
        HealthCardEmployeesDto GetHealthCardEmployee(int employeeCode);
        Task<List<HealthCardEmployeesDto>> GetHealthCardEmployees(int actionBy, HealthCardEmployeesSerachDto search);
        List<PositionDto> GetPositionsHealthCertificate();
    }
}
