/*
 * Contract for disclaimer conditions: read by id, list, search, a save returning an int, and a
 * Remove that returns nothing.
 */
using Models.Workflow.BasicData.Dto;
using SharedKernel.Global.Dto;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.BasicData
{
    public interface IDisclaimerConditionAppService : ILogData
    {
        DisclaimerConditionDto GetById(int id);

        IList<DisclaimerConditionDto> GetAll();

        List<DisclaimerConditionDto> GetAllSearch(QuickSearchDto search);

        int Save(DisclaimerConditionDto model, int id = 0);

        void Remove(int id);
    }
}
