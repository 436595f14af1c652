/*
 * Contract for general request types: read by id, full and active-only lists, search, request-type
 * track output, a list by category code, save, remove, and a check of whether attachments are
 * mandatory for a type code.
 */
using SharedKernel.Global.Dto;
using Models.Workflow.BasicData.Dto;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.BasicData
{
    public interface IGeneralRequestTypeAppService : ILogData
    {
        GeneralRequestTypeDto GetById(int id);

        IList<GeneralRequestTypeDto> GetAll();

        IList<GeneralRequestTypeDto> GetGeneralRequestTypeActive();

        List<GeneralRequestTypeDto> GetAllSearch(QuickSearchDto search);

        List<GeneralRequestTypeOutPutDto> GetRequestTypeTrack();

        IList<GeneralRequestTypeDto> GetGeneralRequestTypeByCategory(int generalRequestTypeCategoryCode);

        int Save(GeneralRequestTypeDto model, int id = 0);

        int Remove(int id);
    
        bool CheckIsGeneralRequestTypeCodeAttachmetnMandatory(int generalRequestTypeCode);
    }
}
