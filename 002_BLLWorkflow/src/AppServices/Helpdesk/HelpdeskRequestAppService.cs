/*
 * Application service for helpdesk requests that lists, reads, creates, edits and removes them
 * through the shared unit of work and AutoMapper. The list path projects the repository query into
 * grid rows and pages it. It then fills module and type names, and for each row linked to an Azure
 * DevOps work item it fetches that item's state, maps it to a helpdesk status and writes it back
 * when it changed. Add commits the request, saves attachments, may open a work item and emails
 * approvers. Edit and Remove first reject any request that already has a work item id. The read
 * methods map the entity and, for requests with MainType above zero, swap in the parent request's
 * helpdesk data.
 */
using AutoMapper;
using BLL.Workflow._IAppServices.Helpdesk;
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.BasicData.Dto;
using Models.Workflow.Helpdesk;
using Models.Workflow.Resource;
using SharedKernel.Global.Entities;
using SST.Dapper;
using SST.ExtensionMethods.Paging;
using SST.ExtensionMethods.SearchExtensions;
using SST.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DAL.Workflow.Enums;
using DAL.Workflow.IDefaultLogic;
using DAL.Workflow.ImplementedLogic;
using Models.Workflow.IDefaultLogic;
using Microsoft.EntityFrameworkCore;

namespace BLL.Workflow.AppServices.Helpdesk
{
    /// <summary>
    /// Contains methods and actions that related to HelpdeskRequest entity.
    /// </summary>
    public class HelpdeskRequestAppService : MasterRequestsAppService, IHelpdeskRequestAppService
    {
        /// <summary>
        /// Holds the same mapper instance that the constructor also hands to the base class.
        /// </summary>
        private readonly IMapper _mapper;
        /// <summary>
        /// Holds the same unit of work the base class receives, so repository changes made here and
        /// in base methods are saved by the same Commit calls.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        public HelpdeskRequestAppService(IUnitOfWork unitOfWork, IMapper mapper)
            : base(unitOfWork, mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        #region Methods

        /// <summary>
        /// Returns a list of Helpdesk Requests based on search criteria 
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        public PagingResult<HelpdeskRequestGridDto> GetAll(RequestSearchDto search)
        {
            // Overwrites whatever request type the caller sent, so this search only returns
            // helpdesk requests; the caller's search object is changed as well.
            search.SrchRequestType = (int)WfRequestType.HelpDesk;
            var searchModel = _mapper.Map<RequestSearchModel>(search);
            // Reads the helpdesk request type's DisplayUserName flag from the branch database;
            // with no row, FirstOrDefault yields 0. The projection below shows the employee's name
            // instead of the user's name when this value equals UserDisplayType.Departments and an
            // employee is linked.
            var displayUserName = DapperDataLayer.Query<byte>(ApplicationContext.ConnectionManager.BranchConnectionString, $@"SELECT DisplayUserName  FROM WF_RequestType WHERE RequestTypeId={(int)WfRequestType.HelpDesk}").FirstOrDefault();

            //AsSingleQuery: That use when a select or optimizing query contains navigation that self join that ineffecient performance
            var result = _unitOfWork.HelpdeskRequestRepo.GetAll(searchModel).AsSingleQuery().Select(p => new HelpdeskRequestGridDto
            {
                MasterRequestCode = p.MasterRequestCode,
                Title = p.HelpdeskRequestNavigation.Title,
                HelpdeskTypeCode = p.HelpdeskRequestNavigation.HelpdeskTypeCode,
                HelpdeskStatusCode = p.HelpdeskRequestNavigation.HelpdeskStatusCode,
                AzureDevOpsWorkItemId = p.HelpdeskRequestNavigation.AzureDevOpsWorkItemId,
                AppModuleCode = p.HelpdeskRequestNavigation.AppModuleCode,
                CreatedBy = p.CreatedBy,
                CreationDate = p.CreationDate,
                ModifiedBy = p.ModifiedBy,
                ModificationDate = p.ModificationDate,
                Canceled = p.Canceled,
                RequestDate = p.RequestDate,
                HaveAnyApproval = p.WfMasterRequestsSignatures.Any(s => s.Approved == (int)WfMasterRequestsSignatureApproved.Accept || s.Approved == (int)WfMasterRequestsSignatureApproved.Reject),
                DepartmentApproval = p.DepartmentApproval,
                MainType = p.MainType,
                DepartmentApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.WfRequestStatus.RequestStatusName : p.WfRequestStatus.RequestStatusNameEn,
                UserPendingName = p.DepartmentApproval != 0 ? string.Empty : p.WfMasterRequestsSignatures.Where(w => w.Turn == 0 && w.Approved == (int)WfMasterRequestsSignatureApproved.WaitingDecision).Select(m =>
                    ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? displayUserName == (byte)UserDisplayType.Departments && m.UserCodeNavigation.EmployeeCodeNavigation != null ? m.UserCodeNavigation.EmployeeCodeNavigation.ArabicName : m.UserCodeNavigation.Arabic_Name : displayUserName == (byte)UserDisplayType.Departments && m.UserCodeNavigation.EmployeeCodeNavigation != null ? m.UserCodeNavigation.EmployeeCodeNavigation.Name : m.UserCodeNavigation.Name).FirstOrDefault(),
                Notes = p.Notes,
                TrackCanceledExist = _unitOfWork.MasterRequestRepo.TrackCanceledExist(p.MasterRequestCode),
                IsEdit = (p.CreatedBy == search.SrchUserId) ? true : false
            }).ToPagingResult(search.PagingRequest);

            // An empty page returns a fresh result at once, skipping the module lookup and any
            // Azure DevOps calls.
            if (result.Count == 0) return new PagingResult<HelpdeskRequestGridDto>();

            // Modules are loaded once and matched in memory for each row, rather than queried per
            // row.
            var appModules = _unitOfWork.WfCommenRepo.GetAppModules();

            result.Items.ForEach(p =>
            {
                p.HelpdeskTypeName = GetHelpdeskTypeName(p.HelpdeskTypeCode);
                // The module is matched by AppModuleCode, and its Arabic or English name is chosen
                // by the current language.
                var appModule = appModules.FirstOrDefault(x => x.AppModuleCode == p.AppModuleCode);
                p.AppModuleName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? appModule.Arabic_Name : appModule.Name;

                // Only rows linked to a work item call Azure DevOps, one call per row, each
                // awaited synchronously inside the loop.
                if (p.AzureDevOpsWorkItemId.HasValue)
                {
                    // Retrieve State [قيد الانتظار | قيد العمل | قيد المراجعة | مكتمل] of Task in Azure
                    var azureWorkItemStatus = GetWorkItemStatusAsync(p.AzureDevOpsWorkItemId.Value).GetAwaiter().GetResult(); //Map to our HelpdeskStatus [جديد | تم استلامه | تم التحويل | قيد المعالجة | طلب معلومات | تم صيانته | تم الرفض | تم الإغلاق]
                    // Converts the Azure DevOps state text into a helpdesk status code so it can
                    // be compared with the stored code.
                    var status = HelpdeskRequestMapWorkItemStatusToHelpdeskStatusEnum(azureWorkItemStatus.Status);
                    if (status != p.HelpdeskStatusCode)
                    {
                        // The new status, the work item's customer comment and the search's action
                        // date are passed to the repository only when the mapped status differs,
                        // so unchanged rows cause no update call.
                        _unitOfWork.HelpdeskRequestRepo.UpdateWorkItemData(p.MasterRequestCode.GetValueOrDefault(), status, azureWorkItemStatus.CustomerComment, search.SrchActionDate);
                    }
                    // The row shows the mapped status whether or not an update was needed.
                    p.HelpdeskStatusName = GetHelpdeskStatusName(status);
                    p.HelpdeskStatusCode = status;
                }
            });
            return result;
        }

        #endregion

        /// <summary>
        /// Loads the request with details, or throws NotExistException when none exists, then
        /// returns a new DTO holding only the fields set here; fields not listed keep their
        /// defaults. UserPendingName is empty once DepartmentApproval is non-zero; otherwise it is
        /// the first signer with Turn 0 who is still waiting for a decision.
        /// </summary>
        public async Task<WfMasterRequestDto> GetDetails(int id)
        {
            var masterRequest = _unitOfWork.HelpdeskRequestRepo.GetDetails(id) ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            var masterRequestDto = _mapper.Map<WfMasterRequestDto>(masterRequest);
            // Must run before the helpdesk navigation is read below, because for requests with
            // MainType above zero it replaces that navigation with the parent's.
            UpdateCancelRequestBusiness(masterRequestDto);
            // Evaluated once and reused for every localized name in the result.
            var isArabicLanguage = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic;
            
            // The module is looked up by the code from the possibly swapped navigation, so a child
            // request shows its parent's module.
            var appModule = _unitOfWork.WfCommenRepo.GetAppModuleById(masterRequestDto.HelpdeskRequestNavigation.AppModuleCode);
            return new WfMasterRequestDto
            {
                HaveAnyApproval = masterRequestDto.WfMasterRequestsSignatures.Any(s => s.Approved == (int)WfMasterRequestsSignatureApproved.Accept || s.Approved == (int)WfMasterRequestsSignatureApproved.Reject),
                DepartmentApprovalName = isArabicLanguage ? masterRequestDto.WfRequestStatus.RequestStatusName : masterRequestDto.WfRequestStatus.RequestStatusNameEn,
                UserPendingName = masterRequestDto.DepartmentApproval != 0 ? string.Empty : masterRequestDto.WfMasterRequestsSignatures.Where(w => w.Turn == 0 && w.Approved == (int)WfMasterRequestsSignatureApproved.WaitingDecision).Select(m => isArabicLanguage ? m.UserCodeNavigation.EmployeeCodeNavigation.Arabic_Name : m.UserCodeNavigation.EmployeeCodeNavigation.Name).FirstOrDefault(),
                RequestDate = masterRequestDto.RequestDate,
                RequestDateHijri = masterRequestDto.RequestDateHijri,
                MasterRequestCode = masterRequestDto.MasterRequestCode,
                TrackCode = masterRequestDto.TrackCode,
                CreationDate = masterRequestDto.CreationDate,
                CreationDateHijri = masterRequestDto.CreationDateHijri,
                Notes = masterRequestDto.Notes,
                DepartmentApproval = masterRequestDto.DepartmentApproval,
                Canceled = masterRequestDto.Canceled ?? false,
                MainType = masterRequestDto.MainType,
                CreatedByUser = isArabicLanguage ? masterRequestDto.CreatedByNavigation.Arabic_Name : masterRequestDto.CreatedByNavigation.Name,
                CreatedBy = masterRequestDto.CreatedBy,

                FileName = masterRequestDto.FileName,
                HelpdeskRequestNavigation = new HelpdeskRequestDto
                {
                    MasterRequestCode = masterRequestDto.MasterRequestCode,
                    Title = masterRequestDto.HelpdeskRequestNavigation.Title,
                    AppModuleCode = masterRequestDto.HelpdeskRequestNavigation.AppModuleCode,
                    HelpdeskTypeCode = masterRequestDto.HelpdeskRequestNavigation.HelpdeskTypeCode,
                    HelpdeskStatusCode = masterRequestDto.HelpdeskRequestNavigation.HelpdeskStatusCode,
                    
                    AppModuleName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? appModule.Arabic_Name : appModule.Name,
                    HelpdeskTypeName = GetHelpdeskTypeName(masterRequestDto.HelpdeskRequestNavigation.HelpdeskTypeCode),
                    HelpdeskStatusName = GetHelpdeskStatusName(masterRequestDto.HelpdeskRequestNavigation.HelpdeskStatusCode)
                },
                WfMasterRequestsFiles = masterRequestDto.WfMasterRequestsFiles.Select(x => new WfMasterRequestsFileDto
                {
                    MasterRequestFileCode = x.MasterRequestFileCode,
                    MasterRequestCode = x.MasterRequestCode,
                    FileName = x.FileName,
                    FileType = x.FileType
                }).ToList(),
                MasterRequestsSignatureFiles = GetMasterRequestsSignatureFiles(id),
            };
        }

        /// <summary>
        /// if request canceled child but not approved then get parents details
        /// then send a model related to parent req
        /// </summary>
        /// <param name="masterRequestDto"></param>
        private void UpdateCancelRequestBusiness(WfMasterRequestDto masterRequestDto)
        {
            // A null DTO is left alone, so callers need not check for null first.
            if (masterRequestDto is not null)
            {
                // Example: MainType 1 takes the parent's helpdesk data and drops the parent link;
                // MainType 0 leaves the DTO unchanged.
                if (masterRequestDto.MainType > 0)
                {
                    masterRequestDto.HelpdeskRequestNavigation = masterRequestDto.ParentRequestNavigation.HelpdeskRequestNavigation;
                    masterRequestDto.ParentRequestNavigation = null;
                }
            }
        }

        /// <summary>
        /// Unlike GetDetails, this returns the mapped DTO itself, with signature files attached by
        /// id. The helpdesk navigation is rebuilt to six fields, including AzureDevOpsWorkItemId,
        /// and is left null when there is none.
        /// </summary>
        public async Task<WfMasterRequestDto> GetById(int id)
        {
            var masterRequest = _unitOfWork.HelpdeskRequestRepo.GetById(id) ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            var masterRequestDto = _mapper.Map<WfMasterRequestDto>(masterRequest);
            masterRequestDto.MasterRequestsSignatureFiles = GetMasterRequestsSignatureFiles(id);
            // Runs after the signature files are set, so those files stay tied to the requested id
            // even when the navigation comes from the parent.
            UpdateCancelRequestBusiness(masterRequestDto);
            if (masterRequestDto.HelpdeskRequestNavigation != null)
            {
                masterRequestDto.HelpdeskRequestNavigation = new HelpdeskRequestDto
                {
                    MasterRequestCode = masterRequestDto.MasterRequestCode,
                    Title = masterRequestDto.HelpdeskRequestNavigation.Title,
                    AppModuleCode = masterRequestDto.HelpdeskRequestNavigation.AppModuleCode,
                    HelpdeskTypeCode = masterRequestDto.HelpdeskRequestNavigation.HelpdeskTypeCode,
                    HelpdeskStatusCode = masterRequestDto.HelpdeskRequestNavigation.HelpdeskStatusCode,
                    AzureDevOpsWorkItemId = masterRequestDto.HelpdeskRequestNavigation.AzureDevOpsWorkItemId
                };
            }
            return masterRequestDto;
        }

        /// <summary>
        /// Lighter read that returns the mapped DTO with the parent swap applied, without signature
        /// files and without rebuilding the navigation.
        /// </summary>
        public WfMasterRequestDto GetWithOutSigById(int id)
        {
            var masterRequest = _unitOfWork.HelpdeskRequestRepo.GetWithOutSigById(id) ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            var masterRequestDto = _mapper.Map<WfMasterRequestDto>(masterRequest);
            UpdateCancelRequestBusiness(masterRequestDto);
            return masterRequestDto;
        }

        /// <summary>
        /// This function create helpdesk request and send email to main approver.
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public async Task<int> Add(WfMasterRequestDto model)
        {
            // Set before any commit so the unit of work has the log data when saving.
            _unitOfWork.LogData = LogData;
            // The overload with the out parameter builds the entity and collects the mail
            // addresses later used for the approval email.
            var entity = Add(model, out var lstMailAddresses);

            _unitOfWork.HelpdeskRequestRepo.Add(entity);
            // The commit must run before the next line, because MasterRequestCode is only known
            // after the insert; it is copied to the model so attachments are saved under that
            // code.
            var result = _unitOfWork.Commit();
            model.MasterRequestCode = entity.MasterRequestCode;
            await SaveAttachmentListFiles(model);

            // Adds the counts from work item creation and its commit to the first commit's count.
            var createWorkItem = await CreateWorkItemByDefault(entity.MasterRequestCode);
            result += createWorkItem;

            CheckAndSendEmail(model, lstMailAddresses, model.CreatedBy, (int)DAL.Workflow.Email.RequestStatusesForEmail.Added);
            return result;
        }

        /// <summary>
        /// Reloads the request and takes the signature with the lowest StepNumber. A work item is
        /// created only when that signer is the creator. Example: first-step signer 17 and creator
        /// 17 creates one; signer 17 and creator 20 does not. The commit runs in both cases.
        /// </summary>
        private async Task<int> CreateWorkItemByDefault(int masterRequestCode)
        {
            WfMasterRequest entity = _unitOfWork.HelpdeskRequestRepo.GetById(masterRequestCode);
            var sig = entity.WfMasterRequestsSignatures.OrderBy(x => x.StepNumber).FirstOrDefault();
            int result = 0;
            if (sig.UserCode == entity.CreatedBy)
            {
                result += await CreateWorkItemAsync(masterRequestCode);
            }
            result += _unitOfWork.Commit();
            return result;
        }

        /// <summary>
        /// This function update helpdesk request, if there is no modification, will not resend email.
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public async Task<int> Edit(WfMasterRequestDto model)
        {
            _unitOfWork.LogData = LogData;
            // Rejects the edit before the entity is built; MasterRequestCode must be set or the
            // Value access throws.
            ValidateEditOrDelete(model.MasterRequestCode!.Value);
            var entity = Edit(model, out var lstMailAddresses);

            _unitOfWork.HelpdeskRequestRepo.Edit(entity);
            var result = _unitOfWork.Commit();
            await SaveAttachmentListFiles(model);

            // ModifiedBy must be set, since its Value is read here.
            CheckAndSendEmail(model, lstMailAddresses, model.ModifiedBy!.Value, (int)DAL.Workflow.Email.RequestStatusesForEmail.Modified);
            return result;
        }

        /// <summary>
        /// Once a request has an Azure DevOps work item id, it can no longer be edited or removed;
        /// the exception carries the "under processing" message.
        /// </summary>
        private void ValidateEditOrDelete(int id)
        {
            var masterRequest = _unitOfWork.HelpdeskRequestRepo.GetById(id);
            if (masterRequest.HelpdeskRequestNavigation.AzureDevOpsWorkItemId != null)
                throw new NotExistException(ValidationMessageRes.MsgRequestUnderProcessing);
        }

        public async Task<int> Remove(int id, int actionBy)
        {
            _unitOfWork.LogData = LogData;
            ValidateEditOrDelete(id);
            // Reloads the entity after validation; a missing request raises NotExistException with
            // the not-exist message.
            var entity = _unitOfWork.HelpdeskRequestRepo.GetById(id) ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            // Only requests with MainType 0 are removed from the helpdesk repository; base.Remove
            // runs for every request.
            if (entity.MainType == 0)
            {
                _unitOfWork.HelpdeskRequestRepo.Remove(entity);
            }
            await base.Remove(entity, actionBy);
            var result = _unitOfWork.Commit();
            // Attachment files are deleted only when the commit reported changes.
            if (result > 0)
            {
                await RemoveAttachmentListFiles(entity);
                await RemoveAttachment(entity);
            }
            // The deletion email is sent whatever the commit result was.
            SendDeleteRequestMail(actionBy, entity);
            return result;
        }

        /// <summary>
        /// Builds the deletion email. The only recipient is the user on the first signature in
        /// collection order, with no StepNumber ordering as used in CreateWorkItemByDefault. The
        /// creator's employee record supplies department, section, position and name in both
        /// languages.
        /// </summary>
        private void SendDeleteRequestMail(int actionBy, WfMasterRequest entity)
        {
            var employees = new List<EmployeeDto>();
            var employeeDto = _mapper.Map<EmployeeDto>(_unitOfWork.SecurityUserRepo.GetEmployeeByUserCode(entity.WfMasterRequestsSignatures.FirstOrDefault().UserCode));
            var createdByUser = _unitOfWork.SecurityUserRepo.GetEmployeeByUserCode(entity.CreatedBy);
            // Looks up the creator's employee info in the current language, with 0 as the third
            // argument.
            var employeeInfo = _unitOfWork.EmployeeRepo.GetEmployeeInfo(createdByUser.EmployeeCode, ApplicationContext.AppConfiguration.CurrentLanguage, 0);
            employees.Add(employeeDto);
            var wfRequestType = _unitOfWork.WfCommenRepo.GetRequestType((int)WfRequestType.HelpDesk);
            var wfRequestTypeDto = _mapper.Map<WfRequestTypeDto>(wfRequestType);
            DataToSendToForDeletedRequest dataToSendToForDeletedRequest =
            new DataToSendToForDeletedRequest
            {
                RequestTypeNameEn = wfRequestTypeDto.RequestTypeNameEn,
                RequestTypeName = wfRequestTypeDto.RequestTypeName,
                trackCode = entity.TrackCode,
                RequestTypeId = (int)WfRequestType.HelpDesk,
                RequestDate = entity.CreationDate,
                DepartmentName = employeeInfo.DepartmentName,
                DepartmentNameAr = employeeInfo.DepartmentNameAr,
                SectionNameAr = employeeInfo.SectionNameAr,
                SectionName = employeeInfo.SectionName,
                PositionNameAr = employeeInfo.PositionNameAr,
                PositionName = employeeInfo.PositionName,
                EmployeeName = employeeInfo.English_Name,
                EmployeeNameAr = employeeInfo.Arabic_Name,
                EmployeeCode = employeeInfo.EmployeeCode.ToString()
            };
            // Sends the deletion data to the collected employee using the RequestSubject email
            // template code.
            DeletedRequestSendMail(dataToSendToForDeletedRequest, actionBy, employees, EmailTemplateCodes.RequestSubject);
        }
    }
}
