/*
 * Runs the resignation-request workflow: paged and detailed reads, create and edit with
 * validation, delete, cancel, and the mail and mobile notices each change sends.
 * SaveResignationRequest validates the request, then hands off to Add or Edit, which persist the
 * request and call SaveResignationRequestSignatures to build the approver chain from the
 * employee's track. After that it saves the attachment and mails the first approver. Add can also
 * open a linked disclaimer request through the injected disclaimer service, depending on a
 * configuration parameter. CancelRequest does not change the approved request; it inserts a new
 * request of the Canceled main type that points back to it. Every write goes through one shared
 * unit of work, and its Commit is called more than once within a single save.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.AdministrativeRequests;
using BLL.Workflow.AppServices.RequestLifeCycle;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;
using Models.Workflow.AdministrativeRequests.Resource;
using Models.Workflow.Resource;
using SharedKernel.Models.Notification;
using SharedKernel.Models.Notification.Enum;
using SST.ExtensionMethods;
using SST.ExtensionMethods.Paging;
using SST.Dapper;
using SST.Exceptions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SST.ExtensionMethods.DynamicWhereExtension;
using Firebase.Messaging;

namespace BLL.Workflow.AppServices.AdministrativeRequests
{
    /// <summary>
    /// Members such as LogData, SendMailData, SendRequestMail, SaveAttachmentListFiles,
    /// GetSignatureLink and the one-argument SendFirebaseNotification are used here but not
    /// declared here. They come from the WFCommonRequestFunctions base, which receives the same
    /// unit of work and mapper.
    /// </summary>
    public class ResignationRequestAppService : WFCommonRequestFunctions, IResignationRequestAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Only Add uses this service, to create the disclaimer request that goes with a new
        /// resignation. It runs only when configuration says disclaimers are added after the
        /// resignation is submitted.
        /// </summary>
        private readonly IDisclaimerRequestAppService _disclaimerRequestAppService;

        public ResignationRequestAppService(IDisclaimerRequestAppService disclaimerRequestAppService, IUnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _disclaimerRequestAppService = disclaimerRequestAppService;
        }

        /// <summary>
        /// Builds one grid page. It reads the DisplayUserName flag and the pending disclaimer
        /// signatures once up front, then projects each resignation row into a grid DTO with names
        /// in the current language and pages the result.
        /// </summary>
        public PagingResult<ResignationRequestGridDto> GetAll(RequestSearchDto search)
        {
            RequestSearchModel model = _mapper.Map<RequestSearchModel>(search);
            // A DisplayUserName of 0 means a signer is shown by the name of their linked employee
            // when one exists. Any other value shows the security user's own name. FirstOrDefault
            // yields 0 when the row is missing, so a missing row acts like 0.
            byte displayUserName = DapperDataLayer.Query<byte>(ApplicationContext.ConnectionManager.BranchConnectionString, $"SELECT DisplayUserName  FROM WF_RequestType WHERE RequestTypeId={(int)RequestType.Resignation}").FirstOrDefault();

            // Keeps only disclaimer signatures with Turn 0 and Approved 0, then keeps one per
            // request code. The grouping lets ToDictionary run even when a request has several
            // such signatures. Keys are cast to double so they match the nullable double request
            // code that GetDisclaimerApprovalName receives.
            var allDisclaimerRequestSignatures = _unitOfWork.DisclaimerRequestSignatureRepo.GetAllDisclaimerRequestSignatures()
                .Where(w => w.Turn == 0 && w.Approved == 0)
                .ToList()
                .GroupBy(x => x.RequestCode)
                .ToDictionary(g => (double)g.Key, g => g.FirstOrDefault());

            // Read once per call. It drives DisplayDisclaimerStatus below: true when the setting
            // is DuringSubmittingResignationRequest and the department has approved, or when it is
            // AfterSubmittingResignationRequest and the department approval is still pending. Any
            // other setting gives false.
            int addDisclaimerRequest = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ApplicationConfig.WFResignationAddDisclaimerRequest)));

            // UserPendingName is filled only while DepartmentApproval is 0. It comes from the
            // first signature with Turn and Approved both 0, using the same name rules as
            // GetDisclaimerApprovalName. IsEdit is true only for the user who created the row.
            // TrackCanceledExist makes one repository call per projected row. HaveAnyApproval is
            // true once any signature is approved or rejected.
            var dto = _unitOfWork.ResignationRequestRepo.GetAll(model)
                .Select(p => new ResignationRequestGridDto
                {
                    ResignationRequestCode = p.ResignationRequestCode,
                    EmployeeCode = p.EmployeeCode,
                    EmployeeName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.EmployeesCodeNavigation.ArabicName : p.EmployeesCodeNavigation.Name,
                    ResignationDate = p.ResignationDate,
                    CreationDate = p.CreationDate,
                    CreatedBy = p.CreatedBy,
                    PostingDate = p.PostingDate,
                    ResignationName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.ResignationReasonCodeNavigation.Arabic_Name : p.ResignationReasonCodeNavigation.Name,
                    Comment = p.Comment,
                    DepartmentApproval = p.DepartmentApproval,
                    DepartmentApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.DepartmentApprovalStatusNavigation.RequestStatusName : p.DepartmentApprovalStatusNavigation.RequestStatusNameEn,
                    HRApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.HRApprovalStatusNavigation.RequestStatusName : p.HRApprovalStatusNavigation.RequestStatusNameEn,
                    HaveAnyApproval = p.ResignationRequestSignatures.Any(s => s.Approved == (int)ApprovalStatus.Approved || s.Approved == (int)ApprovalStatus.Rejected),
                    Closed = p.Closed ?? false,
                    MainType = p.MainType,
                    DisclaimerApprovalState = p.DisclaimerDepartmentApprovalNavigation == null ? string.Empty : ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.DisclaimerDepartmentApprovalNavigation.RequestStatusName : p.DisclaimerDepartmentApprovalNavigation.RequestStatusNameEn,
                    UserPendingName = p.DepartmentApproval == 0 ?

                    p.ResignationRequestSignatures.Where(w => w.Turn == 0 && w.Approved == 0)
                    .Select(m => ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ?
                    displayUserName == 0 && m.SecurityUserNavigation.EmployeeCodeNavigation != null ?
                    m.SecurityUserNavigation.EmployeeCodeNavigation.ArabicName :
                    m.SecurityUserNavigation.Arabic_Name :
                    displayUserName == 0 && m.SecurityUserNavigation.EmployeeCodeNavigation != null ?
                    m.SecurityUserNavigation.EmployeeCodeNavigation.Name :
                    m.SecurityUserNavigation.Name).FirstOrDefault()

                    : string.Empty,
                    TrackCanceledExist = _unitOfWork.ResignationRequestRepo.TrackCanceledExist(p.ResignationRequestCode),
                    IsEdit = p.CreatedBy == search.SrchUserId ? true : false,
                    DisclaimerApprovalName = GetDisclaimerApprovalName(p.ResignationRequestCode, allDisclaimerRequestSignatures,
                    displayUserName, ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic),
                    DisplayDisclaimerStatus = (addDisclaimerRequest == Convert.ToInt32(DisclaimerRequest.DuringSubmittingResignationRequest)
                    && p.DepartmentApproval == (byte)ApprovalStatus.Approved)
                    ||
                      (addDisclaimerRequest == Convert.ToInt32(DisclaimerRequest.AfterSubmittingResignationRequest)
                      && p.DepartmentApproval == (byte)ApprovalStatus.Pending)
                })
                .ToPagingResult(search.PagingRequest);

            // An empty page is reported as NotExistException, not as an empty result, so callers
            // must treat that exception as "no matches".
            if (dto.Count == 0)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }

            return dto;
        }

        /// <summary>
        /// Returns the display name of the pending disclaimer signer for one request, or null when
        /// the request code is null or has no entry. For example, with isAr true, displayUserName 0
        /// and a linked employee, it returns the employee's ArabicName. With displayUserName 1, it
        /// returns the security user's Arabic_Name instead.
        /// </summary>
        private static string GetDisclaimerApprovalName(double? requestCode, Dictionary<double, DisclaimerRequestSignature> signatures, byte displayUserName, bool isAr)
        {
            // ContainsKey is checked first because the dictionary indexer throws for an absent
            // key.
            if (requestCode == null || !signatures.ContainsKey(requestCode.Value))
            {
                return null;
            }
            var signature = signatures[requestCode.Value];
            // Guards against a null value stored under an existing key.
            if (signature == null)
            {
                return null;
            }
            if (isAr)
            {
                return displayUserName == 0 && signature.SecurityUserNavigation.EmployeeCodeNavigation != null
                    ? signature.SecurityUserNavigation.EmployeeCodeNavigation.ArabicName
                    : signature.SecurityUserNavigation.Arabic_Name;
            }

            return displayUserName == 0 && signature.SecurityUserNavigation.EmployeeCodeNavigation != null
                ? signature.SecurityUserNavigation.EmployeeCodeNavigation.Name
                : signature.SecurityUserNavigation.Name;
        }

        /// <summary>
        /// Loads the request and looks up the employee's position, section and department by the
        /// codes on the employee navigation. It then returns a new DTO that copies only the listed
        /// fields, with each name picked for the current language. Disclaimer signature files are
        /// attached only for users holding the PrintDisclaimerRequest privilege.
        /// </summary>
        public async Task<ResignationRequestDto> GetDetails(int id, int userCode)
        {
            var request = _unitOfWork.ResignationRequestRepo.GetDetails(id);
            if (request == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }

            var position = _unitOfWork.WfCommenRepo.GetPositionByCode(request.EmployeesCodeNavigation.PositionCode);
            var section = _unitOfWork.WfCommenRepo.GetSection(request.EmployeesCodeNavigation.SectionCode);
            var department = _unitOfWork.WfCommenRepo.GetDepartmentByCode(request.EmployeesCodeNavigation.DepartmentCode);

            var requestDto = _mapper.Map<ResignationRequestDto>(request);

            bool hasAuthorization = _unitOfWork.WfCommenRepo.CheckAuthorization(userCode, (int)Privilege.PrintDisclaimerRequest);

            // Starts as an empty list, so users without the privilege get an empty collection
            // rather than null.
            List<RequestSignaturesFileDto> requestSignaturesFileDtos = new List<RequestSignaturesFileDto>();
            if (hasAuthorization)
            {
                requestSignaturesFileDtos = GetDisclaimerSingFils(id);
            }

            // Each paired property is chosen by the current language: Arabic picks the Arabic-name
            // columns and any other language picks the English ones.
            return new ResignationRequestDto()
            {
                ResignationRequestCode = requestDto.ResignationRequestCode,
                EmployeeCode = requestDto.EmployeeCode,
                EmployeeName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? requestDto.EmployeesCodeNavigation.Arabic_Name : requestDto.EmployeesCodeNavigation.Name,
                PositionName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? position.ArabicName : position.Name,
                SectionName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? section.ArabicName : section.Name,
                DepartmentName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? department.ArabicName : department.Name,
                CreatorName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? requestDto.CreatorUserNavigation.Arabic_Name : requestDto.CreatorUserNavigation.Name,
                DepartmentApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? requestDto.DepartmentApprovalStatusNavigation.RequestStatusName : requestDto.DepartmentApprovalStatusNavigation.RequestStatusNameEn,
                HaveAnyApproval = requestDto.ResignationRequestSignatures.Any(s => s.Approved == (int)ApprovalStatus.Approved || s.Approved == (int)ApprovalStatus.Rejected),
                ResignationReasonName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? requestDto.ResignationReasonCodeNavigation.Arabic_Name : requestDto.ResignationReasonCodeNavigation.Name,
                HRApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? requestDto.HRApprovalStatusNavigation.RequestStatusName : requestDto.HRApprovalStatusNavigation.RequestStatusNameEn,
                ResignationDate = requestDto.ResignationDate,
                PostingDate = requestDto.PostingDate,
                CreationDate = requestDto.CreationDate,
                CreationDateHijri = requestDto.CreationDateHijri,
                CreatedBy = requestDto.CreatedBy,
                HRApprovalComment = requestDto.HRApprovalComment,
                MainType = requestDto.MainType,
                HrapprovalDate = requestDto.HrapprovalDate,
                HRApprovalDateHijri = requestDto.HRApprovalDateHijri,
                Comment = requestDto.Comment,
                AttachementFilePath = requestDto.AttachementFilePath,
                DisclaimerRequestSignatureFils = requestSignaturesFileDtos,
                IsTermsAndConditionsRead = requestDto.IsTermsAndConditionsRead,
            };
        }


        /// <summary>
        /// Checks the same privilege as GetDetails. Here, though, the signature files are read
        /// through ResignationRequestRepo.GetSignaturesFile, not through the disclaimer-typed
        /// lookup.
        /// </summary>
        public async Task<ResignationRequestDto> GetDetailsNavigation(int id, int userCode)
        {

            var request = _unitOfWork.ResignationRequestRepo.GetDetails(id);
            if (request == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }

            var requestDto = _mapper.Map<ResignationRequestDto>(request);

            bool hasAuthorization = _unitOfWork.WfCommenRepo.CheckAuthorization(userCode, (int)Privilege.PrintDisclaimerRequest);
            if (hasAuthorization)
            {
                var disclaimerRequestFils = _unitOfWork.ResignationRequestRepo.GetSignaturesFile(id);
                requestDto.DisclaimerRequestSignatureFils = _mapper.Map<List<RequestSignaturesFileDto>>(disclaimerRequestFils);
            }
            else
            {
                requestDto.DisclaimerRequestSignatureFils = new List<RequestSignaturesFileDto>();
            }
            return _mapper.Map<ResignationRequestDto>(request);
        }

        /// <summary>
        /// Puts the request, the Resignation request type, the employee info and the resignation
        /// signature files into one DTO. Files that exist are first given the step number of their
        /// matching signature.
        /// </summary>
        public ResignationRequestDetailsDto GetFullDetailsNavigation(int id)
        {
            var fullDetailes = new ResignationRequestDetailsDto();

            var request = _unitOfWork.ResignationRequestRepo.GetDetails(id);
            if (request == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }

            var requestDto = _mapper.Map<ResignationRequestDto>(request);

            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestType.Resignation);
            var requestTypeDto = _mapper.Map<WfRequestTypeDto>(requestType);

            var employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(requestDto.EmployeeCode, ApplicationContext.AppConfiguration.CurrentLanguage, 0); ;
            var employeeDto = _mapper.Map<EmployeeInfoOutPutDto>(employee);

            fullDetailes.ResignationRequest = requestDto;
            fullDetailes.RequestType = requestTypeDto;
            fullDetailes.EmployeeInfo = employeeDto;

            // Files are looked up by request id and the Resignation type. The later step numbers
            // are resolved only when at least one file is found.
            var requestSignaturesFiles = _unitOfWork.WfCommenRepo.GetRequestsSingFiles(id, (int)RequestType.Resignation);
            var requestSignaturesFilesDto = _mapper.Map<List<RequestSignaturesFileDto>>(requestSignaturesFiles);

            if (requestSignaturesFilesDto != null && requestSignaturesFilesDto.Count > 0)
            {
                var requestSignaturesList = _unitOfWork.ResignationRequestSignatureRepo.GetResignationRequestsSignatures(id);

                // Matches each file to the resignation signature whose
                // ResignationRequestSignatureCode equals the file's SignatureId and copies that
                // signature's StepNumber.
                requestSignaturesFilesDto.ForEach(p => p.StepNumber = requestSignaturesList.Where(x => x.ResignationRequestSignatureCode == p.SignatureId).FirstOrDefault().StepNumber);
            }
            fullDetailes.RequestSignaturesFiles = requestSignaturesFilesDto;
            return fullDetailes;
        }

        /// <summary>
        /// Fetches the Disclaimer-typed signature files stored under the given resignation id. Each
        /// file gets the StepNumber and the signer's name, in the current language, from the
        /// disclaimer signature with the same code.
        /// </summary>
        private List<RequestSignaturesFileDto> GetDisclaimerSingFils(int id)
        {
            List<RequestSignaturesFileDto> requestSignaturesFilesDto;
            var requestSignaturesFiles = _unitOfWork.WfCommenRepo.GetRequestsSingFiles(id, (int)RequestType.Disclaimer);
            requestSignaturesFilesDto = _mapper.Map<List<RequestSignaturesFileDto>>(requestSignaturesFiles);

            if (requestSignaturesFilesDto != null && requestSignaturesFilesDto.Count > 0)
            {
                var disclaimerRequestSignaturesList = _unitOfWork.DisclaimerRequestSignatureRepo.GetDisclaimerRequestSignatures(id);

                foreach (var sing in requestSignaturesFilesDto)
                {
                    var request = disclaimerRequestSignaturesList.Where(x => x.DisclaimerRequestSignatureCode == sing.SignatureId).FirstOrDefault();
                    sing.StepNumber = request.StepNumber;
                    sing.SigUserName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? request.SecurityUserNavigation.Arabic_Name : request.SecurityUserNavigation.Name;
                }
            }
            return requestSignaturesFilesDto;
        }
        /// <summary>
        /// Returns the mapped request or throws NotExistException; the method does no asynchronous
        /// work before it returns.
        /// </summary>
        public async Task<ResignationRequestDto> GetById(int id)
        {
            var request = _unitOfWork.ResignationRequestRepo.GetById(id);
            if (request == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }

            return _mapper.Map<ResignationRequestDto>(request);
        }


        /// <summary>
        /// Same contract as GetById, but reads through the repository's GetWithOutSigById query.
        /// </summary>
        public ResignationRequestDto GetWithOutSigById(int id)
        {
            var request = _unitOfWork.ResignationRequestRepo.GetWithOutSigById(id);
            if (request != null)
            {
                return _mapper.Map<ResignationRequestDto>(request);
            }
            else
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
        }
        /// <summary>
        /// Deletes a request only when no signature has been approved or rejected, it is a Normal
        /// main-type request, and actionBy is its creator. Otherwise it throws. The attachment is
        /// removed first, then the request and its replacement-structure rows are removed in one
        /// commit, whose count is returned.
        /// </summary>
        public async Task<int> Remove(int id, int actionBy)
        {
            // Hands the base class's LogData to the unit of work before any change is staged.
            _unitOfWork.LogData = LogData;
            var entity = _unitOfWork.ResignationRequestRepo.GetById(id);
            if (entity == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            if (entity.ResignationRequestSignatures.Any(s => s.Approved == (int)ApprovalStatus.Approved || s.Approved == (int)ApprovalStatus.Rejected)
                || entity.MainType != (byte)MainType.Normal
                || entity.CreatedBy != actionBy)
            {
                throw new CustomException(WorkflowCommonRes.MsgCantDeleteRequestHaveAction);
            }

            // Files are deleted before the database commit, so a failed commit leaves the row in
            // place with its attachment already gone.
            await RemoveAttachment(entity);

            _unitOfWork.ResignationRequestRepo.Remove(entity);
            // Clears the replacement organization structure rows stored for this request code
            // under the Resignation type.
            _unitOfWork.ReplacementOrganizationStructureRepo.RemoveRange(id, (int)RequestType.Resignation);

            var result = _unitOfWork.Commit();

            // Runs after the commit, so an exception here reaches the caller even though the
            // deletion is already saved.
            SendDeleteRequestMail(actionBy, entity);
            return result;
        }

        /// <summary>
        /// Notifies the user on the request's first signature that the request was deleted. It
        /// fills a deleted-request payload from the employee's department, section, position and
        /// names plus the request type names, and sends it with the RequestDeleted template.
        /// </summary>
        private void SendDeleteRequestMail(int actionBy, ResignationRequest entity)
        {
            List<EmployeeDto> lstMailAddresses = new List<EmployeeDto>();


            var securityUserDto = _mapper.Map<EmployeeDto>(_unitOfWork.SecurityUserRepo.GetEmployeeByUserCode(entity.ResignationRequestSignatures.FirstOrDefault().UserCode));

            var employeeInfo = _unitOfWork.EmployeeRepo.GetEmployeeInfo(entity.EmployeeCode, ApplicationContext.AppConfiguration.CurrentLanguage, 0);

            lstMailAddresses.Add(securityUserDto);

            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestType.Resignation);
            var requestTypeDto = _mapper.Map<WfRequestTypeDto>(requestType);

            var requestData = new Models.Workflow.BasicData.Dto.DataToSendToForDeletedRequest();
            requestData.RequestTypeNameEn = requestTypeDto.RequestTypeNameEn;
            requestData.RequestTypeName = requestTypeDto.RequestTypeName;
            requestData.trackCode = entity.TrackCode;
            requestData.RequestTypeId = (int)RequestType.Resignation;
            requestData.RequestDate = entity.CreationDate;
            requestData.DepartmentName = employeeInfo.DepartmentName;
            requestData.DepartmentNameAr = employeeInfo.DepartmentNameAr;
            requestData.SectionNameAr = employeeInfo.SectionNameAr;
            requestData.SectionName = employeeInfo.SectionName;
            requestData.PositionNameAr = employeeInfo.PositionNameAr;
            requestData.PositionName = employeeInfo.PositionName;
            requestData.EmployeeName = employeeInfo.English_Name;
            requestData.EmployeeNameAr = employeeInfo.Arabic_Name;
            requestData.EmployeeCode = employeeInfo.EmployeeCode.ToString();

            DeletedRequestSendMail(requestData, actionBy, lstMailAddresses, EmailTemplateCodes.RequestDeleted);

        }

        /// <summary>
        /// Main save path for both create and edit. It checks the creator's right to add for this
        /// employee, fills in a missing track code, sets the disclaimer date, validates, fills
        /// empty Hijri dates, and hands off to Edit when a code is present or Add when it is not.
        /// Afterwards it saves the attachment and mails the recipients that Add or Edit returned.
        /// </summary>
        public async Task SaveResignationRequest(ResignationRequestDto resignationRequest, int id = 0)
        {
            _unitOfWork.LogData = LogData;
            int actionBy = 0;
            var lstMailAddresses = new List<EmployeeDto>();
            try
            {
                // The privilege check is scoped to CreatedBy, the single employee code and the
                // current connection's country code, for the Add action.
                if (!_unitOfWork.WfCommenRepo.CheckEmployeePrivilageRequest(resignationRequest.CreatedBy, new List<int> { resignationRequest.EmployeeCode }, ApplicationContext.ConnectionManager.CountryCode,
                    (int)WFAction.Add))
                {
                    throw new CustomException(WorkflowCommonRes.MsgCantAddRequestForThisEmployee);
                }
                // A track code of 0 means none was chosen. The employee's resignation track is
                // then looked up, and a result of 0 throws TrackCodeRequired.
                if (resignationRequest.TrackCode == 0)
                {
                    int code = _unitOfWork.WfEmployeeTrackRepo.GetEmployeeTrackCode(resignationRequest.EmployeeCode,
                        (int)RequestType.Resignation);
                    resignationRequest.TrackCode = code != 0 ? code : throw new CustomException(WorkflowCommonRes.TrackCodeRequired);
                }
                // DisclaimerDate is set from a configured day count. With the parameter at 30, it
                // falls 30 days before ResignationDate; a negative value would move it after.
                int dayNumResignation = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ApplicationConfig.WFDaysNumDisclaimerBeforResignationDate)));
                resignationRequest.DisclaimerDate = resignationRequest.ResignationDate.AddDays(-dayNumResignation);
                if (await ValidateResignationRequest(resignationRequest))
                {

                    // Only empty Hijri fields are filled. A null PostingDate is converted as
                    // DateTime.MinValue because of GetValueOrDefault.
                    if (string.IsNullOrEmpty(resignationRequest.PostingDateHijri))
                    {
                        resignationRequest.PostingDateHijri = DateUtilities.ConvertDateToHijri(resignationRequest.PostingDate.GetValueOrDefault());
                    }
                    if (string.IsNullOrEmpty(resignationRequest.ResignationDateHijri))
                    {
                        resignationRequest.ResignationDateHijri = DateUtilities.ConvertDateToHijri(resignationRequest.ResignationDate);
                    }
                    if (string.IsNullOrEmpty(resignationRequest.CreationDateHijri))
                    {
                        resignationRequest.CreationDateHijri = DateUtilities.ConvertDateToHijri(resignationRequest.CreationDate);
                    }

                    // A non-null ResignationRequestCode marks an edit. In that case the mail is
                    // attributed to ModifiedBy, or to 0 when it is unset.
                    if (resignationRequest.ResignationRequestCode != null)
                    {
                        actionBy = resignationRequest.ModifiedBy.GetValueOrDefault();
                        lstMailAddresses = Edit(resignationRequest);
                    }
                    else
                    {
                        // A disclaimer track is needed unless the configuration is
                        // BeforeSubmittingResignationRequest. When SalaryAdvanceRequired is set,
                        // it is needed under every setting.
                        if (Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ApplicationConfig.WFResignationAddDisclaimerRequest))) != (int)DisclaimerRequest.BeforeSubmittingResignationRequest
                                        ||
                        resignationRequest.SalaryAdvanceRequired)
                        {
                            // Looks up the employee's Disclaimer track without following the
                            // employee's supervisor, using Resignation as the substitute request
                            // type. A result of 0 stops the save.
                            int disclaimerTrackCode = this._unitOfWork.WfEmployeeTrackRepo.GetEmployeeTrackCode(resignationRequest.EmployeeCode, (int)RequestType.Disclaimer, flowEmployeeSupervisor: false, substituteRequestCode: (int)RequestType.Resignation);
                            if (disclaimerTrackCode == 0)
                            {
                                throw new CustomException(AdministrativeRequestsRes.DisclaimerTrackCodeRequired);
                            }
                            resignationRequest.DisclaimerTrackCode = disclaimerTrackCode;
                            resignationRequest.DisclaimerDepartmentApproval = (int)ApprovalStatus.Pending;
                        }
                        actionBy = resignationRequest.CreatedBy;
                        lstMailAddresses = Add(resignationRequest);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new CustomException(ex.Message.ToString());
            }
            // Runs after Add or Edit, so for a new request ResignationRequestCode already holds
            // the code Add copied back from the saved entity.
            if (resignationRequest.AttachementFilePath != null)
            {
                var attachmentsList = new List<RequestsFileDto>();
                attachmentsList.Add(new RequestsFileDto()
                {
                    FileName = resignationRequest.AttachementFilePath
                });
                SaveAttachmentListFiles(attachmentsList, resignationRequest.ResignationRequestCode.GetValueOrDefault(), (int)RequestType.Resignation, true);
            }
            // Mails the recipients returned by Add or Edit, which is the first approver or that
            // approver's delegator, using the ResignationRequest template.
            SendMail(resignationRequest, actionBy, lstMailAddresses, EmailTemplateCodes.ResignationRequest);
        }

        /// <summary>
        /// Inserts the request and its signature chain, then commits so the new code can be read
        /// back. After that it saves replacement structures, optionally opens a linked disclaimer
        /// request, sends a mobile notice for mobile-origin requests, and commits once more. It
        /// returns the mail recipients produced by the signature step.
        /// </summary>
        private List<EmployeeDto> Add(ResignationRequestDto model)
        {
            var entity = _mapper.Map<ResignationRequestDto, ResignationRequest>(model);
            _unitOfWork.ResignationRequestRepo.Add(entity);
            // isAdd is true, so the full chain is always built for a new request. userIdz receives
            // the users the mobile notice goes to.
            SaveResignationRequestSignatures(entity, true, out var lstMailAddresses, out var userIdz);

            var result = _unitOfWork.Commit();
            // Copied back after Commit so the replacement structures, the disclaimer request, the
            // notification, the attachment and the mail all use the saved code.
            model.ResignationRequestCode = entity.ResignationRequestCode;
            // Replacement structures are saved only when the first commit wrote rows and the list
            // is non-null and non-empty.
            if (result > 0 && model.ReplacementOrganizationStructures?.Any() == true)
            {
                result = result + SaveReplacementOrganizationStructure(model.ReplacementOrganizationStructures, model.ResignationRequestCode.GetValueOrDefault());
            }
            int addDisclaimerRequest = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ApplicationConfig.WFResignationAddDisclaimerRequest)));
            // The disclaimer request is created here only under the
            // AfterSubmittingResignationRequest setting, and only for Normal requests.
            // SaveResignationRequest must have set a disclaimer track code above 0.
            if (addDisclaimerRequest == (int)DisclaimerRequest.AfterSubmittingResignationRequest)
            {
                if (model.DisclaimerTrackCode > 0 && model.MainType == (byte)MainType.Normal)
                {
                    var disclaimerRequestDto = new DisclaimerRequestDto()
                    {
                        RequestCode = model.ResignationRequestCode ?? 0,
                        CreationDate = model.CreationDate,
                        DisclaimerTrackCode = model.DisclaimerTrackCode ?? 0,
                        EmployeeCode = model.EmployeeCode
                    };
                    _disclaimerRequestAppService.SaveDisclaimerRequest(disclaimerRequestDto, RequestType.Resignation);
                    _unitOfWork.Commit();
                }
            }

            // For mobile-origin requests, notifies the first-step signers with the
            // NewEmployeeRequest template. SignatureId comes from the repository's first-sign
            // lookup for the saved code.
            if (model.IsFromMobile)
            {
                var sigId = _unitOfWork.ResignationRequestSignatureRepo.GetSignatureIdForNotificationFirstSign(model.ResignationRequestCode ?? 0);
                var firebaseNotification = new FirebaseNotificationCommenDto()
                {
                    UserIdz = userIdz,
                    RequestType = (int)RequestType.Resignation,
                    MailingList = lstMailAddresses,
                    NotificationTemplateCode = (int)NotificationTemplateCode.NewEmployeeRequest,
                    FirebaseRequestDataDto = new FirebaseRequestDataDto()
                    {
                        RequestId = model.ResignationRequestCode ?? 0,
                        SignatureId = sigId,
                        RequestType = (int)RequestType.Resignation,
                        RequestStatus = (int)ApprovalStatus.Pending
                    }
                };
                SendFirebaseNotification(model, firebaseNotification);
            }
            _unitOfWork.Commit();

            return lstMailAddresses;

        }

        /// <summary>
        /// Updates the request and rebuilds signatures with isAdd false. New signatures are written
        /// only when the WFDeleteSignatureAndAddInRequestModified setting is on, but the first
        /// approver is always returned as the mail recipient.
        /// </summary>
        private List<EmployeeDto> Edit(ResignationRequestDto model)
        {

            var entity = _mapper.Map<ResignationRequestDto, ResignationRequest>(model);
            _unitOfWork.ResignationRequestRepo.Edit(entity);
            SaveResignationRequestSignatures(entity, false, out var lstMailAddresses, out _);

            var result = _unitOfWork.Commit();
            if (result > 0 && model.ReplacementOrganizationStructures?.Any() == true)
            {
                result = result + SaveReplacementOrganizationStructure(model.ReplacementOrganizationStructures, model.ResignationRequestCode.GetValueOrDefault());
            }
            return lstMailAddresses;
        }
        /// <summary>
        /// Stamps every item with the request code and the Resignation type, removes the rows
        /// stored for that pair, then adds the new list. The stored set is therefore replaced, not
        /// merged. It returns the count from its own commit.
        /// </summary>
        private int SaveReplacementOrganizationStructure(List<ReplacementOrganizationStructureDto> replacementOrganizationStructure, int requestCode)
        {
            replacementOrganizationStructure.ForEach(e =>
            {
                e.RequestCode = requestCode;
                e.RequestTypeCode = (int)RequestType.Resignation;
            });
            var lstEntity = _mapper.Map<List<ReplacementOrganizationStructure>>(replacementOrganizationStructure);
            _unitOfWork.ReplacementOrganizationStructureRepo.RemoveRange(requestCode, (int)RequestType.Resignation);
            _unitOfWork.ReplacementOrganizationStructureRepo.AddRange(lstEntity);
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Builds the rendered mail for a request. The template is picked by code and by the
        /// employee's LevelCode, with 0 when that is null. The body and optional message template
        /// are rendered with Razor from GetTemplateFields; the message template then has its HTML
        /// stripped. The subject may be extended with the employee's name.
        /// </summary>
        private EmailTemplateDto GetEmailTemplateForRequest(ResignationRequestDto resignationRequest, EmailTemplateCodes emailTemplateCodes, List<EmployeeDto> lstMailAddresses, int userCode)
        {
            var employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(resignationRequest.EmployeeCode, ApplicationContext.AppConfiguration.CurrentLanguage, 0); ;;
            var securityUser = _unitOfWork.SecurityUserRepo.GetById(userCode);
            // userCode is the acting user. Their linked employee, or the user when none is linked,
            // becomes the signatory in the template fields.
            var currentEmployee = _unitOfWork.EmployeeRepo.GetById(securityUser.EmployeeCode.GetValueOrDefault());

            var emailTemplate = _unitOfWork.WfCommenRepo.GetEmailTemplate((int)emailTemplateCodes, employee.LevelCode ?? 0, null);
            var emailTemplateDto = _mapper.Map<EmailTemplateDto>(emailTemplate);
            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestType.Resignation);
            var requestTypeDto = _mapper.Map<WfRequestTypeDto>(requestType);

            var _requestSignatureRedirectionLink = GetSignatureLink(requestTypeDto, resignationRequest.ResignationRequestCode.GetValueOrDefault());

            var model = GetTemplateFields(_requestSignatureRedirectionLink, resignationRequest, lstMailAddresses, employee, securityUser, currentEmployee);

            emailTemplateDto.Body = emailTemplateDto.Body.RazorParse(model);

            if (!string.IsNullOrEmpty(emailTemplateDto.MessageTemplate))
            {
                emailTemplateDto.MessageTemplate = emailTemplateDto.MessageTemplate.RazorParse(model);
                emailTemplateDto.MessageTemplate = emailTemplateDto.MessageTemplate.HTMLStripper();
            }
            if (emailTemplateDto.SubjectAppendCode != null)
            {
                string suffix = string.Empty;
                // Only the two employee-name codes produce text. Any other SubjectAppendCode still
                // appends a single space. For example, EmployeeNameEn turns the subject into the
                // subject, a space, and the English_Name.
                switch ((SubjectAppendItems)emailTemplateDto.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.EmployeeNameAr:
                        suffix = employee.Arabic_Name;
                        break;
                    case SubjectAppendItems.EmployeeNameEn:
                        suffix = employee.English_Name;
                        break;
                }
                emailTemplateDto.Subject = emailTemplateDto.Subject + " " + suffix;
            }
            return emailTemplateDto;
        }


        /// <summary>
        /// Sends mail only when SendMailData.IsSendMail is set. Under IsGeneralPassword, every
        /// recipient's EMail in the passed list is overwritten with the AlternateReceiveEmail
        /// parameter before sending, so the caller's list objects are changed. The mail always uses
        /// the DepartmentResponseOnRequest template.
        /// </summary>
        private void CheckSendMail(ResignationRequestDto model, List<EmployeeDto> lstMailAddresses, EmailTemplateCodes emailTemplateCode, int actionBy)
        {
            if (SendMailData.IsSendMail)
            {
                if (SendMailData.IsGeneralPassword)
                {
                    var alternateReceiveEmail = Convert.ToString(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ApplicationConfig.AlternateReceiveEmail)));
                    lstMailAddresses.ForEach(x => x.EMail = alternateReceiveEmail);
                }

                SendMail(model, actionBy, lstMailAddresses, EmailTemplateCodes.DepartmentResponseOnRequest);
            }
        }

        /// <summary>
        /// Renders the template for the acting user and passes it to the base SendRequestMail. The
        /// request id is widened to long and falls back to 0 when no code is set.
        /// </summary>
        private void SendMail(ResignationRequestDto resignationRequest, int actionBy, List<EmployeeDto> lstMailAddresses, EmailTemplateCodes emailTemplateCodes)
        {
            var model = new SendCommonMailDto
            {
                EmailTemplateDto = GetEmailTemplateForRequest(resignationRequest, emailTemplateCodes, lstMailAddresses, actionBy),
                ActionBy = actionBy,
                lstMailAddresses = lstMailAddresses,
                RequestId = (long)resignationRequest.ResignationRequestCode.GetValueOrDefault(),
                TrackCode = resignationRequest.TrackCode,
                RequestTypeId = (int)RequestType.Resignation
            };
            SendRequestMail(model);
        }

        /// <summary>
        /// Runs the checks in order and stops at the first one that throws: terms and conditions,
        /// closing period, own-employee rule, edit eligibility, notice period, vacation overlap,
        /// duplicates, pending or same-month requests, mandatory attachment, and track validity. It
        /// returns true only when every check passes.
        /// </summary>
        public async Task<bool> ValidateResignationRequest(ResignationRequestDto resignationRequest)
        {
            await ValidateTermsAndConditions(resignationRequest);

            ValidateClosingRequest((int)RequestType.Resignation, resignationRequest.ResignationDate, resignationRequest.CreatedBy);
            CheckOnlyEmployeeAddResignationRequest(resignationRequest);
            // On edit, the stored request must still have no approved or rejected signature, must
            // be Normal, and must be edited by the user who created it.
            if (resignationRequest.ResignationRequestCode != null)
            {

                var entity = _unitOfWork.ResignationRequestRepo.GetDetails(resignationRequest.ResignationRequestCode.GetValueOrDefault());
                if (entity.ResignationRequestSignatures.Any(s => s.Approved == (int)ApprovalStatus.Approved || s.Approved == (int)ApprovalStatus.Rejected)
                || entity.MainType != (byte)MainType.Normal
                || entity.CreatedBy != resignationRequest.ModifiedBy)
                {

                    throw new CustomException(WorkflowCommonRes.MsgCantEditRequestHaveAction);
                }
            }
            // Users holding the ResignationRequestWithinTwentyDaysAfterJoining privilege skip the
            // notice-period check entirely.
            bool hasAuthor = _unitOfWork.WfCommenRepo.CheckAuthorization(resignationRequest.CreatedBy, (int)Privilege.ResignationRequestWithinTwentyDaysAfterJoining);
            if (!hasAuthor)
                CheckResignationRequestDay(resignationRequest);
            // The resignation date is passed as both the start and the end, so only a vacation
            // covering that single day conflicts.
            var isEmpHaveVacationRequest = _unitOfWork.CombinedVacationRequestRepo.CheckEmpHaveVacationRequestInDate(resignationRequest.ResignationDate, resignationRequest.ResignationDate, resignationRequest.EmployeeCode);
            if (isEmpHaveVacationRequest)
            {

                throw new CustomException(WorkflowCommonRes.MsgHaveConflictWithVacation);
            }
            var entiyResignationRequest = _mapper.Map<ResignationRequestDto, ResignationRequest>(resignationRequest);
            if (_unitOfWork.ResignationRequestRepo.CheckDuplicateResignationRequest(entiyResignationRequest) > 0)
            {
                throw new CustomException(AdministrativeRequestsRes.MsgEmployeeHaveOverlappedRequests);
            }
            var pendingRequest = _unitOfWork.ResignationRequestRepo.CheckHavePendeningReqest(entiyResignationRequest);
            var havePriviousRequest = _unitOfWork.ResignationRequestRepo.CheckLastRequestInCurrentMonth(entiyResignationRequest);
            // The single | evaluates both repository checks before testing. Either a pending
            // request or a request earlier in the current month blocks the save.
            if (pendingRequest > 0 | havePriviousRequest)
            {
                throw new CustomException(AdministrativeRequestsRes.MsgEmployeeHaveResignationRequests);
            }
            // An attachment path is required only when the WFAttachmentMandatory parameter
            // converts to true.
            if (Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ApplicationConfig.WFAttachmentMandatory))) && string.IsNullOrEmpty(resignationRequest.AttachementFilePath))
            {
                throw new CustomException(WorkflowCommonRes.AttachmentMandatory);
            }
            if (!_unitOfWork.WfEmployeeTrackRepo.CheckIsValidTrack(resignationRequest.EmployeeCode, (int)RequestType.Resignation, resignationRequest.TrackCode))
            {
                throw new CustomException(WorkflowCommonRes.MsgTrackNotValidWithRequestType);
            }
            return true;
        }

        /// <summary>
        /// When the WfOnlyEmployeeAddResignationRequest setting is on, the acting user (ModifiedBy
        /// on edit, CreatedBy on create) must be linked to the same employee as the request. A user
        /// with no linked employee gives a null code, which never equals the request's employee
        /// code, so that user is refused.
        /// </summary>
        private void CheckOnlyEmployeeAddResignationRequest(ResignationRequestDto resignationRequest)
        {
            bool onlyEmployeeAddResignationRequest = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ApplicationConfig.WfOnlyEmployeeAddResignationRequest)));
            int userId = 0;
            if (resignationRequest.ResignationRequestCode != null)
            {
                userId = resignationRequest.ModifiedBy.GetValueOrDefault();
            }
            else
            {
                userId = resignationRequest.CreatedBy;
            }
            int? employeeCode = _unitOfWork.SecurityUserRepo.GetEmployeeCodeByUserId(userId);
            if (onlyEmployeeAddResignationRequest)
            {
                if (!(employeeCode == resignationRequest.EmployeeCode))
                {
                    throw new CustomException(WorkflowCommonRes.MsgCanNotAddRequestForAnotherEmployee);
                }
            }
        }


        /// <summary>
        /// Enforces how far ahead the resignation date must be. The required day count comes from a
        /// parameter chosen by the employee's nationality type. With a required count of 30, a
        /// resignation date 20 days after today gives TotalDays 20, which is less than 30, so it
        /// throws. Dates are compared without their time parts.
        /// </summary>
        private void CheckResignationRequestDay(ResignationRequestDto resignationRequest)
        {
            var resignationDate = resignationRequest.ResignationDate.Date;
            var currentDate = DateTime.Now.Date;
            int dayNum = 7;
            int mustReqBeforedayNum = 0;
            var nationalityType = _unitOfWork.EmployeeRepo.GetNationalityTypeForEmp(resignationRequest.EmployeeCode);
            if (nationalityType == (int)NationalityTypes.Citizens)
            {
                mustReqBeforedayNum = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ApplicationConfig.WFMustRequestBeforeDays)));
            }
            else
            {
                mustReqBeforedayNum = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ApplicationConfig.WFMustRequestBeforeDaysforeignUser)));
            }
            // A count of 0 or less switches to the shared date-window rule instead, passing the
            // fixed dayNum of 7.
            if (mustReqBeforedayNum > 0)
            {
                var TotalDays = (resignationDate - currentDate).TotalDays;
                if (mustReqBeforedayNum > TotalDays)
                {
                    throw new CustomException(string.Format(AdministrativeRequestsRes.MsgResignationDateShouldBeBeforDays, mustReqBeforedayNum));
                }
            }
            else
            {
                if (!_unitOfWork.WfCommenRepo.RequestDateIsValid(resignationDate, currentDate, dayNum,
                    out var minDate, out var maxDate))
                {
                    // The window check reports which bound was broken. A set minDate yields the
                    // "submit before" message, otherwise maxDate yields the "submit after"
                    // message, both formatted dd/MM/yyyy.
                    if (minDate != null)
                    {
                        throw new CustomException(string.Format(WorkflowCommonRes.MsgRequestMustBeSubmittedBeforeDate, minDate.GetValueOrDefault().ToString("dd/MM/yyyy")));
                    }
                    else
                    {
                        throw new CustomException(string.Format(WorkflowCommonRes.MsgRequestMustBeSubmittedAfterDate, maxDate.GetValueOrDefault().ToString("dd/MM/yyyy")));
                    }
                }
            }

        }
        /// <summary>
        /// Builds the approver chain from the request's track, leaving out Level-type steps. The
        /// first remaining step, or its delegator, is the creator-turn signer and the only mail
        /// recipient. Later steps are resolved to users and appended as NotCreator signatures. The
        /// chain is built only when adding or when the delete-and-re-add setting is on. The return
        /// value is the same list as lstMailAddresses.
        /// </summary>
        public List<EmployeeDto> SaveResignationRequestSignatures(ResignationRequest entity, bool isAdd, out List<EmployeeDto> lstMailAddresses, out List<int> userIdz)
        {
            bool deleteSign = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ApplicationConfig.WFDeleteSignatureAndAddInRequestModified)));
            lstMailAddresses = new List<EmployeeDto>();
            int? empCode = entity.EmployeeCode;
            userIdz = new List<int>();
            var track = _unitOfWork.TrackRepo.GetById(entity.TrackCode);
            var resignationRequestSignatures = new List<ResignationRequestSignature>();
            int steps = 0;
            // First() throws InvalidOperationException when the track has no step other than
            // Level-type ones.
            var trackDetail = track.WfTrackDetails
                                .Where(p => p.UserTypeId != (int)WFUserType.Level)
                                .OrderBy(p => p.StepNumber).First();

            int? employeeType = 0;
            employeeType = _unitOfWork.EmployeeRepo.GetEmployeeType(entity.EmployeeCode, trackDetail.UserTypeId, trackDetail.UserId);
            var currentEmployee = GetEmployeeByUserType(employeeType, trackDetail.UserTypeId, trackDetail.UserId);
            if (currentEmployee == null || currentEmployee.UserId == 0)
            {
                throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(trackDetail.UserTypeId)));
            }

            // Looks up a delegation for the first approver that is valid on the request's creation
            // date. When one exists, the delegator replaces that approver as both the signer and
            // the mail recipient.
            var delegatorEmployee = MapFromEmpDelegation(_unitOfWork.EmployeeDelegationRepo.GetDelegatorUserId(entity.CreationDate,
                currentEmployee.EmployeeCode, RequestType.Resignation, empCode));

            if (delegatorEmployee != null && delegatorEmployee.UserId == 0)
                throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(trackDetail.UserTypeId)));

            // Active is compared through its text form, so a value that renders as "0" marks the
            // user inactive.
            if (delegatorEmployee != null && $"{delegatorEmployee.Active}" == "0")
                throw new CustomException(string.Format(ValidationMessageRes.MsgUserDelegatorNotActive, GetUserName(delegatorEmployee.UserId), GetUserTypeName(trackDetail.UserTypeId)));

            if ($"{currentEmployee.Active}" == "0")
                throw new CustomException(string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(currentEmployee.UserId), GetUserTypeName(trackDetail.UserTypeId)));

            // Only the first signer is mailed here; later approvers are not added to the list.
            lstMailAddresses.Add(delegatorEmployee ?? currentEmployee);

            if (isAdd || deleteSign)
            {
                int currentUserCode = delegatorEmployee?.UserId ?? currentEmployee.UserId;
                resignationRequestSignatures.Add(new ResignationRequestSignature
                {
                    UserCode = currentUserCode,
                    StepNumber = trackDetail.StepNumber,
                    Turn = (int)Turn.RequestCreator,
                    Approved = (int)ApprovalStatus.Pending,
                    ResignationRequestCode = entity.ResignationRequestCode,
                    UserTypeCode = trackDetail.UserTypeId
                });

                var trackSteps = track.WfTrackDetails
                                .Where(p => p.StepNumber > trackDetail.StepNumber && p.UserTypeId != (int)WFUserType.Level)
                                .OrderBy(x => x.StepNumber).ToList();

                // Each step that is dropped increments steps, so later step numbers close the gap.
                // With steps 1 to 4 where step 2 is skippable and has no user, step 3 is saved as
                // 2 and step 4 as 3.
                foreach (var trackStep in trackSteps)
                {
                    int? otherEmployeeType = 0;
                    otherEmployeeType = _unitOfWork.EmployeeRepo.GetEmployeeType(entity.EmployeeCode, trackStep.UserTypeId, trackStep.UserId);
                    var otherUser = GetEmployeeByUserType(otherEmployeeType, trackStep.UserTypeId, trackStep.UserId);
                    // A step with no resolved user, or an inactive one, throws unless the step is
                    // Skippable; a skippable step is dropped.
                    if ((otherUser == null || otherUser.UserId == 0) && !trackStep.Skippable)
                    {
                        throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(trackStep.UserTypeId)));
                    }
                    if (otherUser != null && otherUser.Active == 0)
                    {
                        if (!trackStep.Skippable)
                        {
                            throw new CustomException(string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(otherUser.UserId), GetUserTypeName(trackStep.UserTypeId)));
                        }
                        else
                        {
                            otherUser = null;
                        }
                    }
                    if (otherUser != null)
                    {
                        // With IgnoreDuplicateUser on, a user who already holds a signature in
                        // this chain is not added again, and that step counts as dropped.
                        if (!(track.IgnoreDuplicateUser && resignationRequestSignatures.Any(x => x.UserCode == otherUser.UserId)))
                        {
                            resignationRequestSignatures.Add(new ResignationRequestSignature
                            {
                                UserCode = otherUser.UserId,
                                StepNumber = trackStep.StepNumber - steps,
                                Approved = (int)ApprovalStatus.Pending,
                                Turn = (int)Turn.NotCreator,
                                ResignationRequestCode = entity.ResignationRequestCode,
                                UserTypeCode = trackStep.UserTypeId
                            });
                            continue;
                        }
                    }
                    ++steps;
                }
            }
            // When no signatures were built, as in an edit without re-adding, nothing is saved and
            // userIdz stays empty.
            if (resignationRequestSignatures.Any())
            {
                entity.ResignationRequestSignatures = resignationRequestSignatures;
                this._unitOfWork.ResignationRequestRepo.SaveRequestSignatures(entity);

                // Ordered tracks notify only the step-1 signers, while other tracks notify every
                // distinct signer.
                userIdz = resignationRequestSignatures
                // For Serial Tracks
                    .WhereIf(track.IsOrdered, p => p.StepNumber == 1)
                    .Select(x => x.UserCode).Distinct().ToList();
            }
            return lstMailAddresses;
        }

        /// <summary>
        /// Cancels an approved request by inserting a new Canceled-type copy that starts its own
        /// approval chain, and marks the original as canceled. Only the creator may do this, only
        /// on an approved Normal request, and only when no cancel track already exists. All failing
        /// cases throw the same not-exist error as a missing request.
        /// </summary>
        public void CancelRequest(int id, int actionBy, DateTime actionDate)
        {
            _unitOfWork.LogData = LogData;
            List<EmployeeDto> emailsList;
            var request = _unitOfWork.ResignationRequestRepo.GetWithOutSigById(id);
            if (request == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }

            var isHaveTrackCanceled = _unitOfWork.ResignationRequestRepo.TrackCanceledExist(id);
            if (request.DepartmentApproval != (int)ApprovalStatus.Approved || request.MainType != (int)MainType.Normal
                || request.CreatedBy != actionBy
                || isHaveTrackCanceled)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);

            }

            var requestDto = _mapper.Map<ResignationRequestDto>(request);
            // Clears the request code, so the mapped entity is added as a new row rather than
            // updating the original.
            var requestEntity = ResetCancelRequest(requestDto, id, actionBy, actionDate);

            _unitOfWork.ResignationRequestRepo.Add(requestEntity);
            _unitOfWork.ResignationRequestRepo.SetBaseRequestCanceled(id);
            // isAdd is true, so the canceled copy always receives a full chain, even when the
            // delete-and-re-add setting is off.
            SaveResignationRequestSignatures(requestEntity, true, out emailsList, out var userIdz);

            _unitOfWork.Commit();
            var cancelRequestResignationDto = _mapper.Map<ResignationRequestDto>(requestEntity);


            // Mail and the mobile notice go out only after the commit succeeds.
            CheckSendMail(cancelRequestResignationDto, emailsList, EmailTemplateCodes.DepartmentResponseOnRequest, actionBy);

            if (cancelRequestResignationDto.IsFromMobile)
            {
                SendNotification(cancelRequestResignationDto, emailsList, userIdz);
            }
        }

        /// <summary>
        /// Sends the CancelRequest mobile notice to the given users, with the request shown as
        /// pending and the signature id taken from the repository's first-sign lookup.
        /// </summary>
        public void SendNotification(ResignationRequestDto permissionDto, List<EmployeeDto> lstMailAddresses, List<int> userIdz)
        {
            var sigId = _unitOfWork.ResignationRequestSignatureRepo.GetSignatureIdForNotificationFirstSign(permissionDto.ResignationRequestCode ?? 0);
            var firebaseNotification = new FirebaseNotificationCommenDto()
            {
                UserIdz = userIdz,
                RequestType = (int)RequestType.Resignation,
                MailingList = lstMailAddresses,
                NotificationTemplateCode = (int)NotificationTemplateCode.CancelRequest,
                FirebaseRequestDataDto = new FirebaseRequestDataDto()
                {
                    RequestId = permissionDto.ResignationRequestCode ?? 0,
                    SignatureId = sigId,
                    RequestType = (int)RequestType.Resignation,
                    RequestStatus = (int)ApprovalStatus.Pending
                }
            };

            SendFirebaseNotification(permissionDto, firebaseNotification);
        }

        /// <summary>
        /// Changes the passed DTO in place. It becomes a new, open, Canceled request that points to
        /// the original through CancelRequestNumber, is created by actionBy on actionDate with its
        /// Hijri date, and has both approvals pending.
        /// </summary>
        private ResignationRequest ResetCancelRequest(ResignationRequestDto dto, int id,
            int actionBy, DateTime actionDate)
        {
            dto.ResignationRequestCode = null;
            dto.MainType = (byte)MainType.Canceled;
            dto.Closed = false;
            dto.CancelRequestNumber = id;
            dto.CreationDate = actionDate;
            dto.CreationDateHijri = DateUtilities.ConvertDateToHijri(actionDate);
            dto.CreatedBy = actionBy;
            dto.DepartmentApproval = (int)ApprovalStatus.Pending;
            dto.HRApproval = (int)ApprovalStatus.Pending;
            return _mapper.Map<ResignationRequest>(dto);
        }

        /// <summary>
        /// Does nothing when the request has no attachment path. With the WFWorkedAzure setting, it
        /// deletes the request's whole storage folder, named by the workflow folder, the code
        /// padded to seven digits (42 becomes 0000042) and the request type number padded to three.
        /// Otherwise it deletes only the named local file, and only if it exists.
        /// </summary>
        private async Task RemoveAttachment(ResignationRequest entity)
        {
            ResignationRequestDto requestDto = _mapper.Map<ResignationRequestDto>(entity);
            if (!string.IsNullOrEmpty(requestDto.AttachementFilePath))
            {
                if (Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ApplicationConfig.WFWorkedAzure))))
                {
                    string workFlowFolder = (ApplicationContext.AppConfiguration.WorkFlowFolder) ?? "";
                    string reqCode = (requestDto.ResignationRequestCode).GetValueOrDefault().ToString("0000000");
                    AzureStorageManagement azure = new AzureStorageManagement(AzureServicePlanEnum.Plan1,
                                                                              workFlowFolder, reqCode, ((int)RequestType.Resignation).ToString("000"));
                    await azure.DeleteFolder();
                }
                else
                {
                    var localStorageManagement = new LocalStorageManagement();
                    var path = Path.Combine(localStorageManagement.GetWorkFlowPathAttachment((double)requestDto.ResignationRequestCode.GetValueOrDefault(), RequestType.Resignation), requestDto.AttachementFilePath);
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the mobile template for this request, then hands the completed notice to the base
        /// class's one-argument overload.
        /// </summary>
        private void SendFirebaseNotification(ResignationRequestDto requestDto, FirebaseNotificationCommenDto firebaseNotification)
        {
            firebaseNotification.MobileNotificationTemplate = GetNotificationTemplateForRequest(requestDto, firebaseNotification);
            SendFirebaseNotification(firebaseNotification);
        }

        /// <summary>
        /// Renders both the English and Arabic bodies of the notification template chosen by
        /// template code and request type. Unlike mail, the signatory here is the request's
        /// creator, taken from CreatedBy, not the acting user.
        /// </summary>
        private MobileNotificationTemplateDto GetNotificationTemplateForRequest(ResignationRequestDto requestDto, FirebaseNotificationCommenDto firebaseNotification)
        {
            _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)WFUserType.Direct,
                firebaseNotification.CurrentUserCode);
            var securityUser = _unitOfWork.SecurityUserRepo.GetById(requestDto.CreatedBy);
            var currentEmployee = _unitOfWork.EmployeeRepo.GetById(securityUser.EmployeeCode.GetValueOrDefault());

            var employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(requestDto.EmployeeCode, ApplicationContext.AppConfiguration.CurrentLanguage, 0);

            var notificationTemplate = _unitOfWork.WfCommenRepo.GetTemplateByNotificationTypeForRequest(
                firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);
            var mobileNotificationTemplateDto = _mapper.Map<MobileNotificationTemplateDto>(notificationTemplate);
            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestType.Resignation);
            var requestTypeDto = _mapper.Map<WfRequestTypeDto>(requestType);

            var _requestSignatureRedirectionLink = GetSignatureLink(requestTypeDto, requestDto.ResignationRequestCode.GetValueOrDefault());

            var model = GetTemplateFields(_requestSignatureRedirectionLink, requestDto, firebaseNotification.MailingList, employee, securityUser, currentEmployee);

            mobileNotificationTemplateDto.Body = mobileNotificationTemplateDto.Body.RazorParse(model);
            mobileNotificationTemplateDto.Arabic_Body = mobileNotificationTemplateDto.Arabic_Body.RazorParse(model);

            return mobileNotificationTemplateDto;
        }

        /// <summary>
        /// Chooses receiver names from the recipient count. More than one recipient gives a fixed
        /// Arabic and English group label, exactly one gives that recipient's names, and none gives
        /// empty strings. The signatory is the linked employee when given, otherwise the security
        /// user. The resignation date is formatted yyyy-MM-dd.
        /// </summary>
        private static ResignationRequestFields GetTemplateFields(string signatureLink, ResignationRequestDto resignationRequest, List<EmployeeDto> lstMailAddresses, EmployeeInfo employee, SecurityUser securityUser, Employee currentEmployee)
        {
            string _receiverUserNameAr, _receiverUserNameEn;
            if (lstMailAddresses.Count > 1)
            {
                _receiverUserNameAr = "جميعاً";
                _receiverUserNameEn = "All";
            }
            else if (lstMailAddresses.Count == 1)
            {
                _receiverUserNameAr = lstMailAddresses[0].Arabic_Name;
                _receiverUserNameEn = lstMailAddresses[0].English_Name;
            }
            else
            {
                _receiverUserNameAr = string.Empty;
                _receiverUserNameEn = string.Empty;
            }
            var model = new ResignationRequestFields
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                PositionName = employee.PositionName,
                PositionNameAr = employee.PositionNameAr,
                SignatoryName = currentEmployee != null ? currentEmployee.Name : securityUser.Name,
                SignatoryNameAr = currentEmployee != null ? currentEmployee.ArabicName : securityUser.Arabic_Name,
       
                ResignationDate = resignationRequest.ResignationDate.ToString("yyyy-MM-dd"),
                ReceiverUserNameAr = _receiverUserNameAr,
                ReceiverUserNameEn = _receiverUserNameEn,
                SignatureLink = signatureLink
            };
            return model;
        }

        /// <summary>
        /// Blocks a request whose terms-and-conditions flag is unread only when the Resignation
        /// request type has a terms file name in at least one language. With no file names
        /// configured, an unread flag is accepted.
        /// </summary>
        private async Task ValidateTermsAndConditions(ResignationRequestDto resignationRequest)
        {
            if (!resignationRequest.IsTermsAndConditionsRead)
            {
                var request = await _unitOfWork.RequestTypeRepo.GetById((int)RequestType.Resignation);
                var termsAndConditionsFileNameAr = request.TermsAndConditionsFileNameAr;
                var termsAndConditionsFileNameEn = request.TermsAndConditionsFileNameEn;
                if (!string.IsNullOrEmpty(termsAndConditionsFileNameAr) || !string.IsNullOrEmpty(termsAndConditionsFileNameEn))
                {
                    throw new CustomException(WorkflowCommonRes.TermsAndConditionsReadRequired);
                }
            }
        }
    }
}
