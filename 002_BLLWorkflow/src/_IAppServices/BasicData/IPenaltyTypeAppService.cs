/*
 * Contract for penalty types: a request list, a full list, a read by short id, paged search, a
 * batch save of a list returning an int, and a check for mandatory attachments by type code.
 */
using SharedKernel.Global.Dto;
using Models.Workflow.BasicData.Dto;
using System.Collections.Generic;
using SST.ExtensionMethods.Paging;

namespace BLL.Workflow._IAppServices.BasicData
{
    public interface IPenaltyTypeAppService : ILogData
    {
        List<PenaltiesListDto> GetPenalitiesRequest();

        List<PenaltiesAllDto> GetAll();

        PenaltiesListDto GetById(short id);

        PagingResult<PenaltiesLisGridtDto> GetAllSearch(QuickSearchDto search);

        int Save(List<PenaltiesListDto> PenaltiesListList);

        bool ChackIsPenaltyTypeAttachmentMandatory(int penaltyTypeCode);
    }
}
