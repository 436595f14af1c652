/*
 * Contract for employment status types. GetAll is overloaded: with a QuickSearchDto it returns a
 * paged result, and with no arguments a plain list. Save and Remove return nothing.
 */
using Models.Workflow.BasicData.Dto;
using SharedKernel.Global.Dto;
using SST.ExtensionMethods.Paging;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.BasicData
{
    public interface IEmploymentStatusTypesAppService : ILogData
    {
        PagingResult<EmploymentStatusTypesDto> GetAll(QuickSearchDto search);

        EmploymentStatusTypesDto GetById(int id);
        void Save(EmploymentStatusTypesDto dto);

        void Remove(int id);
        List<EmploymentStatusTypesDto> GetAll();
    }
}
