/*
 * Contract for cost centers: read by id, full list, paged search, save, remove, two further lists
 * from GetCostCenterEmployee and GetCostCenterHr, and lookup entries keyed by string code.
 */
using SharedKernel.Global.Dto;
using Models.Workflow.BasicData.Dto;
using System.Collections.Generic;
using SST.ExtensionMethods.Paging;

namespace BLL.Workflow._IAppServices.BasicData
{
    public interface ICostCentersAppService : ILogData
    {
        WfCostCenterDto GetById(int id);

        IList<WfCostCenterListDto> GetAll();

        PagingResult<WfCostCenterGridDto> GetAllSearch(QuickSearchDto search);

        int Save(WfCostCenterDto model, int id = 0);

        int Remove(int id);

        IList<WfCostCenterDto> GetCostCenterEmployee();

        IList<WfCostCenterDto> GetCostCenterHr();

        List<LookupDataStrDto> GetCostCenterWithCode();
    }
}
