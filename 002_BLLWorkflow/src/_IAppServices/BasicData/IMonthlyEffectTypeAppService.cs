/*
 * Contract for monthly effect types: read by id, list, search, save and remove, plus filtered
 * lists for requests with and without closing, for working hours without closing, and for a given
 * request type id.
 */
using SharedKernel.Global.Dto;
using Models.Workflow;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.BasicData
{
    public interface IMonthlyEffectTypeAppService : ILogData
    {
        MonthlyEffectTypeDto GetById(int id);

        IList<MonthlyEffectTypeDto> GetAll();

        List<MonthlyEffectTypeDto> GetAllSearch(QuickSearchDto search);

        int Save(MonthlyEffectTypeDto model, int id = 0);

        int Remove(int id);

        List<MonthlyEffectTypeDto> GetMonthlyEffectTypeRequestWithOutClosing();

        List<MonthlyEffectTypeDto> GetMonthlyEffectTypeRequest();

        List<MonthlyEffectTypeDto> GetMonthlyEffectTypeByRequestType(int requestType);

        List<MonthlyEffectTypeDto> GetMonthlyEffectTypeRequestWorkingHoursWithOutClosing();

    }
}
