/*
 * Contract for letter authorities: read by id, list, search, save with an id defaulting to 0, and
 * remove, with save and remove returning an int.
 */
using SharedKernel.Global.Dto;
using Models.Workflow.BasicData.Dto;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.BasicData
{
    public interface ILetterAuthorityAppService : ILogData
    {
        LetterAuthorityDto GetById(int id);

        IList<LetterAuthorityDto> GetAll();

        List<LetterAuthorityDto> GetAllSearch(QuickSearchDto search);

        int Save(LetterAuthorityDto model, int id = 0);

        int Remove(int id);
    }
}
