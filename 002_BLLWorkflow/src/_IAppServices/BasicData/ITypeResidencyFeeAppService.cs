using Models.Workflow.BasicData.Dto;
using SharedKernel.Global.Dto;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.BasicData
{
    /// <summary>
    /// Contract for residency fee type reference data.
    /// </summary>
    public interface ITypeResidencyFeeAppService : ILogData
    {
        IList<TypeResidencyFeesDto> GetAll();

        List<TypeResidencyFeesDto> GetAllSearch(QuickSearchDto search);

        int Save(List<TypeResidencyFeesDto> model);
    }
}
