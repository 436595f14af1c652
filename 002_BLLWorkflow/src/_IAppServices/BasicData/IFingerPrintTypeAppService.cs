/*
 * Contract for fingerprint types: read by id, a list for an optional employee, paged search, save,
 * remove, checks for project-and-task linkage and for mandatory attachments, and a lookup of
 * department relation types.
 */
using SharedKernel.Global.Dto;
using Models.Workflow.BasicData.Dto;
using System.Collections.Generic;
using SST.ExtensionMethods.Paging;

namespace BLL.Workflow._IAppServices.BasicData
{
    public interface IFingerPrintTypeAppService : ILogData
    {
        FingerPrintTypeDto GetById(int id);

        IList<FingerPrintTypeListDto> GetAll(int? employeeCode);

        PagingResult<FingerPrintTypeGridDto> GetAllSearch(QuickSearchDto search);

        int Save(FingerPrintTypeDto model, int id = 0);

        int Remove(int id);

        bool CheckIsAttendanceLinkedToProjectAndTasks(int id);

        bool CheckIsFingerPrintTypeAttachmentMandatory(int fingerPrintTypeCode);
        List<LookupDto> GetFingerPrintTypeDepartmentRelationTypes();
    }
}
