/*
 * Contract for overtime types: read by id, list, search, save and remove, plus a double factor for
 * a type code and the type looked up for an optional employee and date.
 */
using SharedKernel.Global.Dto;
using Models.Workflow.BasicData.Dto;
using System;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.BasicData
{
    public interface IOverTimeTypeAppService : ILogData
    {
        OverTimeTypeDto GetById(int id);

        IList<OverTimeTypeDto> GetAll();

        List<OverTimeTypeDto> GetAllSearch(QuickSearchDto search);

        int Save(OverTimeTypeDto model, int id = 0);

        int Remove(int id);

        double GetFactor(int overtimeType);

        OverTimeTypeDto GetOvertimeType(int? employeeCode, DateTime? overtimeDate);
    }
}
