/*
 * Contract for health certificate types: read by id, full list, paged search, save, remove, and
 * GetList, which returns a different list DTO from GetAll.
 */
using Models.Workflow;
using SharedKernel.Global.Dto;
using System.Collections.Generic;
using SST.ExtensionMethods.Paging;

namespace BLL.Workflow._IAppServices.BasicData
{
    public interface IHealthCertificateTypeAppService : ILogData
    {
        HealthCertificateTypeDto GetById(int id);

        IList<HealthCertificateTypeDto> GetAll();

        PagingResult<HealthCertificateTypeDto> GetAllSearch(QuickSearchDto quickSearch);

        int Save(HealthCertificateTypeDto model, int id = 0);

        int Remove(int id);

        IList<HealthCertificateTypeListDto> GetList();
    }
}
