/*
 * Declares the operations shared by master requests. These save signatures and return employees
 * along with the mail recipients, read conditions and signature files, and save, read and remove
 * attachments. They also give help-desk type and status lookups, create, read and reopen work
 * items, and build and send e-mail and notification templates. Derived interfaces such as the
 * help-desk and new job services inherit all of these members.
 */
using DAL.Workflow.Entities;
using Models.Workflow;
using Models.Workflow.BasicData.Dto;
using Models.Workflow.Helpdesk;
using System.Collections.Generic;
using System.Net.Mail;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices
{
    public interface IMasterRequestsAppService : ILogData, ISendMailData
    {
        /// <summary>
        /// Each of the three signature savers returns a list of employees. It also hands back a
        /// second list through lstMailAddresses, which the caller can pass on to CheckAndSendEmail.
        /// </summary>
        List<EmployeeDto> SaveRenewContractRequestSignatures(WfMasterRequest entity, bool isAdd, out List<EmployeeDto> lstMailAddresses, string hirarchyCode = "", string otherSectionCode = "");
        List<EmployeeDto> SaveRequestSignatures(WfMasterRequest entity, bool isAdd, out List<EmployeeDto> lstMailAddresses, int? assignmentCode = null, string hirarchyCode = "", string otherSectionCode = "");
        /// <summary>
        /// This variant requires a section code. The hierarchy and other section codes default to
        /// empty strings.
        /// </summary>
        List<EmployeeDto> SaveRequestSignaturesWithSectionMangerApproval(WfMasterRequest entity, bool isAdd, out List<EmployeeDto> lstMailAddresses, string sectionCode, string hirarchyCode = "", string otherSectionCode = "");
        List<MasterRequestsConditionDto> GetMasterRequestsCondition(int? masterRequestCode);
        List<WfMasterRequestsSignatureFilesDto> GetMasterRequestsSignatureFiles(int materRequestCode);
        List<WfMasterRequestsSignatureFilesOutPutDto> GetMasterRequestsSignatureFilesOutPut(int materRequestCode);
        Task SaveAttachment(WfMasterRequestDto model);
        Task RemoveAttachment(WfMasterRequest entity);
        Task SaveAttachmentListFiles(WfMasterRequestDto model);
        void GetAttachmentListFiles(WfMasterRequestDto masterRequestDto);
        Task RemoveAttachmentListFiles(WfMasterRequest entity);
        List<WfMasterRequestsSignatureFilesOutPutDto> GetOutPutMasterRequestsSignatureFiles(int materRequestCode);
        List<LookupDto> GetHelpdeskTypeList();
        List<LookupDto> GetHelpdeskStatusList();
        string GetHelpdeskTypeName(int code);
        string GetHelpdeskStatusName(int code);
        /// <summary>
        /// Turns a work item's status text into an int for a help-desk status.
        /// </summary>
        int HelpdeskRequestMapWorkItemStatusToHelpdeskStatusEnum(string workItemStatusText);
        /// <summary>
        /// CreateWorkItemAsync yields an int, the same kind of work item id that the status read
        /// and the reopen call take.
        /// </summary>
        Task<int> CreateWorkItemAsync(int masterRequestCode);
        Task<WorkItemStatus> GetWorkItemStatusAsync(int workItemId);
        Task<WorkItemDetail> ReopenWorkItemStatusAsync(int workItemId);
        bool CheckToSendEmail(int requestTypeCode);
        /// <summary>
        /// templateStatus defaults to the byte value of ApprovedRequestStatus, and attachments
        /// default to null.
        /// </summary>
        void CheckAndSendEmail(WfMasterRequestDto masterRequest, List<EmployeeDto> lstMailAddresses, int actionBy, byte templateStatus = (byte)EmailAndNotificationTemplateStatus.ApprovedRequestStatus, List<Attachment> attachments = null);
        MobileNotificationTemplateDto GetNotificationTemplate(WfMasterRequestDto masterRequest, FirebaseNotificationCommenDto firebaseNotificationCommenDto);
        /// <summary>
        /// The training, help-desk and health certificate template builders share one signature.
        /// afterTrackEmailTemplateCode is optional and null by default.
        /// </summary>
        EmailTemplateDto GetEmailTemplateForTrainingCourseRequest(WfMasterRequestDto masterRequest, byte emptype, EmployeeDto signatoryEmployee, List<EmployeeDto> lstMailAddresses, int? afterTrackEmailTemplateCode = null);
        EmailTemplateDto GetEmailTemplateForHelpdeskRequest(WfMasterRequestDto masterRequest, byte emptype, EmployeeDto signatoryEmployee, List<EmployeeDto> lstMailAddresses, int? afterTrackEmailTemplateCode = null);
        EmailTemplateDto GetEmailTemplateForHealthCertificateRequest(WfMasterRequestDto masterRequest, byte emptype, EmployeeDto signatoryEmployee, List<EmployeeDto> lstMailAddresses, int? afterTrackEmailTemplateCode = null);
        FollowRequestSalaryAdvanceOutPutGridDto GetFollowRequestSalaryAdvance(EmployeeFollowRequestSearchDto searchDto);
        /// <summary>
        /// The general builder takes templateStatus as a required byte. branchId defaults to 0.
        /// </summary>
        EmailTemplateDto GetEmailTemplate(WfMasterRequestDto masterRequest, byte templateStatus, EmployeeDto signatoryEmployee, List<EmployeeDto> lstMailAddresses, int branchId = 0, int? afterTrackEmailTemplateCode = null);
    }
}
