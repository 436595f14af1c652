/*
 * Contract for compensation allowance types: read by id, list all, search, save with an id
 * defaulting to 0, remove, and a custom list filtered by a byte level code and an optional date.
 */
using SharedKernel.Global.Dto;
using Models.Workflow.BasicData.Dto;
using System;
using System.Collections.Generic;
using SST.ExtensionMethods.Paging;

namespace BLL.Workflow._IAppServices.BasicData
{
    public interface ICompensationAllowanceTypeAppService : ILogData
    {
        CompensationAllowanceTypeDto GetById(int id);

        IList<CompensationAllowanceTypeDto> GetAll();

        List<CompensationAllowanceTypeDto> GetAllSearch(QuickSearchDto search);

        int Save(CompensationAllowanceTypeDto model, int id = 0);

        int Remove(int id);
        List<CompensationAllowanceTypeCustomDto> CompensationAllowanceTypes(byte levelCode, DateTime? dayOfWeek = null);
    }
}
