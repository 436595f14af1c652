/*
 * Contract for loan types: read by id in two forms, a list DTO, paged search, save, a details DTO
 * by loan type code, a plain list of loan types, remove, and a check for mandatory attachments.
 */
using SharedKernel.Global.Dto;
using Models.Workflow.BasicData.Dto;
using System.Collections.Generic;
using SST.ExtensionMethods.Paging;

namespace BLL.Workflow._IAppServices.BasicData
{
    public interface ILoanTypeAppService : ILogData
    {
        LoanTypeDto GetById(int id);

        IList<LoanTypeListDto> GetAll();

        PagingResult<LoanTypeGridDto> GetAllSearch(QuickSearchDto search);

        int Save(LoanTypeDto model, int id = 0);

        LoanTypeDetialsDto GetLoanTypeDetail(int loanTypeCode);

        LoanTypeDto GetByLoanTypeById(int id);

        List<LoanTypeDto> GetLoanTypes();

        int Remove(int id);

        bool CheckIsLoanTypeAttachmentMandotary(int loanTypeCode);
    }
}
