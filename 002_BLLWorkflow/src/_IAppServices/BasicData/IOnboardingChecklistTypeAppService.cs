/*
 * Contract for onboarding checklist types: read by id, list, a search returning grid DTOs, save
 * with an id defaulting to 0, and remove.
 */
using SharedKernel.Global.Dto;
using Models.Workflow.BasicData.Dto;
using System.Collections.Generic;
using Models.Workflow;

namespace BLL.Workflow._IAppServices.BasicData
{
    public interface IOnboardingChecklistTypeAppService : ILogData
    {
        OnboardingChecklistTypeDto GetById(int id);

        IList<OnboardingChecklistTypeDto> GetAll();

        List<OnboardingChecklistTypeGridDto> GetAllSearch(QuickSearchDto search);

        int Save(OnboardingChecklistTypeDto model, int id = 0);

        int Remove(int id);
    }
}
