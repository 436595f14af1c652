/*
 * Handles employee time-permission requests: grid and detail reads, create and edit (single,
 * batched, or derived from a mission request), deletion, cancellation, and the rule checks that
 * gate every save. A save normalizes dates and periods, runs checks before the transaction,
 * resolves a track and calls ValidatePermissionRequest, then persists through the shared unit of
 * work. It then builds the approval signature chain from the track's steps, and after commit
 * passes attachments to the inherited file routine and sends mail or push notifications. Count and
 * minute limits are checked against the employee's other requests, loaded once per validation,
 * with refused, closed and cancellation records filtered out in most checks. Vacation-balance
 * helpers at the end decide whether a type that draws on vacation balance still has balance in the
 * requested month.
 */
using AutoMapper;
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using Models.Workflow.AttendanceRequests.Dto;
using Models.Workflow.BasicData.Dto;
using SharedKernel.Global.Dto;
using SST.Exceptions;
using SST.ExtensionMethods;
using SST.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Transactions;
using WorkFlow.Frameworks;
using Logging;
using Models.Workflow;
using Dapper;
using Models.Workflow.Resource;
using Models.Workflow.AttendanceRequests.Resource;
using System.IO;
using Models.Workflow.RequestsFile.Dto;
using Models.Workflow.AttendanceSheet.Dto;
using SharedKernel.Global.Resource;
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.AttendanceRequests;
using BLL.Workflow.Helper;
using Models.Workflow.AdministrativeRequests.Dto;
using Microsoft.EntityFrameworkCore;
namespace BLL.Workflow.AppServices.AttendanceRequests
{
    /// <summary>
    /// AppService for PermissionRequest
    /// </summary>
    public class PermissionRequestAppService : WFCommonRequestFunctions, IPermissionRequestAppService
    {
        /// <summary>
        /// Converts between entities and DTOs in both directions: read methods return mapped DTOs,
        /// and save paths map DTOs back to entities before giving them to repositories.
        /// </summary>
        private readonly IMapper _mapper;
        /// <summary>
        /// Every repository call and commit in this class goes through this one unit of work. Write
        /// methods assign LogData to it before any repository work.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Used only in ValidatePermissionRequest, where GetMonthsBetween gives the months from the
        /// hiring date to the permission date.
        /// </summary>
        private readonly IWfCommonAppService _wfCommonAppService;

        /// <summary>
        /// The same unit of work and mapper are also passed to the base constructor, so the
        /// inherited helpers used below (GetOtherEmployeeTrack, SendRequestMail,
        /// SaveAttachmentListFiles and others) get the same instances this class uses.
        /// </summary>
        public PermissionRequestAppService(IUnitOfWork unitOfWork, IMapper mapper, IWfCommonAppService wfCommonAppService) : base(unitOfWork, mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _wfCommonAppService = wfCommonAppService;
        }

        /// <summary>
        /// Projects the repository's filtered query into grid rows and pages it with the caller's
        /// paging request. Every display name is chosen from the Arabic or English column by the
        /// current language, so a language switch changes the rows without any new data. IsEdit is
        /// true only when the request's creator equals the search's SrchUserId. HaveAnyApproval is
        /// true as soon as one signature is approved or refused, whatever its turn.
        /// </summary>
        public PagingResult<PermissionRequestGridDto> GetAll(RequestSearchDto search)
        {
            RequestSearchModel input = _mapper.Map<RequestSearchModel>(search);

            IQueryable<PermissionRequest> gridResult = _unitOfWork.PermissionRequestRepo.GetAll(input);
            // The DisplayUserName flag is read once, before projecting, so it enters the
            // expression as a constant. FirstOrDefault yields 0 when the request-type row is
            // missing, and 0 makes the pending-name logic below prefer the linked employee's name.
            byte displayUserName = DapperDataLayer.Query<byte>(ApplicationContext.ConnectionManager.BranchConnectionString, string.Format("SELECT DisplayUserName " +
                                                                    " FROM WF_RequestType WHERE RequestTypeId={0}", (int)RequestType.PermissionRequest)).FirstOrDefault();

            // UserPendingName is filled only while DepartmentApproval is 0. It takes the first
            // signature with Turn 0 that is still Unseen. Example: displayUserName 0 and the
            // signer's user account linked to an employee gives that employee's name.
            // displayUserName 1, or no linked employee, gives the name on the user account. When
            // no signature matches, FirstOrDefault leaves the name null.
            return gridResult.Select(p => new PermissionRequestGridDto
            {
                PermissionRequestId = p.PermissionRequestId,
                EmployeeId = p.EmployeeId,
                EmployeeName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.EmployeeCodeNavigation.ArabicName : p.EmployeeCodeNavigation.Name,
                PermissionStatus = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.TimePermissionsKindNavigation.Arabic_Name : p.TimePermissionsKindNavigation.Name,
                PermissionType = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.TimePermissionTypeCodeNavigation.Arabic_Name : p.TimePermissionTypeCodeNavigation.Name,
                PermissionsDate = p.PermissionsDate,
                TimeFrom = p.TimeFrom,
                TimeTo = p.TimeTo,
                TimePermissionCode = p.TimePermissionCode,
                DepartmentApproval = p.DepartmentApproval,
                DepartmentApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.WfRequestStatus.RequestStatusName
                                                                : p.WfRequestStatus.RequestStatusNameEn,
                HRApproval = p.HRApproval,
                HRApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.HRApprovalStatus.RequestStatusName
                                                                : p.HRApprovalStatus.RequestStatusNameEn,
                AddDate = p.AddDate,
                AddBy = p.AddBy,
                Reason = p.Reason,
                HaveAnyApproval = p.PermissionRequestSignatures.Any(s => s.Approved == (int)RequestStatusEnum.Approved || s.Approved == (int)RequestStatusEnum.Refused),
                Closed = p.Closed ?? false,
                MainType = p.MainType,
                UserPendingName = p.DepartmentApproval != 0 ? string.Empty :
                        p.PermissionRequestSignatures.Where(w => w.Turn == 0 && w.Approved == (int)RequestStatusEnum.Unseen)
                        .Select(m => ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ?
                        (displayUserName == 0 && m.UserCodeNavigation.EmployeeCodeNavigation != null ?
                            m.UserCodeNavigation.EmployeeCodeNavigation.ArabicName : m.UserCodeNavigation.Arabic_Name) :
                            (displayUserName == 0 && m.UserCodeNavigation.EmployeeCodeNavigation != null ?
                            m.UserCodeNavigation.EmployeeCodeNavigation.Name : m.UserCodeNavigation.Name)).FirstOrDefault(),
                TrackCanceledExist = _unitOfWork.PermissionRequestRepo.TrackCanceledExist(p.PermissionRequestId),
                IsEdit = p.AddBy == input.SrchUserId ? true : false
            }).ToPagingResult(search.PagingRequest
);
        }

        /// <summary>
        /// Returns a display-ready detail view with localized names. A missing request raises
        /// NotExistException before any lookup is made.
        /// </summary>
        public PermissionRequestDetailsDto GetDetails(long id)
        {
            PermissionRequest permissionRequest = _unitOfWork.PermissionRequestRepo.GetDetails(id);
            if (permissionRequest == null)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            // First throws InvalidOperationException when no type in the list carries the
            // request's TimePermissionCode. The kind lookup on the next line behaves the same way
            // for ComeLateOrOutEarly.
            TimePermissionsType permissionType = _unitOfWork.TimePermissionsTypeRepo.GetAllPermissionsTypes().First(a => a.TimePermissionCode == permissionRequest.TimePermissionCode);
            TimePermissionsKind timePermissionsKind = _unitOfWork.WfCommenRepo.GetTimePermissionsKind().First(a => a.ComeLateOrOutEarly == permissionRequest.ComeLateOrOutEarly);

            // Position, section and department are looked up from codes on the employee
            // navigation. They are used only for the localized names below, so their other fields
            // never reach the result.
            Position position = _unitOfWork.WfCommenRepo.GetPositionByCode(permissionRequest.EmployeeCodeNavigation.PositionCode);
            Section section = _unitOfWork.WfCommenRepo.GetSection(permissionRequest.EmployeeCodeNavigation.SectionCode);
            Department department = _unitOfWork.WfCommenRepo.GetDepartmentByCode(permissionRequest.EmployeeCodeNavigation.DepartmentCode);

            // The mapped DTO is used only for its TimeFromFormatted and TimeToFormatted values, so
            // the detail view formats times the same way as other DTO consumers.
            PermissionRequestDto fieldsDto = _mapper.Map<PermissionRequestDto>(permissionRequest);

            return new PermissionRequestDetailsDto
            {
                EmployeeId = permissionRequest.EmployeeId,
                EmployeeName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? permissionRequest.EmployeeCodeNavigation.ArabicName : permissionRequest.EmployeeCodeNavigation.Name,
                PositionName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? position.ArabicName : position.Name,
                SectionName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? section.ArabicName : section.Name,
                DepartmentName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? department.ArabicName : department.Name,
                PermissionType = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? permissionType.Arabic_Name : permissionType.Name,
                PermissionKind = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? timePermissionsKind.Arabic_Name : timePermissionsKind.Name,
                PermissionsDate = permissionRequest.PermissionsDate,
                PermissionsDateHijri = permissionRequest.PermissionsDateHijri,
                TimeFrom = fieldsDto.TimeFromFormatted,
                TimeTo = fieldsDto.TimeToFormatted,
                TotalMinutes = permissionRequest.TotalMinutes,
                Reason = permissionRequest.Reason,
                AddByName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? permissionRequest.CreatedByNavigation.Arabic_Name : permissionRequest.CreatedByNavigation.Name,
                AddDate = permissionRequest.AddDate,
                DepartmentApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? permissionRequest.WfRequestStatus.RequestStatusName
                                                                : permissionRequest.WfRequestStatus.RequestStatusNameEn,
                HRApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? permissionRequest.HRApprovalStatus.RequestStatusName
                                                                : permissionRequest.HRApprovalStatus.RequestStatusNameEn,
                AddBy = permissionRequest.AddBy,
                HaveAnyApproval = permissionRequest.PermissionRequestSignatures.Any(s => s.Approved == (int)RequestStatusEnum.Approved || s.Approved == (int)RequestStatusEnum.Refused),
                Closed = permissionRequest.Closed.GetValueOrDefault(),
                MainType = permissionRequest.MainType,
                AttachementFilePath = permissionRequest.AttachementFilePath
            };
        }

        /// <summary>
        /// Returns the full mapped DTO, not the flattened detail view, and throws NotExistException
        /// when the id is unknown.
        /// </summary>
        public PermissionRequestDto GetDetailsNavigation(long id)
        {
            PermissionRequest permissionRequest = _unitOfWork.PermissionRequestRepo.GetDetails(id);
            if (permissionRequest == null)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);

            TimePermissionsType permissionType = _unitOfWork.TimePermissionsTypeRepo.GetAllPermissionsTypes().First(a => a.TimePermissionCode == permissionRequest.TimePermissionCode);
            TimePermissionsKind timePermissionsKind = _unitOfWork.WfCommenRepo.GetTimePermissionsKind().First(a => a.ComeLateOrOutEarly == permissionRequest.ComeLateOrOutEarly);

            // Setting the looked-up kind and type on the navigation properties before mapping lets
            // the mapper pick up their data, whatever the repository's GetDetails loaded for them.
            permissionRequest.TimePermissionsKindNavigation = timePermissionsKind;
            permissionRequest.TimePermissionTypeCodeNavigation = permissionType;


            _unitOfWork.WfCommenRepo.GetPositionByCode(permissionRequest.EmployeeCodeNavigation.PositionCode);
            _unitOfWork.WfCommenRepo.GetSection(permissionRequest.EmployeeCodeNavigation.SectionCode);
            _unitOfWork.WfCommenRepo.GetDepartmentByCode(permissionRequest.EmployeeCodeNavigation.DepartmentCode);

            return _mapper.Map<PermissionRequestDto>(permissionRequest);
        }

        /// <summary>
        /// Loads through the repository's GetById and maps the result. A missing id throws
        /// NotExistException instead of returning null, so callers such as
        /// SavePermissionRequestFromMission can rely on a non-null DTO.
        /// </summary>
        public PermissionRequestDto GetById(long id)
        {
            var result = _unitOfWork.PermissionRequestRepo.GetById(id);
            if (result == null)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);

            return _mapper.Map<PermissionRequestDto>(result);
        }
        /// <summary>
        /// Same contract as GetById (map on hit, NotExistException on miss), but loads through the
        /// repository's GetWithOutSigById method.
        /// </summary>
        public PermissionRequestDto GetWithOutSigById(long id)
        {
            var result = _unitOfWork.PermissionRequestRepo.GetWithOutSigById(id);
            if (result != null)
                return _mapper.Map<PermissionRequestDto>(result);

            throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
        }

        /// <summary>
        /// Deletes a request only while it has no approved or refused signature and only when the
        /// caller created it. Otherwise it throws CustomException with the "request has action"
        /// message. Order matters: the attachment is removed first, then the entity is removed and
        /// committed, and the deletion mail is sent last from the in-memory entity. The returned
        /// value is the commit result.
        /// </summary>
        public async Task<int> Remove(long id, int actionBy)
        {
            _unitOfWork.LogData = LogData;
            PermissionRequest entity = _unitOfWork.PermissionRequestRepo.GetById(id);
            if (entity == null)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);

            // Example: a request created by user 7 with one signature already Approved cannot be
            // deleted by user 7. A request with only Unseen signatures cannot be deleted by user
            // 8.
            if (entity.PermissionRequestSignatures.Any(s => s.Approved == (int)RequestStatusEnum.Approved || s.Approved == (int)RequestStatusEnum.Refused) ||
                entity.AddBy != actionBy)
                throw new CustomException(WorkflowCommonRes.MsgCantDeleteRequestHaveAction);

            // Awaited before the repository removal, so the attachment is already gone by the time
            // the entity is removed and committed.
            await RemoveAttachment(entity);

            _unitOfWork.PermissionRequestRepo.Remove(entity);
            int result = _unitOfWork.Commit();
            // Sent after the commit using the entity still held in memory. Its signatures and
            // track code are read from that object, not reloaded.
            SendMailForDeletedRequest(actionBy, entity);

            return result;
        }

        /// <summary>
        /// Builds the deletion notice. Its single recipient is the employee record linked to the
        /// user of the first signature in the request's signature collection. Employee, department,
        /// section and position names come from GetEmployeeInfo in the current language, and the
        /// request-type names come from the permission request type row.
        /// </summary>
        private void SendMailForDeletedRequest(int actionBy, PermissionRequest entity)
        {
            List<EmployeeDto> lstMailAddresses = new List<EmployeeDto>();
            // Takes the user id from whichever signature comes first in the loaded collection;
            // that user's employee record becomes the only recipient.
            int userCode = entity.PermissionRequestSignatures.FirstOrDefault().UserId;
            EmployeeDto employeeByUserCode = _mapper.Map<EmployeeDto>(_unitOfWork.SecurityUserRepo.GetEmployeeByUserCode(userCode));

            DAL.Workflow.Models.EmployeeInfo employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(entity.EmployeeId, ApplicationContext.AppConfiguration.CurrentLanguage, 0);
            lstMailAddresses.Add(employeeByUserCode);
            WfRequestType wfRequestType = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestType.PermissionRequest);
            WfRequestTypeDto wfRequestTypeDto = _mapper.Map<WfRequestTypeDto>(wfRequestType);
            DataToSendToForDeletedRequest data = new DataToSendToForDeletedRequest();
            data.RequestTypeNameEn = wfRequestTypeDto.RequestTypeNameEn;
            data.RequestTypeName = wfRequestTypeDto.RequestTypeName;
            data.trackCode = entity.TrackCode;
            data.RequestTypeId = 2;
            data.RequestDate = entity.AddDate;
            data.DepartmentName = employee.DepartmentName;
            data.EmployeeName = employee.English_Name;
            data.EmployeeNameAr = employee.Arabic_Name;
            data.DepartmentNameAr = employee.DepartmentNameAr;
            data.SectionNameAr = employee.SectionNameAr;
            data.SectionName = employee.SectionName;
            data.PositionNameAr = employee.PositionNameAr;
            data.PositionName = employee.PositionName;
            data.EmployeeCode = employee.EmployeeCode.ToString();

            DeletedRequestSendMail(data, actionBy, lstMailAddresses, EmailTemplateCodes.PermissionRequestDelete);
        }

        /// <summary>
        /// Runs only when the mapped request has an attachment name. With the Azure flag set, the
        /// whole storage folder for this request is deleted. Otherwise only the named file inside
        /// the local attachment folder is deleted, and only if it exists.
        /// </summary>
        private async Task RemoveAttachment(PermissionRequest entity)
        {
            PermissionRequestDto model = _mapper.Map<PermissionRequestDto>(entity);
            if (!string.IsNullOrEmpty(model.AttachementFilePath))
            {
                // The config value under "WFWorkedAzure" is converted with Convert.ToBoolean, so
                // it must hold a value that converts to a boolean.
                if (Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFWorkedAzure"))))
                {
                    var workFlowPath = ApplicationContext.AppConfiguration.WorkFlowFolder ?? "";
                    // The request id is zero-padded to seven digits for the folder name: id 42
                    // gives "0000042". The request type is padded to three digits the same way in
                    // the next call.
                    var id = model.PermissionRequestId.GetValueOrDefault().ToString("0000000");

                    AzureStorageManagement azureStorageManagement = new AzureStorageManagement(AzureServicePlanEnum.Plan1, workFlowPath, id, ((int)RequestType.PermissionRequest).ToString("000"));
                    await azureStorageManagement.DeleteFolder();
                }
                else
                {
                    LocalStorageManagement localStorageManagement = new LocalStorageManagement();
                    string attachmentFolder = localStorageManagement.GetWorkFlowPathAttachment(model.PermissionRequestId.GetValueOrDefault(), RequestType.PermissionRequest);
                    // Path.Combine returns the second argument unchanged when it is rooted, and
                    // ".." segments are kept until resolved. The IsPathInsideFolder check
                    // therefore decides whether the combined path still resolves under the
                    // attachment folder before any delete.
                    string attachedFile = Path.Combine(attachmentFolder, model.AttachementFilePath);
                    if (IsPathInsideFolder(attachmentFolder, attachedFile) && File.Exists(attachedFile))
                    {
                        File.Delete(attachedFile);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when path, once resolved to a full path, lies under folder. An empty or
        /// null folder is treated as the current directory.
        /// </summary>
        private static bool IsPathInsideFolder(string folder, string path)
        {
            // Trailing separators are trimmed and exactly one is appended, so "C:\a" becomes
            // "C:\a\". That prefix matches "C:\a\b.pdf" but not "C:\ab\x.pdf", which a bare "C:\a"
            // prefix would also match.
            string fullFolder = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // The comparison ignores case, so "C:\A\b.pdf" counts as inside "c:\a\".
            return Path.GetFullPath(path).StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// Saves a batch in two passes. The first pass validates every request and gathers each
        /// one's track, and nothing is saved if any fails. The second pass saves each request
        /// through AddTransaction, attaches files, and mails. Any exception in either pass is
        /// rethrown as CustomException carrying only the original message.
        /// </summary>
        public void SaveListPermissionRequest(List<PermissionRequestDto> permissionRequests)
        {
            _unitOfWork.LogData = LogData;
            int actionBy = 0;
            List<ListPermissionRequestDto> lstPermissions = new List<ListPermissionRequestDto>();
            try
            {
                // The mission permission code is read once before the loops and converted to int
                // inside the save loop for each request.
                object permissionMissionNO = _unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFPermissionMissionNo"));
                List<int> trackCodes = new List<int>();
                foreach (PermissionRequestDto model in permissionRequests)
                {
                    // Single throws when zero types, or more than one, carry the request's code,
                    // which aborts the whole batch.
                    TimePermissionsType permissionType = _unitOfWork.TimePermissionsTypeRepo.GetAllPermissionsTypes()
                           .Single(p => p.TimePermissionCode == model.TimePermissionCode);

                    TimePermissionsTypeDto timePermissionsTypeDto = _mapper.Map<TimePermissionsTypeDto>(permissionType);
                    // Vacation adjacency applies only to new requests. If MustHaveVacationBefor is
                    // set and a vacation before is found, the check passes. If none is found and
                    // MustHaveVacationAfter is set, a vacation after is required. Otherwise
                    // MustHaveVacationBefor alone causes a rejection. With both flags set, either
                    // a vacation before or one after is enough.
                    if (model.MainType == (int)RequestMainType.New)
                    {
                        bool haveVacationBeforPermition = false;
                        if (permissionType.MustHaveVacationBefor)
                        {
                            haveVacationBeforPermition =
                           _unitOfWork.CombinedVacationRequestRepo.CheckEmpHaveVacationBeforPermitionDate(model.PermissionsDate, model.EmployeeId);
                        }

                        if (!haveVacationBeforPermition && permissionType.MustHaveVacationAfter)
                        {
                            if (!_unitOfWork.CombinedVacationRequestRepo.CheckEmpHaveVacationAfterPermitionDate(model.PermissionsDate, model.EmployeeId))
                            {
                                throw new CustomException(PermissionRequestRes.MustHaveApprovedVacationAfterPermition);
                            }
                        }
                        else if (!haveVacationBeforPermition && permissionType.MustHaveVacationBefor)
                        {
                            throw new CustomException(PermissionRequestRes.MustHaveApprovedVacationBeforPermition);
                        }
                    }
                    if (timePermissionsTypeDto.IsBlockedOnHolidays)
                    {
                        if (_unitOfWork.WfCommenRepo.CheckHoliday(model.PermissionsDate))
                            throw new CustomException(PermissionRequestRes.MsgThisTypeOfPermissionCannotBeSubmittedOnHolidays);
                    }

                    // Both privileges are looked up per request: AddBy for submitting at any time
                    // and LastChangeBy (0 when null) for modifying after a signature. Both are
                    // passed into ValidatePermissionRequest.
                    bool provideWorkflowAtAnyTime = _unitOfWork.WfCommenRepo.CheckAuthorization(model.AddBy, (int)Privileges.Provide_Workflow_Requests_At_Any_Time);
                    bool canModifyPermissionsRequest = _unitOfWork.WfCommenRepo.CheckAuthorization(model.LastChangeBy.GetValueOrDefault(), (int)Privileges.Modify_Permission_Request_After_Signature);
                    ValidatePermissionRequest(model, provideWorkflowAtAnyTime, canModifyPermissionsRequest, timePermissionsTypeDto, permissionType);
                    // Collects the track each employee would get for this permission type. The
                    // tracks are compared after the loop, before anything is saved.
                    trackCodes.Add(GetOtherEmployeeTrack(model.EmployeeId, model.TimePermissionCode, (int)RequestType.PermissionRequest, false));
                    if (!_unitOfWork.WfCommenRepo.CheckEmployeePrivilageRequest(model.AddBy, new List<int>() { model.EmployeeId }, ApplicationContext.ConnectionManager.CountryCode, (int)RequestType.VacationRequest))
                        throw new CustomException(WorkflowCommonRes.MsgCantAddRequestForThisEmployee);
                }
                // All requests in a batch must resolve to a single track. Example: tracks [5, 5,
                // 7] have two distinct values, so the whole batch is rejected.
                if (trackCodes.Distinct().ToList().Count > 1)
                {
                    throw new CustomException(WorkflowCommonRes.TimePermissionCodeTrackValidation);
                }

                List<AuditDataModel> dataEvents = new List<AuditDataModel>();
                // TransactionScopeOption.Suppress means no ambient transaction is active inside
                // this block. Each AddTransaction call commits through the unit of work's
                // CommitTransaction for its own request, and the timeout and isolation options
                // belong to the suppressed scope.
                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Suppress, new TransactionOptions { Timeout = TransactionManager.MaximumTimeout, IsolationLevel = System.Transactions.IsolationLevel.Serializable }))
                {
                    for (int i = 0; i < permissionRequests.Count; i++)
                    {
                        PermissionRequestDto model = permissionRequests[i];
                        List<EmployeeDto> lstMailAddresses = new List<EmployeeDto>();

                        // Mirrors ModifyProperties: truncate the date, derive PYear/Period, and
                        // fill missing Hijri strings. For non-Hijri configurations a mission-code
                        // request keeps whatever PYear/Period it arrived with.
                        model.PermissionsDate = model.PermissionsDate.Date;
                        bool IsHijri = ApplicationContext.AppConfiguration.IsHijri;
                        int PermissionMissionNO = Convert.ToInt32(permissionMissionNO);
                        if (!IsHijri && model.TimePermissionCode != PermissionMissionNO)
                        {
                            model.PYear = (short)model.PermissionsDate.Year;
                            model.Period = (byte)model.PermissionsDate.Month;
                        }
                        else if (IsHijri)
                        {
                            // Expects the Hijri string to hold the year in its first four
                            // characters and the month between the first and last slash. Example:
                            // "1445/7/12" gives year 1445 and month "7"; "1445/07/12" gives month
                            // "07", which converts to 7.
                            model.PYear = Convert.ToInt16(model.PermissionsDateHijri.Substring(0, 4));
                            model.Period = Convert.ToByte(model.PermissionsDateHijri.Substring(5, model.PermissionsDateHijri.LastIndexOf("/") - 5));
                        }
                        if (string.IsNullOrEmpty(model.AddDateHijri))
                        {
                            model.AddDateHijri = DateUtilities.ConvertDateToHijri(model.AddDate, 0);
                        }
                        if (string.IsNullOrEmpty(model.PermissionsDateHijri))
                        {
                            model.PermissionsDateHijri = DateUtilities.ConvertDateToHijri(model.PermissionsDate, 0);
                        }
                        actionBy = model.AddBy;
                        // AddTransaction writes the new id back into model.PermissionRequestId.
                        // The attachment save and the mail below depend on that id.
                        dataEvents.AddRange(AddTransaction(model, out lstMailAddresses));

                        if (model.AttachementFilePath != null)
                        {
                            List<RequestsFileDto> requestsFile = new List<RequestsFileDto>() { new RequestsFileDto() { FileName = model.AttachementFilePath } };
                            // Only the last request in the batch tells the base routine to delete
                            // the old folder after saving. Earlier requests keep it.
                            bool deleteOldFolderAfterSave = i == permissionRequests.Count - 1;
                            SaveAttachmentListFiles(requestsFile, model.PermissionRequestId.GetValueOrDefault(), (int)RequestType.PermissionRequest, deleteOldFolderAfterSave);
                        }

                        SendMail(model, actionBy, lstMailAddresses, EmailTemplateCodes.PermissionSubmitted);
                    }

                    // Audit events gathered from every AddTransaction are logged only after the
                    // scope completes. A failure anywhere skips the logging, and the catch below
                    // wraps the error.
                    scope.Complete();
                }
                _unitOfWork.LogSaveChangesData(dataEvents);
            }
            catch (Exception exp)
            {
                // Only the message survives the wrap: NotExistException, InvalidOperationException
                // and others all reach the caller as CustomException.
                throw new CustomException(exp.Message.ToString());
            }
        }

        /// <summary>
        /// Turns a mission request into permission requests. With a MissionRequestId it edits one
        /// existing permission record. Without one it creates up to two new requests, a Departure
        /// from the first set of date and time fields and a Return from the second set. Each
        /// request is saved separately through SavePermissionRequest, so each runs its own
        /// validation and transaction.
        /// </summary>
        public void SavePermissionRequestFromMission(MissionRequestDto model)
        {
            // The mission place supplies the permission type code through its TimePermissionCode,
            // falling back to 0 when that is null.
            MissionPlace missionPlace = _unitOfWork.MissionPlaceRepo.GetById(model.MissionPlaceCode);
            if (model.MissionRequestId.HasValue)
            {
                // The MissionRequestId is used as the permission request id, both for loading here
                // and as the edit id passed to SavePermissionRequest below.
                PermissionRequestDto modelEdit = GetById(model.MissionRequestId.GetValueOrDefault());
                modelEdit.LastChangeBy = model.ModifiedBy;
                modelEdit.ChangeDate = model.ModificationDate;
                modelEdit.MissionPlaceCode = model.MissionPlaceCode;
                modelEdit.Reason = model.Comment;
                modelEdit.EmployeeId = model.EmployeeId;
                modelEdit.TimePermissionCode = missionPlace.TimePermissionCode.GetValueOrDefault();
                // The stored DirectionCode picks which half of the mission input updates the
                // record: 1 takes the first date/time set, and any other value (null becomes 0)
                // takes the second set.
                if (modelEdit.DirectionCode.GetValueOrDefault() == 1)
                {
                    modelEdit.PermissionsDate = model.PermissionsDate.GetValueOrDefault();
                    modelEdit.TimeFrom = model.TimeFrom.GetValueOrDefault();
                    modelEdit.TimeTo = model.TimeTo.GetValueOrDefault();
                    modelEdit.ComeLateOrOutEarly = model.ComeLateOrOutEarly.GetValueOrDefault();
                    modelEdit.IsNextDay = model.IsNextDay;
                    modelEdit.TotalMinutes = model.TotalMinutes;
                }
                else
                {
                    modelEdit.PermissionsDate = model.PermissionsDate2.GetValueOrDefault();
                    modelEdit.TimeFrom = model.TimeFrom2.GetValueOrDefault();
                    modelEdit.TimeTo = model.TimeTo2.GetValueOrDefault();
                    modelEdit.ComeLateOrOutEarly = model.ComeLateOrOutEarly2.GetValueOrDefault();
                    modelEdit.IsNextDay = model.IsNextDay2;
                    modelEdit.TotalMinutes = model.TotalMinutes2;
                }
                // SavePermissionRequest iterates EmployeeCodesList, so it must contain exactly the
                // one employee being edited; an empty list would save nothing.
                modelEdit.EmployeeCodesList = new List<int>();
                modelEdit.EmployeeCodesList.Add(modelEdit.EmployeeId);
                SavePermissionRequest(modelEdit, model.MissionRequestId.GetValueOrDefault());
            }
            else
            {
                // The first date set produces a Departure request. The second block below is
                // independent, so a mission with both dates yields two requests, each saved and
                // validated on its own.
                if (model.PermissionsDate.HasValue)
                {
                    PermissionRequestDto modelAdd = new PermissionRequestDto();
                    modelAdd.AddBy = model.AddBy;
                    modelAdd.AddDate = model.AddDate;
                    modelAdd.PermissionsDate = model.PermissionsDate.GetValueOrDefault();
                    modelAdd.TimeFrom = model.TimeFrom.GetValueOrDefault();
                    modelAdd.TimeTo = model.TimeTo.GetValueOrDefault();
                    modelAdd.MissionPlaceCode = model.MissionPlaceCode;
                    modelAdd.Reason = model.Comment;
                    modelAdd.EmployeeId = model.EmployeeId;
                    modelAdd.ComeLateOrOutEarly = model.ComeLateOrOutEarly.GetValueOrDefault();
                    modelAdd.IsNextDay = model.IsNextDay;
                    modelAdd.TotalMinutes = model.TotalMinutes;
                    modelAdd.IsMissionRequest = true;
                    modelAdd.DirectionCode = (int)PermissionFromTypeEnum.Departure;
                    modelAdd.TimePermissionCode = missionPlace.TimePermissionCode.GetValueOrDefault();
                    modelAdd.EmployeeCodesList = new List<int>();
                    modelAdd.EmployeeCodesList.Add(modelAdd.EmployeeId);
                    SavePermissionRequest(modelAdd);
                }

                // Creates the Return request from the second date set. The else-if below rejects
                // the mission only when neither date is present, so one date alone is enough.
                if (model.PermissionsDate2.HasValue)
                {
                    PermissionRequestDto modelAdd = new PermissionRequestDto();
                    modelAdd.AddBy = model.AddBy;
                    modelAdd.AddDate = model.AddDate;
                    modelAdd.PermissionsDate = model.PermissionsDate2.GetValueOrDefault();
                    modelAdd.TimeFrom = model.TimeFrom2.GetValueOrDefault();
                    modelAdd.TimeTo = model.TimeTo2.GetValueOrDefault();
                    modelAdd.MissionPlaceCode = model.MissionPlaceCode;
                    modelAdd.Reason = model.Comment;
                    modelAdd.EmployeeId = model.EmployeeId;
                    modelAdd.ComeLateOrOutEarly = model.ComeLateOrOutEarly2.GetValueOrDefault();
                    modelAdd.IsNextDay = model.IsNextDay2;
                    modelAdd.TotalMinutes = model.TotalMinutes2;
                    modelAdd.IsMissionRequest = true;
                    modelAdd.DirectionCode = (int)PermissionFromTypeEnum.Return;
                    modelAdd.TimePermissionCode = missionPlace.TimePermissionCode.GetValueOrDefault();
                    modelAdd.EmployeeCodesList = new List<int>();
                    modelAdd.EmployeeCodesList.Add(modelAdd.EmployeeId);
                    SavePermissionRequest(modelAdd);
                }
                else if (!model.PermissionsDate.HasValue && !model.PermissionsDate2.HasValue)
                    throw new CustomException(PermissionRequestRes.PermissionsDateRequired);

            }
        }

        /// <summary>
        /// Creates or edits a request for one or more employees. id 0 means add: each distinct code
        /// in EmployeeCodesList gets its own new record with its own track. A positive id means
        /// edit: the loop reuses the DTO's EmployeeId, id and track. All database work runs in one
        /// required TransactionScope. Attachments, mail and temp-file cleanup happen only after the
        /// scope completes.
        /// </summary>
        public void SavePermissionRequest(PermissionRequestDto permissionRequest, long id = 0)
        {
            _unitOfWork.LogData = LogData;

            List<EmployeeDto> lstMailAddresses = new List<EmployeeDto>();
            List<ListPermissionRequestDto> lst = new List<ListPermissionRequestDto>();
            List<AuditDataModel> data = new List<AuditDataModel>();
            int actionBy = 0;
            bool canModifyPermissionsRequest = false;
            bool scopeCompleted = false;
            TimePermissionsType permissionType;
            TimePermissionsTypeDto timePermissionsTypeDto;
            bool provideWorkflowAtAnyTime;
            try
            {
                // Single throws when the code matches no type, or more than one, before any
                // normalization or check runs.
                permissionType = _unitOfWork.TimePermissionsTypeRepo.GetAllPermissionsTypes()
                               .Single(p => p.TimePermissionCode == permissionRequest.TimePermissionCode);

                timePermissionsTypeDto = _mapper.Map<TimePermissionsTypeDto>(permissionType);

                // Normalization must run before the checks: the holiday, vacation and fingerprint
                // checks read the truncated PermissionsDate, and Hijri strings and periods must be
                // filled before validation and mapping.
                ModifyProperties(permissionRequest);
                ValidationBeforeScope(permissionRequest, timePermissionsTypeDto, permissionType);

                provideWorkflowAtAnyTime = _unitOfWork.WfCommenRepo.CheckAuthorization(permissionRequest.AddBy, (int)Privileges.Provide_Workflow_Requests_At_Any_Time);

                // The modify-after-signature privilege is looked up only for edits. For adds it
                // stays false, which does not matter since an add has no stored record to compare
                // against.
                if (id > 0)
                    canModifyPermissionsRequest = _unitOfWork.WfCommenRepo.CheckAuthorization(permissionRequest.LastChangeBy.GetValueOrDefault(), (int)Privileges.Modify_Permission_Request_After_Signature);

                // Each CommitTransaction inside the loop runs under this ambient scope. An
                // exception before Complete disposes the scope without completing it, so the
                // enlisted work for every employee in the list is rolled back together.
                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    foreach (int empCode in permissionRequest.EmployeeCodesList.Distinct())
                    {
                        // For adds, the shared DTO is reset for each employee: id cleared and
                        // track zeroed, so each employee gets a new record and a track resolved
                        // for them. Example: codes [10, 10, 12] are reduced by Distinct to two
                        // requests.
                        if (id == 0)
                        {
                            permissionRequest.EmployeeId = empCode;
                            permissionRequest.PermissionRequestId = null;
                            permissionRequest.TrackCode = 0;
                        }
                        // A zero track, or any request from mobile, is always re-resolved through
                        // GetOtherEmployeeTrack. A result of 0 raises TrackCodeRequired instead of
                        // saving an untracked request.
                        if (permissionRequest.TrackCode == 0 || permissionRequest.IsFromMobile)
                        {
                            var trackCode = GetOtherEmployeeTrack(permissionRequest.EmployeeId, permissionRequest.TimePermissionCode, (int)RequestType.PermissionRequest, false);
                            permissionRequest.TrackCode = trackCode != 0 ? trackCode : throw new CustomException(WorkflowCommonRes.TrackCodeRequired);
                        }
                        else
                        {
                            // A caller-supplied track must equal the one GetOtherEmployeeTrack
                            // resolves for this employee and type, otherwise CheckTrackForType
                            // throws.
                            CheckTrackForType(permissionRequest);
                        }
                        // ValidatePermissionRequest either throws or returns true, so isValid is
                        // always true here. It may also set EditFromSig on the DTO, which changes
                        // what Edit and the mail step do.
                        bool isValid = ValidatePermissionRequest(permissionRequest, provideWorkflowAtAnyTime, canModifyPermissionsRequest, timePermissionsTypeDto, permissionType, id);
                        if (isValid)
                        {
                            // An id on the DTO means edit and actionBy becomes LastChangeBy.
                            // Otherwise it is an add and actionBy becomes AddBy. Because adds
                            // cleared the id above, an add never takes the edit branch.
                            if (permissionRequest.PermissionRequestId.HasValue)
                            {
                                actionBy = permissionRequest.LastChangeBy.GetValueOrDefault();
                                data.AddRange(Edit(permissionRequest, out lstMailAddresses));
                            }
                            else
                            {
                                actionBy = permissionRequest.AddBy;
                                data.AddRange(Add(permissionRequest, out lstMailAddresses));
                            }
                            // A snapshot is stored because permissionRequest is the same object
                            // reused and overwritten on the next iteration. The post-commit loop
                            // needs each employee's own id, track and EditFromSig.
                            lst.Add(new ListPermissionRequestDto()
                            {
                                lstMailAddresses = lstMailAddresses,
                                PermissionRequest = new PermissionRequestDto
                                {
                                    EmployeeId = permissionRequest.EmployeeId,
                                    PermissionRequestId = permissionRequest.PermissionRequestId,
                                    TrackCode = permissionRequest.TrackCode,
                                    AttachementFilePath = permissionRequest.AttachementFilePath,
                                    EditFromSig = permissionRequest.EditFromSig,
                                    TimePermissionCode = permissionRequest.TimePermissionCode,
                                    AddDate = permissionRequest.AddDate,
                                    PermissionsDate = permissionRequest.PermissionsDate,
                                    TotalMinutes = permissionRequest.TotalMinutes,
                                    TimeTo = permissionRequest.TimeTo,
                                    TimeFrom = permissionRequest.TimeFrom
                                }
                            });
                        }
                    }
                    scope.Complete();
                    scopeCompleted = true;
                }
                // Audit data is logged only after the scope completed, so a rolled-back save
                // leaves no audit entries.
                _unitOfWork.LogSaveChangesData(data);

            }
            catch (Exception ex)
            {
                // Only the message is kept: every failure, including a NotExistException or a
                // CustomException from validation, reaches the caller as a new CustomException.
                throw new CustomException(ex.Message);
            }
            // The catch always rethrows, so reaching this point means the scope completed. The
            // post-commit steps run outside the transaction, and their failures are not wrapped.
            if (scopeCompleted)
            {
                for (int i = 0; i < lst.Count; i++)
                {
                    if (lst[i].PermissionRequest.AttachementFilePath != null)
                    {
                        // Every employee's record is given the attachment name from the shared
                        // DTO, so all requests created in one call point to the same file name.
                        List<RequestsFileDto> lstRequest = new List<RequestsFileDto>() { new RequestsFileDto() { FileName = permissionRequest.AttachementFilePath } };
                        SaveAttachmentListFiles(lstRequest, lst[i].PermissionRequest.PermissionRequestId.GetValueOrDefault(), (int)RequestType.PermissionRequest, false);
                    }
                    // EditFromSig edits (privileged changes after a signature) send no submission
                    // mail. Adds and ordinary edits do.
                    if (!lst[i].PermissionRequest.EditFromSig)
                    {
                        SendMail(lst[i].PermissionRequest, actionBy, lst[i].lstMailAddresses, EmailTemplateCodes.PermissionSubmitted);
                    }
                }
                // The temporary source file is deleted only when the attachment value is a bare
                // file name. Example: "a.pdf" is deleted from the source location, while
                // "sub\a.pdf" fails the GetFileName comparison and is left alone.
                if (permissionRequest.AttachementFilePath != null
                    && Path.GetFileName(permissionRequest.AttachementFilePath) == permissionRequest.AttachementFilePath)
                {
                    string tempFilePath = GetWorkFlowSourceFileAttachment(permissionRequest.AttachementFilePath);
                    if (File.Exists(tempFilePath))
                    {
                        File.Delete(tempFilePath);
                    }
                }
            }

        }

        /// <summary>
        /// Prepares a request DTO in place before validation: truncates the permission date, fills
        /// missing Hijri strings, and derives PYear and Period from the Gregorian date or the Hijri
        /// string depending on configuration.
        /// </summary>
        private void ModifyProperties(PermissionRequestDto permissionRequest)
        {
            permissionRequest.PermissionsDate = permissionRequest.PermissionsDate.Date;
            bool IsHijri = ApplicationContext.AppConfiguration.IsHijri;
            int PermissionMissionNO = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFPermissionMissionNo")));
            if (string.IsNullOrEmpty(permissionRequest.AddDateHijri))
            {
                permissionRequest.AddDateHijri = DateUtilities.ConvertDateToHijri(permissionRequest.AddDate, 0);
            }
            if (string.IsNullOrEmpty(permissionRequest.PermissionsDateHijri))
            {
                permissionRequest.PermissionsDateHijri = DateUtilities.ConvertDateToHijri(permissionRequest.PermissionsDate, 0);
            }
            // Non-Hijri: the year and month come from the Gregorian date, except for the mission
            // permission code, whose PYear/Period are left as supplied. Hijri: every type takes
            // them from PermissionsDateHijri, filled above when empty.
            if (!IsHijri && permissionRequest.TimePermissionCode != PermissionMissionNO)
            {
                permissionRequest.PYear = (short)permissionRequest.PermissionsDate.Year;
                permissionRequest.Period = (byte)permissionRequest.PermissionsDate.Month;
            }
            else if (IsHijri)
            {
                // Same parsing rule as in the batch save: four-character year, then the month
                // between the first and last "/". A string in another layout makes Convert throw,
                // and the caller wraps that as CustomException.
                permissionRequest.PYear = Convert.ToInt16(permissionRequest.PermissionsDateHijri.Substring(0, 4));
                permissionRequest.Period = Convert.ToByte(permissionRequest.PermissionsDateHijri.Substring(5, permissionRequest.PermissionsDateHijri.LastIndexOf("/") - 5));
            }
        }

        /// <summary>
        /// Checks that do not depend on the per-employee loop: the creator's privilege over each
        /// listed employee, holidays, vacation adjacency and fingerprint presence. The vacation and
        /// fingerprint checks use permissionRequest.EmployeeId as it stands before the save loop
        /// assigns each employee, while the privilege check runs once for each distinct listed
        /// code.
        /// </summary>
        private void ValidationBeforeScope(PermissionRequestDto permissionRequest, TimePermissionsTypeDto timePermissionsTypeDto, TimePermissionsType timePermissionsType)
        {

            foreach (int empCode in permissionRequest.EmployeeCodesList.Distinct())
            {
                // The privilege check is run with the vacation request type code for each distinct
                // employee. Any single failure rejects the whole call.
                if (!_unitOfWork.WfCommenRepo.CheckEmployeePrivilageRequest(permissionRequest.AddBy, new List<int>() { empCode }, ApplicationContext.ConnectionManager.CountryCode, (int)RequestType.VacationRequest))
                    throw new CustomException(WorkflowCommonRes.MsgCantAddRequestForThisEmployee);
            }

            if (timePermissionsTypeDto.IsBlockedOnHolidays)
            {
                if (_unitOfWork.WfCommenRepo.CheckHoliday(permissionRequest.PermissionsDate))
                    throw new CustomException(PermissionRequestRes.MsgThisTypeOfPermissionCannotBeSubmittedOnHolidays);
            }

            // Same adjacency rule as in the batch save: with both flags set, a vacation either
            // before or after the date is enough; with one flag set, that side is required. Edits
            // and cancellations (MainType other than New) skip it.
            if (permissionRequest.MainType == (int)RequestMainType.New)
            {
                bool haveVacationBeforPermition = false;
                if (timePermissionsType.MustHaveVacationBefor)
                {
                    haveVacationBeforPermition =
                   _unitOfWork.CombinedVacationRequestRepo.CheckEmpHaveVacationBeforPermitionDate(permissionRequest.PermissionsDate, permissionRequest.EmployeeId);
                }

                if (!haveVacationBeforPermition && timePermissionsType.MustHaveVacationAfter)
                {
                    if (!_unitOfWork.CombinedVacationRequestRepo.CheckEmpHaveVacationAfterPermitionDate(permissionRequest.PermissionsDate, permissionRequest.EmployeeId))
                    {
                        throw new CustomException(PermissionRequestRes.MustHaveApprovedVacationAfterPermition);
                    }
                }
                else if (!haveVacationBeforPermition && timePermissionsType.MustHaveVacationBefor)
                {
                    throw new CustomException(PermissionRequestRes.MustHaveApprovedVacationBeforPermition);
                }
            }

            // Attendance for the permission date is read using the configured period start day.
            // The request is rejected only when both actual in and actual out are empty; one punch
            // is enough.
            if (timePermissionsTypeDto.CantAddRequestForEmpNotHaveFingerPrint)
            {
                int periodTrans = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFStartPeriodTransaction")));
                _unitOfWork.EmployeeRepo.GetEmployeeWorkMinutes(permissionRequest.EmployeeId, permissionRequest.PermissionsDate, periodTrans, out string acTimeIn, out string acTimeOut);
                if (string.IsNullOrEmpty(acTimeIn) && string.IsNullOrEmpty(acTimeOut))
                {
                    throw new CustomException(PermissionRequestRes.CantAddRequestForEmpNotHaveFingerPrint);
                }
            }
        }

        /// <summary>
        /// Throws when the supplied track differs from the one GetOtherEmployeeTrack resolves for
        /// the employee and permission type.
        /// </summary>
        public void CheckTrackForType(PermissionRequestDto permissionRequest)
        {
            if (GetOtherEmployeeTrack(permissionRequest.EmployeeId, permissionRequest.TimePermissionCode, (int)RequestType.PermissionRequest, false) != permissionRequest.TrackCode)
            {
                throw new CustomException(PermissionRequestRes.TrackCodeNotValidWithPermissionType);
            }
        }

        /// <summary>
        /// Used by the batch save. It maps and adds the entity, builds its signatures, commits,
        /// copies the generated id back into the DTO and, for mobile submissions, pushes a
        /// new-request notification to the first signers. The return value is the audit data from
        /// CommitTransaction.
        /// </summary>
        private List<AuditDataModel> AddTransaction(PermissionRequestDto model, out List<EmployeeDto> lstMailAddresses)
        {
            PermissionRequest entity = _mapper.Map<PermissionRequestDto, PermissionRequest>(model);
            _unitOfWork.PermissionRequestRepo.Add(entity);
            // Signatures are built and queued before the commit, so the request and its chain are
            // saved by the same CommitTransaction call.
            SavePermissionRequestSignatures(entity, true, out lstMailAddresses, out List<int> userIdz);
            var result = _unitOfWork.CommitTransaction();
            // The id is read from the entity only after the commit. The attachment save, the mail,
            // and the notification lookup of the first signature all need it.
            model.PermissionRequestId = entity.PermissionRequestId;
            if (model.IsFromMobile)
            {
                var notificationSignatureId = _unitOfWork.PermissionRequestSignatureRepo.GetSignatureIdForNotificationFirstSign(model.PermissionRequestId.GetValueOrDefault());
                FirebaseNotificationCommenDto list = new FirebaseNotificationCommenDto
                {
                    UserIdz = userIdz,
                    RequestType = (int)RequestType.PermissionRequest,
                    MailingList = lstMailAddresses,
                    NotificationTemplateCode = (int)NotificationTemplateEnum.NewRequest,
                    FirebaseRequestDataDto = new FirebaseRequestDataDto
                    {
                        RequestId = model.PermissionRequestId.GetValueOrDefault(),
                        SignatureId = notificationSignatureId,
                        RequestType = (int)RequestType.PermissionRequest,
                        RequestStatus = (byte)RequestStatusEnum.Unseen
                    }
                };
                SendFirebaseNotification(model, list);
            }
            return result;
        }

        /// <summary>
        /// Performs the same steps as AddTransaction for requests saved through
        /// SavePermissionRequest: map, add, build signatures, commit, copy the id back, and push a
        /// mobile notification when IsFromMobile is set.
        /// </summary>
        private List<AuditDataModel> Add(PermissionRequestDto model, out List<EmployeeDto> lstMailAddresses)
        {
            PermissionRequest entity = _mapper.Map<PermissionRequestDto, PermissionRequest>(model);
            _unitOfWork.PermissionRequestRepo.Add(entity);
            SavePermissionRequestSignatures(entity, true, out lstMailAddresses, out List<int> userIdz);
            var result = _unitOfWork.CommitTransaction();
            model.PermissionRequestId = entity.PermissionRequestId;
            if (model.IsFromMobile)
            {
                var notificationSignatureId = _unitOfWork.PermissionRequestSignatureRepo.GetSignatureIdForNotificationFirstSign(model.PermissionRequestId.GetValueOrDefault());
                FirebaseNotificationCommenDto list = new FirebaseNotificationCommenDto
                {
                    UserIdz = userIdz,
                    RequestType = (int)RequestType.PermissionRequest,
                    MailingList = lstMailAddresses,
                    NotificationTemplateCode = (int)NotificationTemplateEnum.NewRequest,
                    FirebaseRequestDataDto = new FirebaseRequestDataDto
                    {
                        RequestId = model.PermissionRequestId.GetValueOrDefault(),
                        SignatureId = notificationSignatureId,
                        RequestType = (int)RequestType.PermissionRequest,
                        RequestStatus = (byte)RequestStatusEnum.Unseen
                    }
                };
                SendFirebaseNotification(model, list);
            }
            return result;
        }

        /// <summary>
        /// Saves an edited request. Unless EditFromSig is set, SavePermissionRequestSignatures runs
        /// with isAdd false. That resolves and checks the track's first signer and fills the mail
        /// list, but adds no new signatures. With EditFromSig the mail list stays empty.
        /// </summary>
        private List<AuditDataModel> Edit(PermissionRequestDto model, out List<EmployeeDto> lstMailAddresses)
        {
            PermissionRequest entity = _mapper.Map<PermissionRequestDto, PermissionRequest>(model);

            _unitOfWork.PermissionRequestRepo.Edit(entity);
            lstMailAddresses = new List<EmployeeDto>();
            if (!model.EditFromSig)
            {
                this.SavePermissionRequestSignatures(entity, false, out lstMailAddresses, out _);
            }
            var result = _unitOfWork.CommitTransaction();
            return result;
        }

        /// <summary>
        /// Moves an attachment from the current user's temp folder into the request's attachment
        /// folder, replacing any file of the same name. It then deletes every other file in that
        /// folder, so only the named attachment remains.
        /// </summary>
        private void SaveAttachment(PermissionRequestDto model)
        {
            if (!string.IsNullOrEmpty(model.AttachementFilePath))
            {
                LocalStorageManagement localStorageManagement = new LocalStorageManagement();
                string collectionPath = localStorageManagement.GetWorkFlowPathAttachment(model.PermissionRequestId.GetValueOrDefault(), RequestType.PermissionRequest);

                string tempFolder = ApplicationContext.AppConfiguration.TempArchiveFolder + ApplicationContext.AppConfiguration.CurrentUserFolderName;
                string attachedTempFile = Path.Combine(tempFolder, model.AttachementFilePath);
                string newAttachedTempFile = Path.Combine(collectionPath, model.AttachementFilePath);
                // Both the source and the destination must resolve inside their folders. If either
                // falls outside, the method returns without moving or deleting anything.
                if (!IsPathInsideFolder(tempFolder, attachedTempFile) || !IsPathInsideFolder(collectionPath, newAttachedTempFile))
                {
                    return;
                }
                if (File.Exists(attachedTempFile))
                {
                    if (!Directory.Exists(collectionPath))
                    {
                        Directory.CreateDirectory(collectionPath);
                    }
                    if (File.Exists(newAttachedTempFile))
                    {
                        File.Delete(newAttachedTempFile);
                    }
                    File.Move(attachedTempFile, newAttachedTempFile);
                }
                // The cleanup runs even when no temp file was moved, so a folder that already
                // holds the named file loses every other file.
                if (Directory.Exists(collectionPath))
                {
                    DirectoryInfo files = new DirectoryInfo(collectionPath);
                    foreach (var itm in files.GetFiles())
                    {
                        if (model.AttachementFilePath != itm.Name)
                            itm.Delete();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the mail for a request. The template is chosen by template code and the
        /// employee's level, and its body, optional message and subject are filled from request,
        /// employee and signatory data. userCode is the acting security user; when that user has no
        /// employee record the signatory names come from the user account.
        /// </summary>
        private EmailTemplateDto GetEmailTemplateForRequest(PermissionRequestDto permissionRequest,
            EmailTemplateCodes emailTemplateCodes, List<EmployeeDto> lstMailAddresses, int userCode)
        {
            DAL.Workflow.Models.EmployeeInfo employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(permissionRequest.EmployeeId, ApplicationContext.AppConfiguration.CurrentLanguage, 0);
            SecurityUser securityUser = _unitOfWork.SecurityUserRepo.GetById(userCode);
            Employee currentEmployee = _unitOfWork.EmployeeRepo.GetById(securityUser.EmployeeCode.GetValueOrDefault());
            TimePermissionsType timePermissionsType = _unitOfWork.TimePermissionsTypeRepo.GetAllPermissionsTypes().First(a => a.TimePermissionCode == permissionRequest.TimePermissionCode);
            // The template is selected by the employee's level code, with 0 when the level is
            // null.
            var emailTemplate = _unitOfWork.WfCommenRepo.GetEmailTemplate((int)emailTemplateCodes, employee.LevelCode.GetValueOrDefault(), null, 0, 0);
            EmailTemplateDto templateDto = _mapper.Map<EmailTemplateDto>(emailTemplate);
            WfRequestType WfRequestType = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestType.PermissionRequest);
            WfRequestTypeDto wfRequestTypeDto = _mapper.Map<WfRequestTypeDto>(WfRequestType);

            string signatureLink = GetSignatureLink(wfRequestTypeDto, permissionRequest.PermissionRequestId.GetValueOrDefault(), 0);
            PermissionRequestFields fields = GetTemplateFields(signatureLink, permissionRequest, lstMailAddresses, employee, securityUser, currentEmployee, timePermissionsType);

            // The body is Razor-rendered with the field object. The message template, when
            // present, is rendered the same way and then stripped of HTML, which suits a
            // plain-text channel.
            templateDto.Body = templateDto.Body.RazorParse(fields);
            if (!string.IsNullOrEmpty(templateDto.MessageTemplate))
            {
                templateDto.MessageTemplate = templateDto.MessageTemplate.RazorParse(fields);
                templateDto.MessageTemplate = templateDto.MessageTemplate.HTMLStripper();
            }
            // The subject append code picks which employee name is added after the subject.
            // EmployeeNationalityAndName adds the Arabic name and EmployeeNameAndNationality adds
            // the English name. Any other code adds nothing but still appends a space: subject "X"
            // becomes "X ".
            if (templateDto.SubjectAppendCode.HasValue)
            {
                string appendText = string.Empty;
                switch ((SubjectAppendItems)templateDto.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.EmployeeNationalityAndName:
                        appendText = employee.Arabic_Name;
                        break;
                    case SubjectAppendItems.EmployeeNameAndNationality:
                        appendText = employee.English_Name;
                        break;
                    default:
                        break;
                }
                templateDto.Subject += " " + appendText;
            }
            return templateDto;
        }

        /// <summary>
        /// Fills the Razor field object shared by mail and mobile templates. Request and permission
        /// dates are given in two layouts, "yyyy-MM-dd" and "dd-MM-yyyy". The signatory names come
        /// from the employee record when it exists, otherwise from the user account.
        /// </summary>
        private static PermissionRequestFields GetTemplateFields(string signatureLink, PermissionRequestDto permissionRequest, List<EmployeeDto> lstMailAddresses,
                                                            DAL.Workflow.Models.EmployeeInfo employee, SecurityUser securityUser, Employee currentEmployee, TimePermissionsType permissionType)
        {
            string receiverUserNameAr;
            string receiverUserNameEn;

            // Receiver naming depends on the list size: more than one recipient gives the Arabic
            // word for "all" and "All", one recipient gives that person's names, and an empty list
            // gives empty strings.
            if (lstMailAddresses.Count > 1)
            {
                receiverUserNameAr = "جميعاً";
                receiverUserNameEn = "All";
            }
            else if (lstMailAddresses.Count == 1)
            {
                receiverUserNameAr = lstMailAddresses[0].Arabic_Name;
                receiverUserNameEn = lstMailAddresses[0].English_Name;
            }
            else
            {
                receiverUserNameAr = String.Empty;
                receiverUserNameEn = String.Empty;
            }


            return new PermissionRequestFields
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                RequestDate = permissionRequest.AddDate.ToString("yyyy-MM-dd"),
                RequestDateEn = permissionRequest.AddDate.ToString("dd-MM-yyyy"),
                PermissionDate = permissionRequest.PermissionsDate.ToString("yyyy-MM-dd"),
                PermissionDateEn = permissionRequest.PermissionsDate.ToString("dd-MM-yyyy"),
                FromTime = permissionRequest.TimeFromFormatted,
                ToTime = permissionRequest.TimeToFormatted,
                TotalMinutes = permissionRequest.TotalMinutes.ToString(),
                PositionName = employee.PositionName,
                PositionNameAr = employee.PositionNameAr,
                EmployeeCode = employee.EmployeeCode.ToString(),
                SignatoryName = (currentEmployee != null) ? currentEmployee.Name : securityUser.Name,
                SignatoryNameAr = (currentEmployee != null) ? currentEmployee.ArabicName : securityUser.Arabic_Name,
                ReceiverUserNameAr = receiverUserNameAr,
                ReceiverUserNameEn = receiverUserNameEn,
                SignatureLink = signatureLink,
                PermissionTypeName = permissionType.Name,
                PermissionTypeNameAr = permissionType.Arabic_Name

            };
        }

        /// <summary>
        /// Packages the rendered template, recipients, request id, track and permission request
        /// type for the base SendRequestMail. actionBy is used both as the sender and as the
        /// signatory whose name appears in the template.
        /// </summary>
        private void SendMail(PermissionRequestDto permissionRequest, int actionBy,
          List<EmployeeDto> lstMailAddresses, EmailTemplateCodes emailTemplateCodes)
        {
            SendCommonMailDto sendCommonMailDto = new SendCommonMailDto
            {
                EmailTemplateDto = this.GetEmailTemplateForRequest(permissionRequest, emailTemplateCodes, lstMailAddresses, actionBy),
                ActionBy = actionBy,
                lstMailAddresses = lstMailAddresses,
                RequestId = permissionRequest.PermissionRequestId.GetValueOrDefault(),
                TrackCode = permissionRequest.TrackCode,
                RequestTypeId = (int)RequestType.PermissionRequest
            };
            base.SendRequestMail(sendCommonMailDto);
        }

        /// <summary>
        /// Reports, without throwing, whether a request would exceed its type's limits. It checks
        /// the per-day count, the per-month count when the action code is above 2, and the minute
        /// caps chosen by calculation method. A zero track returns false before any lookup.
        /// </summary>
        public bool CheckPermissionRequestIsOverloadBudget(PermissionRequestDto permissionRequest)
        {
            if (permissionRequest.TrackCode == 0)
                return false;
            WfTrack track = _unitOfWork.TrackRepo.GetById(permissionRequest.TrackCode);
            bool isOverloadBudget = track.IsOverloadBudget;
            TimePermissionsType permissionType = _unitOfWork.TimePermissionsTypeRepo.GetAllPermissionsTypes()
                                .Single(p => p.TimePermissionCode == permissionRequest.TimePermissionCode);

            TimePermissionsTypeDto timePermissionsTypeDto = _mapper.Map<TimePermissionsTypeDto>(permissionType);

            List<PermissionRequest> permissionRequests = _unitOfWork.PermissionRequestRepo.GetEmployeePermissionRequests(permissionRequest.EmployeeId);
            List<PermissionRequestDto> employeeRequests = _mapper.Map<List<PermissionRequestDto>>(permissionRequests);

            if (CheckMaxPermissionRequestsPerDay(permissionRequest, employeeRequests, timePermissionsTypeDto))
                return true;

            // A per-month breach counts only when the type's MaximumCountPerMonthActionCode is
            // greater than 2. The same rule applies in ValidatePermissionRequest.
            if (CheckMaxPermissionRequestsPerMonth(permissionRequest, employeeRequests, out int actionId, timePermissionsTypeDto) && actionId > 2)
                return true;

            int calcMethod = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFPermissionCalcMinute")));
            bool flexiblePermissionMinYN = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFPermissionFlexibleMaxMinMinute")));

            // Unlike validation, the else-if means a WholePermission setup with the flexible flag
            // is checked only against the per-request maximum, not the monthly flexible total, and
            // the minimum is never checked here.
            if (calcMethod == (int)PermissionCalcWay.Daily ||
                (calcMethod == (int)PermissionCalcWay.WholePermission && flexiblePermissionMinYN))
            {
                int minutes = 0;
                if (CheckMaxMinutesForPermissionRequest(permissionRequest, ref minutes, timePermissionsTypeDto))
                    return true;
            }
            else if (calcMethod == (int)PermissionCalcWay.WholePermission)
            {
                int minutes = 0;
                if (CheckFlexibleMinutesForPermissionRequest(permissionRequest, employeeRequests, ref minutes, timePermissionsTypeDto))
                    return true;
            }

            return false;
        }


        /// <summary>
        /// Runs every rule for one request and one employee, throwing CustomException on the first
        /// failure and returning true otherwise. The order is: closing period, whole hours,
        /// non-zero minutes, attachment, edit rights, overlaps, track, count limits, vacation
        /// conflict, minute limits, hiring months, submission window, vacation balance, reason,
        /// then maximum hours. For a privileged edit of a signed request it also sets EditFromSig
        /// on the DTO.
        /// </summary>
        public bool ValidatePermissionRequest(PermissionRequestDto permissionRequest, bool provideWorkflowAtAnyTime, bool canModifyPermissionsRequest,
            TimePermissionsTypeDto timePermissionsTypeDto, TimePermissionsType timePermissionsType, long id = 0)
        {
            // The closing-period check runs first, so a request in a closed period is rejected
            // before any other rule is evaluated.
            this.ValidateClosingRequest((int)RequestType.PermissionRequest, permissionRequest.PermissionsDate, permissionRequest.AddBy, true);

            // Types marked CanNotBreakClock accept only whole hours: 120 minutes passes, 90
            // minutes is rejected.
            if (timePermissionsTypeDto.CanNotBreakClock && permissionRequest.TotalMinutes % 60 != 0)
            {
                throw new CustomException(PermissionRequestRes.CanNotBreakClockLabel);
            }
            // The employee's requests are loaded and mapped once here and reused by every overlap,
            // count and flexible-minute check below.
            List<PermissionRequest> permissionRequests = _unitOfWork.PermissionRequestRepo.GetEmployeePermissionRequests(permissionRequest.EmployeeId);
            List<PermissionRequestDto> employeeRequests = _mapper.Map<List<PermissionRequestDto>>(permissionRequests);


            if (permissionRequest.TotalMinutes == 0)
            {
                throw new CustomException(PermissionRequestRes.MsgTotalMinutShouldbeMoreThanZero);
            }
            if (timePermissionsType.IsAttachmentRequired && string.IsNullOrEmpty(permissionRequest.AttachementFilePath))
            {
                throw new CustomException(WorkflowCommonRes.AttachmentMandatory);
            }
            // An edit needs the privilege once the stored record has an approved or refused
            // signature, is not a New request, or was created by someone other than the current
            // changer. With the privilege, EditFromSig is set; without it, the edit is rejected.
            if (permissionRequest.PermissionRequestId > 0)
            {
                PermissionRequest result = _unitOfWork.PermissionRequestRepo.GetById(Convert.ToInt64(permissionRequest.PermissionRequestId));
                if (result.PermissionRequestSignatures.Any(s => s.Approved == (int)RequestStatusEnum.Approved || s.Approved == (int)RequestStatusEnum.Refused)
                    || result.MainType != (int)RequestMainType.New || result.AddBy != permissionRequest.LastChangeBy)
                {
                    if (canModifyPermissionsRequest)
                    {
                        // EditFromSig makes Edit skip re-evaluating signatures and makes
                        // SavePermissionRequest skip the submission mail.
                        permissionRequest.EditFromSig = true;
                    }
                    else
                    {
                        throw new CustomException(WorkflowCommonRes.MsgCantEditRequestHaveAction);
                    }
                }
            }
            // The same-date overlap rule is on only when the
            // "Wf_CheckDuplicatePermissionRequestInDate" parameter is true; its message includes
            // the employee id. The time-overlap check below runs in every case.
            bool ShowEmployeeRequestOverlapListYN = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("Wf_CheckDuplicatePermissionRequestInDate")));
            if (ShowEmployeeRequestOverlapListYN && CheckDuplicatePermissionRequestInDate(permissionRequest, employeeRequests))
            {
                throw new CustomException(string.Format(PermissionRequestRes.MsgEmployeeHaveOverlappedRequestsInSameDate, permissionRequest.EmployeeId));
            }
            if (CheckDuplicatePermissionRequest(permissionRequest, employeeRequests))
            {
                throw new CustomException(PermissionRequestRes.MsgEmployeeHaveOverlappedRequests);
            }

            // The track must be valid for this employee and request type. This guards the
            // track-by-id lookup on the next line.
            if (!(_unitOfWork.WfEmployeeTrackRepo.CheckIsValidTrack(permissionRequest.EmployeeId, (int)RequestType.PermissionRequest, permissionRequest.TrackCode)))
            {
                throw new CustomException(WorkflowCommonRes.MsgTrackNotValidWithRequestType);
            }
            // On an overload-budget track the per-day and per-month count limits are skipped, and
            // so are the maximum and flexible minute limits below. The minimum-minutes rule still
            // applies.
            bool isOverloadBudget = _unitOfWork.TrackRepo.GetById(permissionRequest.TrackCode).IsOverloadBudget;
            if (!isOverloadBudget)
            {
                if (CheckMaxPermissionRequestsPerDay(permissionRequest, employeeRequests, timePermissionsTypeDto))
                    throw new CustomException(PermissionRequestRes.MsgMaxPermissionRequestsPerDay);
                if (CheckMaxPermissionRequestsPerMonth(permissionRequest, employeeRequests, out int actionId, timePermissionsTypeDto) && actionId > 2)
                    throw new CustomException(PermissionRequestRes.MsgMaxPermissionRequestsPerMonth);
            }

            // A vacation request covering the permission date blocks the permission. The message
            // is prefixed with the employee id so multi-employee saves show which employee failed.
            if (_unitOfWork.CombinedVacationRequestRepo.CheckEmpHaveVacationRequestInDate(permissionRequest.PermissionsDate, permissionRequest.PermissionsDate, permissionRequest.EmployeeId))
            {
                throw new CustomException($"{permissionRequest.EmployeeId} :" + PermissionRequestRes.MsgHaveConflictWithVacation);
            }

            // Daily runs the per-request max and min checks. WholePermission runs the monthly
            // flexible total, and with the flexible flag also runs the per-request max and min.
            // Example: WholePermission with the flag, max 120 and a 150-minute request fails at
            // the first check.
            int calcMethod = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFPermissionCalcMinute")));
            bool flexiblePermissionMinYN = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFPermissionFlexibleMaxMinMinute")));
            if (calcMethod == (int)PermissionCalcWay.Daily ||
                (calcMethod == (int)PermissionCalcWay.WholePermission && flexiblePermissionMinYN))
            {
                int minutes = 0;
                if (CheckMaxMinutesForPermissionRequest(permissionRequest, ref minutes, timePermissionsTypeDto) && !isOverloadBudget)
                {
                    throw new CustomException(String.Format(PermissionRequestRes.MsgMaxMinutesForPermissionRequest, minutes));
                }
                if (CheckMinMinutesForPermissionRequest(permissionRequest, ref minutes, timePermissionsTypeDto))
                {
                    throw new CustomException(String.Format(PermissionRequestRes.MsgMinMinutesForPermissionRequest, minutes));
                }
            }
            if (calcMethod == (int)PermissionCalcWay.WholePermission)
            {
                int minutes = 0;
                if (CheckFlexibleMinutesForPermissionRequest(permissionRequest, employeeRequests, ref minutes, timePermissionsTypeDto) && !isOverloadBudget)
                    throw new CustomException(String.Format(PermissionRequestRes.MsgMaxMinutesForPermissionRequest, minutes));
            }

            // Months worked are counted from the hiring date (default date when null) to the
            // permission date. The repository compares this with the type's required hiring months
            // and reports the required value through months for the message.
            Employee employeeInfo = _unitOfWork.EmployeeRepo.GetById(permissionRequest.EmployeeId);
            int monthsWorked = _wfCommonAppService.GetMonthsBetween(employeeInfo.HiringDate.GetValueOrDefault(), permissionRequest.PermissionsDate);
            int? months = 0;

            PermissionRequest entity = _mapper.Map<PermissionRequest>(permissionRequest);
            if (!_unitOfWork.PermissionRequestRepo.CheckEmployeeHiringFromMonths(entity, out months, monthsWorked))
            {
                throw new CustomException($"{permissionRequest.EmployeeId} : {string.Format(PermissionRequestRes.MsgHiringFromMonthsNotValid, months)}");
            }

            // Without the submit-anytime privilege, the permission date must fall inside the
            // window RequestDateIsValid allows around the request date. That date is today for
            // adds and the original AddDate for edits. The message names the returned toDate when
            // present, otherwise fromDate.
            if (!provideWorkflowAtAnyTime)
            {
                DateTime requestDate = DateTime.Now.Date;
                if (id > 0)
                {
                    requestDate = permissionRequest.AddDate;
                }
                int top = 2;
                bool isValid = _unitOfWork.WfCommenRepo.RequestDateIsValid(permissionRequest.PermissionsDate.Date, requestDate, top, out DateTime? toDate, out DateTime? fromDate);
                if (!isValid)
                    if (toDate != null)
                        throw new CustomException(string.Format(WorkflowCommonRes.MsgRequestMustBeSubmittedBeforeDate, toDate.Value.ToString("dd/MM/yyyy")));
                    else
                        throw new CustomException(string.Format(WorkflowCommonRes.MsgRequestMustBeSubmittedAfterDate, fromDate.GetValueOrDefault().ToString("dd/MM/yyyy")));
            }

            // The vacation balance check applies only when all three conditions hold: the type
            // affects vacation balance, the vacation calculation check parameter is on, and the
            // balance period parameter equals VacationDue.
            int? VacationAffectionCode = timePermissionsTypeDto.VacationAffectionCode;
            bool vacationCheckCalculationWaysYN = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("VacCheckCalculationWays")));
            int VacationBalanceCalcPeriod = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("VacBalanceCalcPeriod")));
            if (VacationAffectionCode == (int)RequestAffect.VacationBalance
                && vacationCheckCalculationWaysYN
                && VacationBalanceCalcPeriod == (int)PeriodEnum.VacationDue
                && !CheckVacationMonthHaveBalance(permissionRequest.EmployeeId, permissionRequest.PermissionsDate, (byte)VacationAffectionCode.Value))
            {
                throw new CustomException(PermissionRequestRes.MsgEmployeeNotHavePermissionBalanceInThisMonth);
            }

            // A reason is required when the global parameter is true or the type's ReasonRequired
            // is set. Any non-empty reason passes.
            bool permssionRequestReasonRequiredYN = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFPermissionRequestReasonRequired")));
            if (string.IsNullOrEmpty(permissionRequest.Reason))
            {
                if (permssionRequestReasonRequiredYN || timePermissionsTypeDto.ReasonRequired)
                {
                    throw new CustomException(PermissionRequestRes.MsgReasonRequired);
                }
            }

            // A positive maximum hour setting caps the minutes. Example: 3 hours gives a
            // 180-minute cap, so a 200-minute request is rejected with a suggestion to file a
            // vacation instead. A value of 0 or less turns the cap off.
            int permissionMaxHour = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFPermissionMaxHour")));

            if (permissionMaxHour > 0 && permissionRequest.TotalMinutes > (permissionMaxHour * 60))
            {
                throw new CustomException(String.Format(PermissionRequestRes.MsgPermissionHoursIsExceedMaxHourShouldBeMakeVacationRequest, permissionMaxHour));
            }

            // This is the only return, so callers can treat a returned value as always true.
            return true;
        }

        /// <summary>
        /// Flags a time overlap on the same calendar day with another active request of the same
        /// employee. Refused, closed and cancellation-linked requests are ignored, and so is the
        /// request itself when editing. Example: existing 09:00–10:00 and new 09:30–11:00 match on
        /// "existing starts before and ends after the new start".
        /// </summary>
        private bool CheckDuplicatePermissionRequest(PermissionRequestDto model, List<PermissionRequestDto> employeeRequests)
        {
            return employeeRequests.Count(
                    p => p.EmployeeId == model.EmployeeId &&
                    (model.PermissionRequestId == null || p.PermissionRequestId != model.PermissionRequestId)
                    && p.DepartmentApproval != (int)RequestStatusEnum.Refused
                    && p.Closed != true// علشان انو في طلب مغلق لسبب معين نفتح طلب جديد
                    && (p.CancelRequestNumber == 0 || p.CancelRequestNumber == null)
                    && p.PermissionsDate.Date == model.PermissionsDate.Date
                    && ((p.TimeFrom == model.TimeFrom) || (p.TimeTo == model.TimeFrom)
                    || (p.TimeFrom < model.TimeFrom && p.TimeTo > model.TimeFrom) || (p.TimeTo == model.TimeTo)
                    || p.TimeFrom == model.TimeTo || (p.TimeFrom < model.TimeTo && p.TimeTo > model.TimeTo))
                    ) > 0;
        }

        /// <summary>
        /// Flags any other request of the employee on the same date, whatever the times. It counts
        /// either an open, not yet approved cancellation request, or a request that is active and
        /// not a cancellation: not refused with Closed null, or with Closed explicitly false.
        /// </summary>
        private bool CheckDuplicatePermissionRequestInDate(PermissionRequestDto model, List<PermissionRequestDto> employeeRequests)
        {
            return employeeRequests.Any(
                     p => p.EmployeeId == model.EmployeeId &&
                             (model.PermissionRequestId == null || p.PermissionRequestId != model.PermissionRequestId)
                             && p.PermissionsDate.Date == model.PermissionsDate.Date
                             && ((p.DepartmentApproval != (int)RequestStatusEnum.Approved && p.Closed == false && p.CancelRequestNumber != null
                             && p.MainType == (int)RequestMainType.CancellationOfPrevious) ||
                             (((p.DepartmentApproval != (int)RequestStatusEnum.Refused && p.Closed == null) || p.Closed == false) &&
                             (p.CancelRequestNumber == 0 || p.CancelRequestNumber == null))));
        }

        /// <summary>
        /// Counts the employee's other live requests of the same type on exactly the same date and
        /// compares the count with MaximumCountPerDay. Example: with a maximum of 1, one existing
        /// request gives 1 ≥ 1, so a second one is blocked. A null maximum turns the rule off.
        /// </summary>
        private bool CheckMaxPermissionRequestsPerDay(PermissionRequestDto model, List<PermissionRequestDto> employeeRequests, TimePermissionsTypeDto timePermissionsType)
        {
            if (!timePermissionsType.MaximumCountPerDay.HasValue)
                return false;
            var result = employeeRequests.Count(
                        p => p.EmployeeId == model.EmployeeId &&
                        (model.PermissionRequestId == null || p.PermissionRequestId != model.PermissionRequestId) &&
                        p.PermissionsDate == model.PermissionsDate && p.TimePermissionCode == model.TimePermissionCode
                        && p.DepartmentApproval != (int)RequestStatusEnum.Refused
                        && p.Closed != true
                        && (p.CancelRequestNumber == 0 || p.CancelRequestNumber == null)
                        ) >= timePermissionsType.MaximumCountPerDay;
            return result;
        }

        /// <summary>
        /// Returns the start of the transaction period containing the permission date and its end
        /// through toDate. A period starts on day periodTrans of one month and ends the day before
        /// periodTrans of the next. Examples with periodTrans 15: the 20th of December gives 15 Dec
        /// to 14 Jan of the next year; the 10th of March gives 15 Feb to 14 Mar. periodTrans must
        /// be a valid day in the months involved, or the DateTime constructor throws.
        /// </summary>
        private DateTime GetFromToDate(PermissionRequestDto model, out DateTime toDate)
        {
            DateTime dateFrom = new DateTime();
            int periodTrans = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFStartPeriodTransaction")));
            if (model.PermissionsDate.Day >= periodTrans)
            {
                dateFrom = new DateTime(model.PermissionsDate.Year, model.PermissionsDate.Month, periodTrans);
                if (model.PermissionsDate.Month != long.Parse("12"))
                    toDate = new DateTime(model.PermissionsDate.Year, model.PermissionsDate.Month, periodTrans).AddMonths(1).AddDays(-1);
                else
                    toDate = new DateTime(model.PermissionsDate.Year, 1, periodTrans).AddYears(1).AddDays(-1);
            }
            else
            {
                if (model.PermissionsDate.Month != 1)
                    dateFrom = new DateTime(model.PermissionsDate.Year, model.PermissionsDate.Month, periodTrans).AddMonths(-1);
                else
                    dateFrom = new DateTime(model.PermissionsDate.Year, 12, periodTrans).AddYears(-1);
                toDate = new DateTime(model.PermissionsDate.Year, model.PermissionsDate.Month, periodTrans).AddDays(-1);
            }
            return dateFrom;
        }

        /// <summary>
        /// Counts the employee's other live requests of the same type inside the period from
        /// DateUtilities.GetFromToDateByPeriod. It returns true when the count reaches
        /// MaximumCountPerMonth, and reports the type's action code through actionId. A null
        /// maximum returns false with actionId 0.
        /// </summary>
        private bool CheckMaxPermissionRequestsPerMonth(PermissionRequestDto model, List<PermissionRequestDto> employeeRequests, out int actionId, TimePermissionsTypeDto timePermissionsType)
        {

            if (!timePermissionsType.MaximumCountPerMonth.HasValue)
            {
                actionId = 0;
                return false;
            }

            int periodTrans = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFStartPeriodTransaction")));
            DateTime fromDate = DateUtilities.GetFromToDateByPeriod(model.PermissionsDate, periodTrans, out DateTime toDate);
            var result = employeeRequests.Count(
                         p => p.EmployeeId == model.EmployeeId &&
                                 (model.PermissionRequestId == null || p.PermissionRequestId != model.PermissionRequestId)
                                 && (p.PermissionsDate >= fromDate && p.PermissionsDate <= toDate) && p.TimePermissionCode == model.TimePermissionCode
                                 && p.DepartmentApproval != (int)RequestStatusEnum.Refused
                                 && p.Closed != true
                                 && (p.CancelRequestNumber == 0 || p.CancelRequestNumber == null)
                                ) >= timePermissionsType.MaximumCountPerMonth;

            // actionId is set whenever a maximum exists, whatever the count result. Callers treat
            // a breach as blocking only when actionId is above 2.
            actionId = timePermissionsType.MaximumCountPerMonthActionCode.GetValueOrDefault();

            return result;
        }

        /// <summary>
        /// minutes receives the cap whenever one exists, so the caller's message can show it. The
        /// result is true only when the request is strictly longer: 60 passes a 60 cap, 61 fails.
        /// </summary>
        private bool CheckMaxMinutesForPermissionRequest(PermissionRequestDto model, ref int minutes, TimePermissionsTypeDto timePermissionsType)
        {
            if (!timePermissionsType.MaximumMinutes.HasValue)
                return false;

            minutes = timePermissionsType.MaximumMinutes.GetValueOrDefault();
            return (model.TotalMinutes) > timePermissionsType.MaximumMinutes;
        }

        /// <summary>
        /// Mirrors the maximum check: minutes receives the minimum and the result is true only when
        /// the request is strictly shorter than it.
        /// </summary>
        private bool CheckMinMinutesForPermissionRequest(PermissionRequestDto model, ref int minutes, TimePermissionsTypeDto timePermissionsType)
        {
            if (!timePermissionsType.MinimumMinutes.HasValue)
                return false;

            minutes = timePermissionsType.MinimumMinutes.GetValueOrDefault();
            return (model.TotalMinutes) < timePermissionsType.MinimumMinutes;
        }

        /// <summary>
        /// Caps the total minutes of same-type live requests in the transaction period. Without
        /// MaximumMinutesPerMonth the cap is MaximumCountPerMonth × MaximumMinutes, and it stays
        /// null (rule off) if either is null. Example: 4 × 60 = 240; existing 180 plus a new 90
        /// gives 270 &gt; 240, so it fails.
        /// </summary>
        private bool CheckFlexibleMinutesForPermissionRequest(PermissionRequestDto model,
            List<PermissionRequestDto> employeeRequests, ref int minutes, TimePermissionsTypeDto timePermissionsType)
        {
            int? maximumMinutesPerMonth = timePermissionsType.MaximumMinutesPerMonth;
            if (!maximumMinutesPerMonth.HasValue)//when MaximumMinutesPerMonth = null use maxCountPerMonth*maxminutes
            {
                maximumMinutesPerMonth = timePermissionsType.MaximumCountPerMonth * timePermissionsType.MaximumMinutes;
            }
            if (!maximumMinutesPerMonth.HasValue)
            {
                return false;
            }

            DateTime fromDate = GetFromToDate(model, out DateTime toDate);
            List<PermissionRequestDto> employeeRequestsInPeriod = employeeRequests.Where(
                              p => p.EmployeeId == model.EmployeeId &&
                              (model.PermissionRequestId == null || p.PermissionRequestId != model.PermissionRequestId)
                              && p.PermissionsDate >= fromDate && p.PermissionsDate <= toDate && p.TimePermissionCode == model.TimePermissionCode
                              && p.DepartmentApproval != (int)RequestStatusEnum.Refused
                              && p.Closed != true
                              && (p.CancelRequestNumber == 0 || p.CancelRequestNumber == null)
                              ).ToList();

            // With no other requests in the period the sum is zero. The fallback compares the new
            // request's minutes alone, giving the same result as the summed branch would.
            if (employeeRequestsInPeriod.Count > 0)
            {
                int sumRequestMinutes = employeeRequestsInPeriod.Select(p => p.TotalMinutes).Sum();
                minutes = maximumMinutesPerMonth.GetValueOrDefault();
                return (model.TotalMinutes + sumRequestMinutes) > maximumMinutesPerMonth;
            }
            minutes = maximumMinutesPerMonth.GetValueOrDefault();
            return (model.TotalMinutes) > maximumMinutesPerMonth;
        }

        /// <summary>
        /// Resolves the approval chain from the request's track. The lowest-numbered step that is
        /// not a procedure administrator is always resolved and checked, with delegation applied,
        /// and becomes the first mail recipient. When isAdd is set, it also saves signatures for
        /// that step (Turn 0) and every later resolvable step (Turn 2) and collects the user ids to
        /// notify. The return value is the same list as lstMailAddresses.
        /// </summary>
        public List<EmployeeDto> SavePermissionRequestSignatures(PermissionRequest entity, bool isAdd, out List<EmployeeDto> lstMailAddresses, out List<int> userIdz)
        {
            lstMailAddresses = new List<EmployeeDto>();
            int? employeeCodeForDelegator = entity.EmployeeId;
            userIdz = new List<int>();

            WfTrack track = _unitOfWork.TrackRepo.GetById(entity.TrackCode);
            List<PermissionRequestSignature> permissionRequestSignatures = new List<PermissionRequestSignature>();
            int index = 0;
            // First throws InvalidOperationException when the track has no step other than
            // procedure administrator steps.
            WfTrackDetail trackDetail = track.WfTrackDetails.Where(p => p.UserTypeId != (int)UserType.WfProcedureAdministrator).OrderBy(p => p.StepNumber).First();
            #region CheckEmployee

            int? recordCnt = 0;

            recordCnt = _unitOfWork.EmployeeRepo.GetEmployeeType(entity.EmployeeId, trackDetail.UserTypeId, trackDetail.UserId);

            // The step's user type and user id, together with the employee, decide who signs. A
            // missing user, or one with user id 0, on the first step always rejects the request.
            EmployeeDto firstEmpDto = this.GetEmployeeByUserType(recordCnt, trackDetail.UserTypeId, trackDetail.UserId);
            if (firstEmpDto == null || firstEmpDto.UserId == 0)
            {
                throw new CustomException(String.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(trackDetail.UserTypeId)));
            }

            // If the first signer has delegated this request type on the request's AddDate, the
            // delegate replaces them. A delegate with user id 0 or an inactive delegate rejects
            // the request, and so does an inactive original signer.
            EmployeeDto firstEmployeeDto = MapFromEmpDelegation(_unitOfWork.EmployeeDelegationRepo.GetDelegatorUserId(entity.AddDate, firstEmpDto.EmployeeCode, RequestType.PermissionRequest, employeeCodeForDelegator));

            if (firstEmployeeDto != null && firstEmployeeDto.UserId == 0)
            {
                throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(trackDetail.UserTypeId)));
            }
            if (firstEmployeeDto != null && firstEmployeeDto.Active == (byte)ActiveEnum.NotActive)
            {
                throw new CustomException(string.Format(ValidationMessageRes.MsgUserDelegatorNotActive, GetUserName(firstEmployeeDto.UserId), GetUserTypeName(trackDetail.UserTypeId)));
            }
            if (firstEmpDto.Active == (byte)ActiveEnum.NotActive)
            {
                throw new CustomException(string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(firstEmpDto.UserId), GetUserTypeName(trackDetail.UserTypeId)));
            }
            // The delegate, when present, is the first mail recipient; otherwise the resolved
            // first signer is.
            lstMailAddresses.Add(firstEmployeeDto ?? firstEmpDto);

            #endregion CheckEmployee
            if (isAdd)
            {
                int userCode = (firstEmployeeDto == null) ? firstEmpDto.UserId : firstEmployeeDto.UserId;
                permissionRequestSignatures.Add(new PermissionRequestSignature
                {
                    UserId = userCode,
                    StepNumber = trackDetail.StepNumber,
                    Turn = 0,
                    Approved = (byte)RequestStatusEnum.Unseen,
                    PermissionRequestId = entity.PermissionRequestId,
                    UserTypeCode = trackDetail.UserTypeId
                });

                // Later steps are taken in step order. An unresolved or inactive signer rejects
                // the request unless the step is Skippable, in which case the step is dropped.
                foreach (WfTrackDetail track2 in track.WfTrackDetails.Where(p => p.StepNumber > trackDetail.StepNumber
                                                                        && p.UserTypeId != (int)UserType.WfProcedureAdministrator).OrderBy(x => x.StepNumber).ToList())
                {
                    recordCnt = _unitOfWork.EmployeeRepo.GetEmployeeType(entity.EmployeeId, track2.UserTypeId, track2.UserId);
                    EmployeeDto otherUser = this.GetEmployeeByUserType(recordCnt, track2.UserTypeId, track2.UserId);
                    if (otherUser == null || otherUser.UserId == 0)
                    {
                        if (!track2.Skippable)
                            throw new CustomException(String.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(track2.UserTypeId)));
                    }
                    if (otherUser != null && otherUser.Active == (byte)ActiveEnum.NotActive)
                    {
                        if (!track2.Skippable)
                            throw new CustomException(String.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(otherUser.UserId), GetUserTypeName(track2.UserTypeId)));
                        else
                            otherUser = null;
                    }
                    if (otherUser != null)
                    {
                        // With IgnoreDuplicateUser set, a user who already holds a signature in
                        // this chain is not added again; with it unset, duplicates are kept.
                        // Either kind of dropped step raises index.
                        if (!track.IgnoreDuplicateUser || !permissionRequestSignatures.Any(x => x.UserId == otherUser.UserId))
                        {
                            permissionRequestSignatures.Add(new PermissionRequestSignature
                            {
                                UserId = otherUser.UserId,
                                StepNumber = track2.StepNumber - index,
                                Approved = (byte)RequestStatusEnum.Unseen,
                                Turn = 2,
                                PermissionRequestId = entity.PermissionRequestId,
                                UserTypeCode = track2.UserTypeId
                            });
                        }
                        else
                        {
                            index = index + 1;
                            continue;
                        }
                    }
                    else
                    {
                        index = index + 1;
                        continue;
                    }

                }

                if (permissionRequestSignatures.Any())
                {
                    entity.PermissionRequestSignatures = permissionRequestSignatures;
                    _unitOfWork.PermissionRequestRepo.SaveRequestSignatures(entity);

                    // On an ordered track only the step-1 signers are notified; on an unordered
                    // track every distinct signer is. With no signatures, userIdz stays empty.
                    userIdz = permissionRequestSignatures
                        .WhereIf(track.IsOrdered, p => p.StepNumber == 1).Select(x => x.UserId).Distinct().ToList();
                }
            }

            return lstMailAddresses;
        }

        /// <summary>
        /// Cancels an approved request by adding a new cancellation request that points to it, not
        /// by changing the original. The original must be Approved, of type New, created by the
        /// caller, and not already cancelled; otherwise NotExistException is thrown. A mission-type
        /// permission with a compensation day request on the same date cannot be cancelled.
        /// </summary>
        public void CancelRequest(long id, int actionBy, DateTime actionDate)
        {
            _unitOfWork.LogData = LogData;
            PermissionRequest entity = _unitOfWork.PermissionRequestRepo.GetWithOutSigById(id);

            if (entity == null)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);

            bool IsUsed = _unitOfWork.PermissionRequestRepo.TrackCanceledExist(id);

            if (entity.DepartmentApproval != (int)RequestStatusEnum.Approved ||
                entity.MainType != (int)RequestMainType.New ||
                entity.AddBy != actionBy || IsUsed)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);

            int MissionNo = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFPermissionMissionNo")));
            if (entity.TimePermissionCode == MissionNo && _unitOfWork.CompensationDayOfRequestRepo.CheckExistRequestWithMission(entity.EmployeeId, entity.PermissionsDate))
            {
                throw new CustomException(PermissionRequestRes.MsgCantCancelRequestHaveCompensationReq);
            }
            PermissionRequestDto permissionRequestDto = _mapper.Map<PermissionRequestDto>(entity);
            // The mapped DTO is reset into a cancellation copy: no id, type
            // CancellationOfPrevious, linked through CancelRequestNumber, new creator and date,
            // statuses Unseen, no attachment.
            PermissionRequest newEntity = ResetCancelRequest(permissionRequestDto, id, actionBy, actionDate);

            // Adding the new request, marking the original as cancelled, and queuing the
            // signatures are all saved by the single Commit below, so they succeed or fail
            // together.
            _unitOfWork.PermissionRequestRepo.Add(newEntity);
            _unitOfWork.PermissionRequestRepo.SetBaseRequestCanceled(id);

            SavePermissionRequestSignatures(newEntity, true, out List<EmployeeDto> lstMailAddresses, out List<int> userIdz);
            _unitOfWork.Commit();

            PermissionRequestDto model = _mapper.Map<PermissionRequestDto>(newEntity);
            // Mail goes out with the CancelRequest template for the new cancellation record, then
            // a cancellation push goes to the first signers.
            SendMail(model, actionBy, lstMailAddresses, EmailTemplateCodes.CancelRequest);

            SendNotification(permissionRequestDto, lstMailAddresses, userIdz);
        }

        /// <summary>
        /// Sends a cancellation push. The signature id comes from the first-signature lookup for
        /// the DTO's request id, and the template is filled from the DTO and mailing list.
        /// </summary>
        public void SendNotification(PermissionRequestDto permissionDto, List<EmployeeDto> lstMailAddresses, List<int> userIdz)
        {
            var signatureId = _unitOfWork.PermissionRequestSignatureRepo.GetSignatureIdForNotificationFirstSign(permissionDto.PermissionRequestId.GetValueOrDefault());
            FirebaseNotificationCommenDto firebaseNotificationCommenDto = new FirebaseNotificationCommenDto
            {
                UserIdz = userIdz,
                RequestType = (int)RequestType.PermissionRequest,
                MailingList = lstMailAddresses,
                NotificationTemplateCode = (int)NotificationTemplateEnum.CancelRequest,
                FirebaseRequestDataDto = new FirebaseRequestDataDto
                {
                    RequestId = permissionDto.PermissionRequestId.GetValueOrDefault(),
                    SignatureId = signatureId,
                    RequestType = (int)RequestType.PermissionRequest,
                    RequestStatus = (byte)RequestStatusEnum.Unseen
                }
            };
            SendFirebaseNotification(permissionDto, firebaseNotificationCommenDto);
        }

        /// <summary>
        /// Changes the passed DTO in place before mapping it, so the caller's DTO object also
        /// reflects the reset values afterwards.
        /// </summary>
        private PermissionRequest ResetCancelRequest(PermissionRequestDto dto, long id, int actionBy, DateTime actionDate)
        {
            dto.PermissionRequestId = null;
            dto.MainType = (int)RequestMainType.CancellationOfPrevious;
            dto.Closed = false;
            dto.CancelRequestNumber = id;
            dto.AddDate = actionDate;
            dto.AddDateHijri = DateUtilities.ConvertDateToHijri(actionDate, 0);
            dto.AddBy = actionBy;
            dto.DepartmentApproval = (byte)RequestStatusEnum.Unseen;
            dto.HRApproval = (byte)RequestStatusEnum.Unseen;
            dto.AttachementFilePath = null;
            dto.IsSynced = false;

            return _mapper.Map<PermissionRequest>(dto);
        }

        /// <summary>
        /// The mobile template is rendered and attached to the notification object before the base
        /// class sends it.
        /// </summary>
        private void SendFirebaseNotification(PermissionRequestDto requestDto, FirebaseNotificationCommenDto firebaseNotification)
        {
            firebaseNotification.MobileNotificationTemplate = GetNotificationTemplateForRequest(requestDto, firebaseNotification);
            base.SendFirebaseNotification(firebaseNotification);
        }

        /// <summary>
        /// Builds the mobile template for the notification's template code and request type.
        /// Signatory names come from the request creator (AddBy), falling back to the user account,
        /// and both the English and Arabic bodies are Razor-rendered with the same fields as mail.
        /// </summary>
        private MobileNotificationTemplateDto GetNotificationTemplateForRequest(PermissionRequestDto requestDto,
            FirebaseNotificationCommenDto firebaseNotification)
        {
            DAL.Workflow.Models.EmployeeInfo employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(requestDto.EmployeeId, ApplicationContext.AppConfiguration.CurrentLanguage, 0);
            SecurityUser securityUser = _unitOfWork.SecurityUserRepo.GetById(requestDto.AddBy);
            Employee currentEmployee = _unitOfWork.EmployeeRepo.GetById(securityUser.EmployeeCode.GetValueOrDefault());
            TimePermissionsType timePermissionsType = _unitOfWork.TimePermissionsTypeRepo.GetAllPermissionsTypes().First(a => a.TimePermissionCode == requestDto.TimePermissionCode);
            var notificationTemplate = _unitOfWork.WfCommenRepo.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType, 0);
            MobileNotificationTemplateDto templateDto = _mapper.Map<MobileNotificationTemplateDto>(notificationTemplate);
            WfRequestType WfRequestType = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestType.PermissionRequest);
            WfRequestTypeDto wfRequestTypeDto = _mapper.Map<WfRequestTypeDto>(WfRequestType);

            string signatureLink = GetSignatureLink(wfRequestTypeDto, requestDto.PermissionRequestId.GetValueOrDefault(), 0);
            PermissionRequestFields fields = GetTemplateFields(signatureLink, requestDto, firebaseNotification.MailingList, employee, securityUser, currentEmployee, timePermissionsType);

            templateDto.Body = templateDto.Body.RazorParse(fields);
            templateDto.Arabic_Body = templateDto.Arabic_Body.RazorParse(fields);
            return templateDto;
        }

        /// <summary>
        /// Gathers what a signer's approval screen needs: the mapped request, attendance for the
        /// request, employee info, shift type, this employee's permission count for the month, and
        /// whether approve or refuse comments are mandatory for this request type.
        /// </summary>
        public PermissionCustomDetailDto GetDetailsForSaveNavigation(long id)
        {
            PermissionRequest permissionRequest = _unitOfWork.PermissionRequestRepo.GetDetails(id);
            if (permissionRequest == null)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            TimePermissionsType permissionType = _unitOfWork.TimePermissionsTypeRepo.GetAllPermissionsTypes().First(a => a.TimePermissionCode == permissionRequest.TimePermissionCode);
            TimePermissionsKind timePermissionsKind = _unitOfWork.WfCommenRepo.GetTimePermissionsKind().First(a => a.ComeLateOrOutEarly == permissionRequest.ComeLateOrOutEarly);

            Position position = _unitOfWork.WfCommenRepo.GetPositionByCode(permissionRequest.EmployeeCodeNavigation.PositionCode);
            Section section = _unitOfWork.WfCommenRepo.GetSection(permissionRequest.EmployeeCodeNavigation.SectionCode);
            Department department = _unitOfWork.WfCommenRepo.GetDepartmentByCode(permissionRequest.EmployeeCodeNavigation.DepartmentCode);

            var permissionRequestNavigation = _mapper.Map<PermissionRequestDto>(permissionRequest);
            // The value read from WFStartPeriodTransaction (the period start day used elsewhere)
            // is kept in monthOfEndYear and passed to the attendance, shift and monthly count
            // lookups below.
            int monthOfEndYear = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFStartPeriodTransaction")));
            var entity = _unitOfWork.EmployeeRepo.GetEmployeeAttendance(permissionRequest.EmployeeCodeNavigation.EmployeeCode, permissionRequest.AddDate, monthOfEndYear, permissionRequest.PermissionRequestId);
            TimeAttendanceDto timeAttendanceDto = _mapper.Map<TimeAttendanceDto>(entity);
            string shiftType = _unitOfWork.EmployeeRepo.GetEmployeeShiftType(permissionRequest.EmployeeCodeNavigation.EmployeeCode, permissionRequest.PermissionsDate, monthOfEndYear);
            int permissionCountPerMonth = _unitOfWork.PermissionRequestRepo.GetPermissionCountPerMonth(permissionRequest.EmployeeId, monthOfEndYear, permissionRequest.PermissionsDate);
            DAL.Workflow.Models.EmployeeInfo employeeINfo = _unitOfWork.EmployeeRepo.GetEmployeeInfo(permissionRequest.EmployeeId, ApplicationContext.AppConfiguration.CurrentLanguage, 0);
            var employeeINfoOutPut = _mapper.Map<EmployeeInfoOutPutDto>(employeeINfo);

            bool ShowPermissionRefuseComent = _unitOfWork.WfCommenRepo.CheckSignatureRefusedComentMandatory((int)RequestType.PermissionRequest);
            bool ShowPermissionApproveComent = _unitOfWork.WfCommenRepo.CheckSignatureApprovedComentMandatory((int)RequestType.PermissionRequest);
            return new PermissionCustomDetailDto
            {
                PermissionRequestNavigation = permissionRequestNavigation,
                TimeAttendance = timeAttendanceDto,
                EmployeeInfo = employeeINfoOutPut,
                ShiftType = shiftType,
                PermissionCountPerMonth = permissionCountPerMonth,
                SignatureApprovedCommentMandatory = ShowPermissionApproveComent,
                SignatureRefusedComentMandatory = ShowPermissionRefuseComent
            };
        }

        /// <summary>
        /// Returns the mapped request with the looked-up type and kind set on it, together with
        /// employee info fetched by the employee code from the navigation.
        /// </summary>
        public PermissionReqDetailEmpInfoDto GetDetailsWithEmployeeINfoNavigation(long id)
        {
            PermissionRequest permissionRequest = _unitOfWork.PermissionRequestRepo.GetDetails(id);
            if (permissionRequest == null)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            TimePermissionsType permissionType = _unitOfWork.TimePermissionsTypeRepo.GetAllPermissionsTypes().First(a => a.TimePermissionCode == permissionRequest.TimePermissionCode);
            TimePermissionsKind timePermissionsKind = _unitOfWork.WfCommenRepo.GetTimePermissionsKind().First(a => a.ComeLateOrOutEarly == permissionRequest.ComeLateOrOutEarly);

            permissionRequest.TimePermissionsKindNavigation = timePermissionsKind;
            permissionRequest.TimePermissionTypeCodeNavigation = permissionType;


            _unitOfWork.WfCommenRepo.GetPositionByCode(permissionRequest.EmployeeCodeNavigation.PositionCode);
            _unitOfWork.WfCommenRepo.GetSection(permissionRequest.EmployeeCodeNavigation.SectionCode);
            _unitOfWork.WfCommenRepo.GetDepartmentByCode(permissionRequest.EmployeeCodeNavigation.DepartmentCode);
            return new PermissionReqDetailEmpInfoDto
            {
                PermissionRequestNavigation = _mapper.Map<PermissionRequestDto>(permissionRequest),
                EmployeeInfoNavigation = _mapper.Map<EmployeeInfoOutPutDto>(_unitOfWork.EmployeeRepo.GetEmployeeInfo(permissionRequest.EmployeeCodeNavigation.EmployeeCode, ApplicationContext.AppConfiguration.CurrentLanguage, 0)),
            };
        }

        /// <summary>
        /// Lists permission types flagged EffectInAppraisal that are not closed, with only their
        /// code and both names filled.
        /// </summary>
        public List<TimePermissionsTypeDto> GetTimePermissionsTypeEffectInAppraisal()
        {
            return _unitOfWork.TimePermissionsTypeRepo.GetAllPermissionsTypes().Where(p => p.EffectInAppraisal == true && p.Closed == false)
                .Select(s => new TimePermissionsTypeDto()
                {
                    TimePermissionCode = s.TimePermissionCode,
                    Name = s.Name,
                    Arabic_Name = s.Arabic_Name
                }).ToList();
        }

        /// <summary>
        /// Lists one employee's approved requests of overtime-capable types on the calendar day of
        /// requestDate, both bounds being that same date. Each entry's label is the type name in
        /// the current language followed by "From - time - To - time".
        /// </summary>
        public List<LookupDto> GetPermissionRequestTime(DateTime requestDate, int empCode)
        {
            return _unitOfWork.PermissionRequestRepo.GetAllAsQueryable().Include(p => p.TimePermissionTypeCodeNavigation).Where(p => p.TimePermissionTypeCodeNavigation.HaveOverTime)
                                                    .Where(p => p.EmployeeId == empCode)
                                                    .Where(p => p.DepartmentApproval == (int)RequestStatusEnum.Approved)
                                                    .Where(p => p.PermissionsDate.Date >= requestDate.Date)
                                                    .Where(p => p.PermissionsDate.Date <= requestDate.Date).AsEnumerable().Select(x => new LookupDto
                                                    {
                                                        LookupLongCode = x.PermissionRequestId,
                                                        LookupName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? x.TimePermissionTypeCodeNavigation.Arabic_Name + " - " + string.Format("{0} - {1:hh':'mm} - {2} - {3:hh':'mm}", CommonRes.From,
                                                                                                                                               x.TimeFrom, CommonRes.To, x.TimeTo) :
                                                                                                                                               x.TimePermissionTypeCodeNavigation.Name + " - " + string.Format("{0} - {1:hh':'mm} - {2} - {3:hh':'mm}", CommonRes.From,
                                                                                                                                               x.TimeFrom, CommonRes.To, x.TimeTo),
                                                    }).ToList();
        }

        /// <summary>
        /// Decides whether the employee has vacation balance for the month of vacationDate. The
        /// source record for the month must exist and be non-zero. Then the calculation way applied
        /// to the employee's months of service decides whether a balance limit applies, and if so
        /// the vacation days counted so far must stay below that balance.
        /// </summary>
        public bool CheckVacationMonthHaveBalance(int employeeCode, DateTime vacationDate, byte vacationCollectCode)
        {
            int vacationBalanceSource = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFVacationBalanceSource")));
            if (vacationBalanceSource == (int)VacationBalanceSourceEnum.VacationDue)
            {
                var vacationDue = _unitOfWork.WfCommenRepo.GetEmployeeVacationDue(vacationDate.Year, employeeCode, 0);
                if (vacationDue == null)
                    return false;
                if (_unitOfWork.WfCommenRepo.GetAnnualByMonth(vacationDate.Month, vacationDue) == 0)
                    return false;
            }
            else if (vacationBalanceSource == (int)VacationBalanceSourceEnum.VacationsBalances)
            {
                VacationsBalances vacationsBalances = _unitOfWork.CombinedVacationRequestRepo.GetVacationsBalances(vacationDate.Month, vacationDate.Year, employeeCode);
                if (vacationsBalances == null || vacationsBalances.TAnnual == 0)
                    return false;
            }
            Employee employee = _unitOfWork.EmployeeRepo.GetById(employeeCode);
            double calcWayBalance = 0;
            DateTime hiringDate = employee.HiringDate.GetValueOrDefault();
            // Service months are counted up to the current date, not vacationDate, and a started
            // month counts as whole. Example: hired on 10 Jan 2023 with today 20 Mar 2024 gives 14
            // months; going back 14 months lands on 20 Jan, 10 days after hiring, so the count
            // becomes 15.
            int employeeHiringMonth = (DateTime.Now.Year - hiringDate.Year) * 12 + (DateTime.Now.Month - hiringDate.Month);
            if ((DateTime.Now.AddMonths(-employeeHiringMonth) - hiringDate).Days > 0) employeeHiringMonth++;
            VacationCalculationWay vacationCalculationWay = _unitOfWork.CombinedVacationRequestRepo.GetVacationCalculationWayByCode(employee.VacationCalcCode.GetValueOrDefault());
            // A Months1 of 9999 returns true at once. Otherwise service within Months1 computes a
            // balance, Months2 is treated the same way, and service beyond both returns true with
            // no limit.
            if (vacationCalculationWay.Months1 == 9999)
            {
                return true;
            }
            else if (vacationCalculationWay.Months1 != null && employeeHiringMonth <= vacationCalculationWay.Months1)
            {
                calcWayBalance = GetCalculationWayBalance(employeeCode, vacationDate, vacationBalanceSource);
            }
            else if (vacationCalculationWay.Months2 == 9999)
            {
                return true;
            }
            else if (vacationCalculationWay.Months2 != null && employeeHiringMonth <= vacationCalculationWay.Months2)
            {
                calcWayBalance = GetCalculationWayBalance(employeeCode, vacationDate, vacationBalanceSource);
            }
            else
            {
                return true;
            }
            // A computed balance of 0 means no balance: the request is refused.
            if (calcWayBalance == 0)
                return false;
            // The used vacation count (transactions plus pending days) must stay strictly below
            // the balance. Example: balance 5 with 5 used fails, 4 used passes.
            if (GetVacationCount(employeeCode, vacationCollectCode) >= calcWayBalance)
                return false;
            return true;
        }

        /// <summary>
        /// Returns the annual balance at vacationDate from whichever source the configuration
        /// names; any other source value yields 0.
        /// </summary>
        private double GetCalculationWayBalance(int employeeCode, DateTime vacationDate, int vacationBalanceSource)
        {
            double balance = 0;
            if (vacationBalanceSource == (int)VacationBalanceSourceEnum.VacationDue)
            {
                DateUtilities.GetYearMonthFromDate(ApplicationContext.AppConfiguration.IsHijri, vacationDate, "", out int year, out int period);
                // The months before this one and the elapsed days of this month are passed on.
                // Example: the 15th of period 4 gives currentMonth 3 and days 14.
                int currentMonth = period - 1;
                int days = vacationDate.Day - 1;
                balance = GetBalanceByVacationDue(year, employeeCode, (int)VacationType.AnnualVacation, currentMonth, days, vacationDate);
            }
            else if (vacationBalanceSource == (int)VacationBalanceSourceEnum.VacationsBalances)
            {
                List<VacationsBalancesModel> vacationsBalances = _unitOfWork.CombinedVacationRequestRepo.GetEmployeeVacationBalances(employeeCode);
                int monthOfEndYear = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFMonthOfEndYear")));
                VacationsBalancesModel vacationsBalanceModel = GetEmployeeVacationBalanceProfile(vacationsBalances, vacationDate, "", null, (int)EmployeeBalanceTypeEnum.EmployeeVacationAnnualBalance, monthOfEndYear);
                if (vacationsBalanceModel != null)
                {
                    balance = Math.Round(vacationsBalanceModel.TAnnual.GetValueOrDefault(), 3);
                }
            }
            return balance;
        }

        /// <summary>
        /// Returns a balance from the employee's vacation-due record for the year: the running
        /// balance up to currentMonth (the opening value when 0), plus, when days &gt; 0, a share
        /// of the next month's accrual for those days minus that month's consumed and discounted
        /// amounts. An unknown vacation type returns 0, as does a missing record.
        /// </summary>
        private double GetBalanceByVacationDue(int year, int employeeCode, int vacationType, int currentMonth, int days, DateTime balanceDate)
        {
            var vacationDueItem = _unitOfWork.WfCommenRepo.GetEmployeeVacationDue(year, employeeCode, 0);
            if (vacationDueItem == null)
                return 0;
            double balance = 0;

            switch (vacationType)
            {
                case (int)VacationType.AnnualVacation:
                    {
                        if (currentMonth == 0)
                        {
                            balance = vacationDueItem.Open_Balanc.GetValueOrDefault();
                        }
                        else
                        {
                            balance = _unitOfWork.WfCommenRepo.GetAnnualBalanceByMonth(currentMonth, vacationDueItem);
                        }

                        if (days > 0)
                        {
                            double monthBalance = _unitOfWork.WfCommenRepo.GetAnnualByMonth(currentMonth + 1, vacationDueItem);
                            double monthConsumeBalance = _unitOfWork.WfCommenRepo.GetConsumeAnnualByMonth(currentMonth + 1, vacationDueItem);
                            double monthDiscountBalance = _unitOfWork.WfCommenRepo.GetDiscountAnnualByMonth(currentMonth + 1, vacationDueItem);
                            // Accrual is spread over a 30-day month. Example: 2.5 days accrued and
                            // 14 days elapsed add 2.5 / 30 × 14 ≈ 1.167 before that month's
                            // consumed and discounted amounts are subtracted.
                            double currentBalance = (monthBalance / 30) * days;
                            balance = balance + currentBalance - monthConsumeBalance - monthDiscountBalance;
                        }
                    }; break;

                case (int)VacationType.DayOff:
                    {
                        if (currentMonth == 0)
                        {
                            balance = vacationDueItem.PYB2.GetValueOrDefault();
                        }
                        else
                        {
                            balance = _unitOfWork.WfCommenRepo.GetDayoffBalanceByMonth(currentMonth, vacationDueItem);
                        }

                        if (days > 0)
                        {
                            double monthBalance = _unitOfWork.WfCommenRepo.GetDayoffByMonth(currentMonth + 1, vacationDueItem);
                            double monthConsumeBalance = _unitOfWork.WfCommenRepo.GetConsumeDayoffByMonth(currentMonth + 1, vacationDueItem);
                            double monthDiscountBalance = _unitOfWork.WfCommenRepo.GetDiscountDayoffByMonth(currentMonth + 1, vacationDueItem);
                            double currentBalance = (monthBalance / 30) * days;
                            balance = balance + currentBalance - monthConsumeBalance - monthDiscountBalance;
                        }
                    }; break;

                case (int)VacationType.OfficialHoliday:
                    {
                        if (currentMonth == 0)
                        {
                            balance = vacationDueItem.PYB3.GetValueOrDefault();
                        }
                        else
                        {
                            balance = _unitOfWork.WfCommenRepo.GetHolidayBalanceByMonth(currentMonth, vacationDueItem);
                        }
                        if (days > 0)
                        {
                            // Official holidays are not prorated: the holidays counted for the
                            // month of balanceDate are added in full.
                            double monthHolidays = _unitOfWork.WfCommenRepo.GetHolidayByMonth(balanceDate);
                            balance = balance + monthHolidays;
                        }
                    }; break;

                // The fourth balance uses GetFourthBalanceByMonth both for the running total and
                // as the next month's accrual, then prorates and subtracts as the annual case
                // does.
                case (int)VacationType.MarriageLeave:

                    if (currentMonth == 0)
                    {
                        balance = vacationDueItem.PYB4.GetValueOrDefault();
                    }
                    else
                    {
                        balance = _unitOfWork.WfCommenRepo.GetFourthBalanceByMonth(currentMonth, vacationDueItem);
                    }
                    if (days > 0)
                    {
                        double monthballance = _unitOfWork.WfCommenRepo.GetFourthBalanceByMonth(currentMonth + 1, vacationDueItem);
                        double monthconsumeballance = _unitOfWork.WfCommenRepo.GetConsumeFourthByMonth(currentMonth + 1, vacationDueItem);
                        double monthdiscountballance = _unitOfWork.WfCommenRepo.GetDiscountFourthByMonth(currentMonth + 1, vacationDueItem);
                        double currentbalance = (monthballance / 30) * days;
                        balance = balance + currentbalance - monthconsumeballance - monthdiscountballance;
                    }; break;

            }
            return balance;
        }

        /// <summary>
        /// Resolves the year for requestDate (Hijri or Gregorian), picks the month to read from
        /// monthType, and then finds the matching balance row. The month is the current calendar
        /// month, monthOfEndYear, or the contract end month (0 when null); any other type uses 1.
        /// </summary>
        public VacationsBalancesModel GetEmployeeVacationBalanceProfile(List<VacationsBalancesModel> vacationsBalances, DateTime requestDate, string requestDateHijri,
            int? endContractMonth, int monthType, int monthOfEndYear)
        {
            DateUtilities.GetYearMonthFromDate(ApplicationContext.AppConfiguration.IsHijri, requestDate, requestDateHijri, out int year, out int period);

            int currentMonth = 1;
            switch (monthType)
            {
                case (int)EmployeeBalanceTypeEnum.EmployeeBalanceForThismonth:
                    currentMonth = DateTime.Now.Month;
                    break;

                case (int)EmployeeBalanceTypeEnum.EmployeeVacationAnnual:
                    currentMonth = monthOfEndYear; // علشان نجيب طبيعي الرصيد
                    break;

                case (int)EmployeeBalanceTypeEnum.EmployeeVacationUpTo:
                    currentMonth = endContractMonth.GetValueOrDefault();
                    break;
            }

            return GetEmpVacationsBalance(vacationsBalances, monthOfEndYear, year, currentMonth);
        }

        /// <summary>
        /// Returns the balance row for currentMonth within the vacation year that ends at
        /// monthOfEndYear, or null when absent. currentMonth 0 reads period 1 of the year.
        /// </summary>
        private VacationsBalancesModel GetEmpVacationsBalance(List<VacationsBalancesModel> vacationsBalances, int monthOfEndYear, int year, int currentMonth)
        {
            if (currentMonth == 0)
                return vacationsBalances.Where(p => p.PYear == year && p.Period == 1).FirstOrDefault();

            // The vacation year begins the month after monthOfEndYear, wrapping 13 to 1. Example:
            // an end month of 6 gives a begin month of 7.
            int monthOfBeginYear = monthOfEndYear + 1;
            monthOfBeginYear = monthOfBeginYear == 13 ? 1 : monthOfBeginYear;
            // get Begin year to current balance
            if (monthOfBeginYear == 1)
            {
                // A year starting in January matches the calendar year, so the row is simply the
                // given year and month.
                return vacationsBalances.Where(p => p.PYear == year && p.Period == currentMonth).FirstOrDefault();
            }
            else if (monthOfBeginYear > currentMonth)
            {
                // The target month comes before the begin month, so it belongs to the later
                // calendar year. Example: begin 7 and target 3 read year+1 when the current
                // calendar month is 7 or later, otherwise the given year. A target of 9 (≥ 7)
                // reads the given year.
                if (DateTime.Now.Month >= monthOfBeginYear)
                {
                    int Pyear = year + 1;
                    vacationsBalances = vacationsBalances.Where(p => ((p.Period >= monthOfBeginYear && p.PYear == year) || (p.Period <= currentMonth && p.PYear == Pyear))).ToList();
                    // السنة القادمة التي تلي بداية السنة و قبل الشهر الحالي
                    return vacationsBalances.Where(x => x.Period == currentMonth && x.PYear == Pyear).FirstOrDefault();
                }
                else
                {
                    int Pyear = year - 1;
                    vacationsBalances = vacationsBalances.Where(p => ((p.Period >= monthOfBeginYear && p.PYear == Pyear) || (p.Period <= currentMonth && p.PYear == year))).ToList();
                    return vacationsBalances.Where(x => x.Period == currentMonth && x.PYear == year).FirstOrDefault();
                }
            }
            else
            {
                int Pyear = year - 1;
                vacationsBalances = vacationsBalances.Where(p => ((p.Period <= currentMonth && p.PYear == year) || (p.Period >= monthOfBeginYear && p.PYear == Pyear))).ToList();
                // السنة القادمة التي تلي بداية السنة و قبل الشهر الحالي
                return vacationsBalances.Where(x => x.Period == currentMonth && x.PYear == year).FirstOrDefault();
            }
        }
        /// <summary>
        /// Counts vacation usage for a vacation group. Each recorded leave transaction of a type in
        /// the group adds 1, and each pending request of such a type adds its DaysCount.
        /// </summary>
        public int GetVacationCount(int employeeId, byte vacationCollectCode)
        {
            List<byte> vacationCodes = _unitOfWork.WfCommenRepo.GetVacationTypeCodsByVacationCollectCode(vacationCollectCode);
            int cnt = _unitOfWork.CombinedVacationRequestRepo.GetLeaveTransactionByEmpCode(employeeId).Count(w => vacationCodes.Contains((byte)w.VacationCode));
            int sum = _unitOfWork.CombinedVacationRequestRepo.PendingVacationRequest(employeeId).Where(w => vacationCodes.Contains(w.VacationTypeId)).Sum(x => x.DaysCount);
            return cnt + sum;
        }

        /// <summary>
        /// Proposes a permission's from and to times from the day's attendance. Coming late spans
        /// from shift start to actual check-in, and leaving early spans from actual check-out to
        /// shift end. A missing punch throws NotExistException. Unparseable times, or any other
        /// kind, return the DTO with no times set. Example: shift 08:00 and check-in 08:25 give
        /// 08:00–08:25.
        /// </summary>
        public PermissionFromToTimeAttendanceDto GetPermissionFromToTimeAttendance(DateTime requestDate, int empCode, byte comeLateOrOutEarly)
        {
            PermissionFromToTimeAttendanceDto from = new PermissionFromToTimeAttendanceDto();
            int periodTrans = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFStartPeriodTransaction")));
            var resultWF = _unitOfWork.EmployeeRepo.GetEmployeeOverTimeMinutes(empCode, requestDate, periodTrans);
            switch ((TimePermissionsKindEnum)comeLateOrOutEarly)
            {
                case TimePermissionsKindEnum.ComeLateMinutes:
                    {
                        if (string.IsNullOrEmpty(resultWF.AcTimeIn))
                            throw new NotExistException(ValidationMessageRes.NoCheckInRecordForTodayLabel);
                        var calculatedShiftTimeFrom = SafeGetTimeOfDay(resultWF.ShiftTimeFrom);
                        var calculatedAcTimeIn = SafeGetTimeOfDay(resultWF.AcTimeIn);
                        if (!calculatedAcTimeIn.HasValue || !calculatedShiftTimeFrom.HasValue)
                        {
                            return from;
                        }
                        from.TimeFrom = calculatedShiftTimeFrom.Value;
                        from.TimeTo = calculatedAcTimeIn.Value;
                    }
                    break;

                case TimePermissionsKindEnum.OutEarlyMinutes:
                    {
                        if (string.IsNullOrEmpty(resultWF.AcTimeOut))
                            throw new NotExistException(ValidationMessageRes.NoCheckOutRecordForTodayLabel);
                        var calculatedAcTimeOut = SafeGetTimeOfDay(resultWF.AcTimeOut);
                        var calculatedShiftTimeTo = SafeGetTimeOfDay(resultWF.ShiftTimeTo);
                        if (!calculatedAcTimeOut.HasValue || !calculatedShiftTimeTo.HasValue)
                        {
                            return from;
                        }
                        from.TimeFrom = calculatedAcTimeOut.Value;
                        from.TimeTo = calculatedShiftTimeTo.Value;
                    }
                    break;
            }
            return from;
        }
        /// <summary>
        /// Turns a TimeSpan, a DateTime or a parsable string into a time of day, and returns null
        /// for null or unparsable values. Strings go through DateTime.TryParse with the current
        /// culture, so "08:25" becomes today at 08:25 and yields 08:25.
        /// </summary>
        private static TimeSpan? SafeGetTimeOfDay(object value)
        {
            if (value == null)
                return null;

            // If already a TimeSpan → use it
            if (value is TimeSpan ts)
                return ts;

            // If DateTime → use TimeOfDay
            if (value is DateTime dt)
                return dt.TimeOfDay;

            // Try to parse string to DateTime
            if (DateTime.TryParse(value.ToString(), out DateTime parsedDate))
                return parsedDate.TimeOfDay;

            // Could not parse
            return null;
        }


    }
}
