/*
 * Contract for general request type categories: read by id, full list, paged search, save with an
 * id defaulting to 0, and a remove returning an int. It inherits ILogData.
 */
using SharedKernel.Global.Dto;
using Models.Workflow.BasicData.Dto;
using System.Collections.Generic;
using SST.ExtensionMethods.Paging;

namespace BLL.Workflow._IAppServices.BasicData
{
    public interface IGeneralRequestTypeCategoryAppService : ILogData
    {
        GeneralRequestTypeCategoryDto GetById(int id);

        IList<GeneralRequestTypeCategoryDto> GetAll();

        PagingResult<GeneralRequestTypeCategoryDto> GetAllSearch(QuickSearchDto search);

        int Save(GeneralRequestTypeCategoryDto model, int id = 0);

        int Remove(int id);
    }
}
