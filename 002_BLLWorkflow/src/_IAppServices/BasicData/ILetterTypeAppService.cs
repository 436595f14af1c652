/*
 * Contract for letter types, using the lower-case letterTypeDto for reads, lists, searches and
 * saves, plus a Remove that returns an int.
 */
using SharedKernel.Global.Dto;
using Models.Workflow.BasicData.Dto;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.BasicData
{
    public interface ILetterTypeAppService : ILogData
    {
        letterTypeDto GetById(int id);

        IList<letterTypeDto> GetAll();

        List<letterTypeDto> GetAllSearch(QuickSearchDto search);

        int Save(letterTypeDto model, int id = 0);

        int Remove(int id);
    }
}
