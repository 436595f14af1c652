/*
 * Contract for financial payment types: the usual read, list, search, save and remove members,
 * plus filters by whether a type has a different track, with that flag defaulting to true, and by
 * a related-to code.
 */
using SharedKernel.Global.Dto;
using Models.Workflow.BasicData.Dto;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.BasicData
{
    public interface IFinancialPaymentTypeAppService : ILogData
    {
        FinancialPaymentTypeDto GetById(int id);

        IList<FinancialPaymentTypeDto> GetAll();

        List<FinancialPaymentTypeDto> GetAllSearch(QuickSearchDto search);

        int Save(FinancialPaymentTypeDto model, int id = 0);

        int Remove(int id);

        List<FinancialPaymentTypeDto> GetFinancialPaymentTypeThatHaveDifferentTrack(bool haveDifferentTrack = true);

        List<FinancialPaymentTypeDto> GetFinancialPaymentTypeRelated(int relatedTo);
    }
}
