/*
 * Serves health certificate workflow requests: it lists, loads, saves, edits and removes them, and
 * it lists the employees in health-certificate positions together with their health card dates and
 * expiry status. Saving and editing go through the base class, which builds the entity; the
 * service then hands it to the repository and commits the shared unit of work. Attachments and
 * emails are handled only after that commit, once the request code is known. Names and labels are
 * chosen by AppConfiguration.CurrentLanguage. Dates are shown as yyyy-MM-dd, with Hijri text added
 * when the WFShowHijriDate configuration flag is on.
 */
using AutoMapper;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using Microsoft.EntityFrameworkCore;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Resource;
using Models.Workflow.BasicData.Dto;
using Models.Workflow.Resource;
using SST.Dapper;
using SST.Exceptions;
using SST.ExtensionMethods;
using SST.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace BLL.Workflow.AppServices.AdministrativeRequests
{
    /// <summary>
    /// Extends the shared master-request service with the health certificate parts. Common work
    /// such as building entities, removing them, saving attachments and sending email goes through
    /// base members, while the health-certificate detail rows go through
    /// HealthCertificateRequestRepo.
    /// </summary>
    public class HealthCertificateRequestAppService : MasterRequestsAppService, _IAppServices.IHealthCertificateRequestAppService
    {
        /// <summary>
        /// Type code that picks which employees are kept. When the requested type equals this
        /// value, employees who already have a health card are kept; any other type code keeps
        /// employees who have none.
        /// </summary>
        private const int NewHealthCertificateTypeCode = 1;

        /// <summary>
        /// The same mapper and unit of work are also passed to the base constructor, so both layers
        /// work on one unit of work and one Commit covers changes made by either layer.
        /// </summary>
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public HealthCertificateRequestAppService(IUnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// Returns one page of health certificate requests for the grid. The search DTO is mapped
        /// to a repository model, and the query is projected in a single pass into localized grid
        /// rows.
        /// </summary>
        public PagingResult<HealthCertificateRequestGridDto> GetAll(RequestSearchDto search)
        {
            // Overwrites whatever request type the caller sent, and this also changes the caller's
            // search object. Because of this the grid can only show health certificate requests.
            search.SrchRequestType = (int)RequestType.HealthCertificate;
            RequestSearchModel entity = _mapper.Map<RequestSearchModel>(search);
            
            // Reads the per-type DisplayUserName flag through a raw Dapper query on the branch
            // connection. FirstOrDefault yields 0 when no row exists. With 0, the pending user is
            // shown by the linked employee's name when there is one, and by the security user's
            // own name otherwise.
            byte displayUserName = DapperDataLayer.Query<byte>(ConnectionManager.BranchConnectionString,
                $"SELECT DisplayUserName  FROM WF_RequestType WHERE RequestTypeId={(int)RequestType.HealthCertificate}", null).FirstOrDefault();
            
            // AsSingleQuery makes EF Core load the navigations this query uses in one SQL
            // statement instead of split queries, so the projection below reads consistent related
            // rows.
            var masterQuery = _unitOfWork.HealthCertificateRequestRepo.GetAll(entity).AsSingleQuery();
            
            // HaveAnyApproval is true when any signature has Approved equal to 1 or 2.
            // UserPendingName is filled only while DepartmentApproval equals NoReplay: it takes
            // the first signature with Turn 0 and Approved 0, and an empty string is used
            // otherwise. IsEdit is true only when the creator equals SrchUserId.
            var result = masterQuery.Select(p => new HealthCertificateRequestGridDto
            {
                MasterRequestCode = p.MasterRequestCode,
                EmployeeCode = p.EmployeeCode,
                EmployeeName = (AppConfiguration.CurrentLanguage == Languages.Arabic ? p.EmployeeCodeNavigation.ArabicName : p.EmployeeCodeNavigation.Name), 
                HealthCertificateTypeName = (AppConfiguration.CurrentLanguage == Languages.Arabic ? p.HealthCertificateRequestNavigations.HealthCertificateTypeCodeNavigation.Arabic_Name : p.HealthCertificateRequestNavigations.HealthCertificateTypeCodeNavigation.Name),
                HealthCertificateTypeCode = p.HealthCertificateRequestNavigations.HealthCertificateTypeCodeNavigation.HealthCertificateTypeCode,
                CreatedBy = p.CreatedBy,
                CreationDate = p.CreationDate,
                ModifiedBy = p.ModifiedBy,
                ModificationDate = p.ModificationDate,
                Canceled = p.Canceled,
                RequestDate = p.RequestDate,
                HaveAnyApproval = p.WfMasterRequestsSignatures.Any(s => s.Approved == 1 || s.Approved == 2),
                DepartmentApproval = p.DepartmentApproval,
                MainType = p.MainType,
                DepartmentApprovalName = AppConfiguration.CurrentLanguage == Languages.Arabic ? p.WfRequestStatus.RequestStatusName : p.WfRequestStatus.RequestStatusNameEn,
                Notes = p.Notes,
                TrackCanceledExist = _unitOfWork.MasterRequestRepo.TrackCanceledExist(p.MasterRequestCode),
                SectionName = AppConfiguration.CurrentLanguage == Languages.Arabic ? p.EmployeeCodeNavigation.SectionCodeNavigation.ArabicName : p.EmployeeCodeNavigation.SectionCodeNavigation.Name,
                UserPendingName = p.DepartmentApproval != (short)DepartmentApprovalStatus.NoReplay ? string.Empty : p.WfMasterRequestsSignatures.Where(w => w.Turn == 0 && w.Approved == 0).Select(m => AppConfiguration.CurrentLanguage == Languages.Arabic ? ((displayUserName == 0) && m.UserCodeNavigation.EmployeeCodeNavigation != null ? m.UserCodeNavigation.EmployeeCodeNavigation.ArabicName : m.UserCodeNavigation.Arabic_Name) : ((displayUserName == 0) && m.UserCodeNavigation.EmployeeCodeNavigation != null ? m.UserCodeNavigation.EmployeeCodeNavigation.Name : m.UserCodeNavigation.Name)).FirstOrDefault(),
                IsEdit = p.CreatedBy == search.SrchUserId ? true : false
            }).ToPagingResult(search.PagingRequest);

            // When Count is zero, a freshly constructed PagingResult is returned instead of the
            // one produced by the query.
            return result.Count == 0 ? new PagingResult<HealthCertificateRequestGridDto>() : result;
        }
        /// <summary>
        /// Loads one request with its details and builds a display DTO. It throws NotExistException
        /// when the id is unknown. It looks up the employee's position, section and department by
        /// their codes, maps the entity, and copies the parent's details in when needed. The rows
        /// it returns carry localized names and formatted date strings.
        /// </summary>
        public async Task<WfMasterRequestDto> GetDetails(int id)
        {
            var entity = _unitOfWork.HealthCertificateRequestRepo.GetDetails(id);

            if (entity == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }

            var position = _unitOfWork.WfCommenRepo.GetPositionByCode(entity.EmployeeCodeNavigation.PositionCode);
            var section = _unitOfWork.WfCommenRepo.GetSection(entity.EmployeeCodeNavigation.SectionCode);
            var department = _unitOfWork.WfCommenRepo.GetDepartmentByCode(entity.EmployeeCodeNavigation.DepartmentCode);

            WfMasterRequestDto emails = _mapper.Map<WfMasterRequestDto>(entity);

            // This must run before HealthCertificateRequestNavigations is read below. When
            // MainType is above zero, the details are taken from the parent request, and without
            // this step that navigation would be the request's own one.
            UpdateCancelRequestBusiness(emails);

            bool isArabic = AppConfiguration.CurrentLanguage == Languages.Arabic;
            // The flag read here is used in all six FormatDate calls below. With it off, only the
            // Gregorian part of each date is shown.
            bool showHijriDate = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFShowHijriDate")));
            var outPut = new WfMasterRequestDto()
            {
                EmployeeCode = emails.EmployeeCode,
                EmployeeFullName = isArabic ? emails.EmployeeCodeNavigation.Arabic_Name : emails.EmployeeCodeNavigation.Name,
                HaveAnyApproval = emails.WfMasterRequestsSignatures.Any(s => s.Approved == (byte)ItemRequestStatus.Approved || s.Approved == (byte)ItemRequestStatus.Reject),
                PositionName = AppConfiguration.CurrentLanguage == Languages.Arabic ? position.ArabicName : position.Name,
                SectionName = AppConfiguration.CurrentLanguage == Languages.Arabic ? section.ArabicName : section.Name,
                DepartmentName = AppConfiguration.CurrentLanguage == Languages.Arabic ? department.ArabicName : department.Name,
                DepartmentApprovalName = isArabic ? emails.WfRequestStatus.RequestStatusName : emails.WfRequestStatus.RequestStatusNameEn,
                UserPendingName = emails.DepartmentApproval != (short)DepartmentApprovalStatus.NoReplay ? string.Empty : emails.WfMasterRequestsSignatures.Where(w => w.Turn == 0 && w.Approved == 0).Select(m => isArabic ? m.UserCodeNavigation.EmployeeCodeNavigation.Arabic_Name : m.UserCodeNavigation.EmployeeCodeNavigation.Name).FirstOrDefault(),
                RequestDate = emails.RequestDate,
                RequestDateHijri = emails.RequestDateHijri,
                MasterRequestCode = emails.MasterRequestCode,
                TrackCode = emails.TrackCode,
                CreationDate = emails.CreationDate,
                CreationDateHijri = emails.CreationDateHijri,
                Notes = emails.Notes,
                DepartmentApproval = emails.DepartmentApproval,
                Canceled = emails.Canceled.GetValueOrDefault(),
                MainType = emails.MainType,
                CreatedByUser = isArabic ? emails.CreatedByNavigation.Arabic_Name : emails.CreatedByNavigation.Name,
                CreatedBy = emails.CreatedBy,
                FileName = emails.FileName,
                HealthCertificateRequestNavigations = new HealthCertificateRequestDto()
                {
                    HealthCertificateTypeNameStr = (AppConfiguration.CurrentLanguage == Languages.Arabic ? emails.HealthCertificateRequestNavigations.HealthCertificateTypeCodeNavigation.Arabic_Name : emails.HealthCertificateRequestNavigations.HealthCertificateTypeCodeNavigation.Name),
                    CardNumber = emails.HealthCertificateRequestNavigations.CardNumber,
                    HealthCertificateTypeCode = emails.HealthCertificateRequestNavigations.HealthCertificateTypeCode,
                    IssueDateStr = FormatDate(emails.HealthCertificateRequestNavigations.IssueDate, emails.HealthCertificateRequestNavigations.IssueDateHijri, showHijriDate),
                    ExpireDateStr = FormatDate(emails.HealthCertificateRequestNavigations.ExpireDate, emails.HealthCertificateRequestNavigations.ExpireDateHijri, showHijriDate),
                    EndTrainingDateStr = FormatDate(emails.HealthCertificateRequestNavigations.EndTrainingDate, emails.HealthCertificateRequestNavigations.EndTrainingDateHijri, showHijriDate),
                    IssuePlace = emails.HealthCertificateRequestNavigations.IssuePlace,
                    OldIssuePlace = emails.HealthCertificateRequestNavigations.OldIssuePlace,
                    OldCardNumber = emails.HealthCertificateRequestNavigations.OldCardNumber,
                    OldIssueDate = emails.HealthCertificateRequestNavigations.OldIssueDate,
                    OldExpireDate = emails.HealthCertificateRequestNavigations.OldExpireDate,
                    OldEndTrainingDate = emails.HealthCertificateRequestNavigations.OldEndTrainingDate,
                    OldIssueDateStr = FormatDate(emails.HealthCertificateRequestNavigations.OldIssueDate, emails.HealthCertificateRequestNavigations.OldIssueDateHijri, showHijriDate),
                    OldExpireDateStr = FormatDate(emails.HealthCertificateRequestNavigations.OldExpireDate, emails.HealthCertificateRequestNavigations.OldExpireDateHijri, showHijriDate),
                    OldEndTrainingDateStr = FormatDate(emails.HealthCertificateRequestNavigations.OldEndTrainingDate, emails.HealthCertificateRequestNavigations.OldEndTrainingDateHijri, showHijriDate),
                },
                WfMasterRequestsSignatures = emails.WfMasterRequestsSignatures,
                WfMasterRequestsFiles = emails.WfMasterRequestsFiles.Select(x => new WfMasterRequestsFileDto()
                {
                    MasterRequestFileCode = x.MasterRequestFileCode,
                    MasterRequestCode = x.MasterRequestCode,
                    FileName = x.FileName,
                    FileType = x.FileType
                }).ToList(),
                TrackCodeNavigation = emails.TrackCodeNavigation


            };

            return outPut;
        }

        /// <summary>
        /// Copies the parent request's health certificate details onto the DTO and then clears the
        /// parent link. A null DTO, or a MainType of zero or below, is left unchanged.
        /// </summary>
        private void UpdateCancelRequestBusiness(WfMasterRequestDto masterRequestDto)
        {

            if (masterRequestDto != null)
            {
                if (masterRequestDto.MainType > 0)
                {
                    masterRequestDto.HealthCertificateRequestNavigations = masterRequestDto.ParentRequestNavigation.HealthCertificateRequestNavigations;
                    // Clearing the parent after copying leaves only one copy of the details on the
                    // returned DTO.
                    masterRequestDto.ParentRequestNavigation = null;
                }
            }
        }
        /// <summary>
        /// Returns the mapped request without any display formatting. It throws NotExistException
        /// for an unknown id and applies the same parent-detail copy as GetDetails.
        /// </summary>
        public WfMasterRequestDto GetById(int id)
        {
            var entity = _unitOfWork.HealthCertificateRequestRepo.GetById(id);

            if (entity == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            var emails = _mapper.Map<WfMasterRequestDto>(entity);
            UpdateCancelRequestBusiness(emails);
            return emails;
        }
        /// <summary>
        /// Same as GetById, but it loads the request through the repository's GetWithOutSigById
        /// query.
        /// </summary>
        public WfMasterRequestDto GetWithOutSigById(int id)
        {
            var entity = _unitOfWork.HealthCertificateRequestRepo.GetWithOutSigById(id);

            if (entity == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            var emails = _mapper.Map<WfMasterRequestDto>(entity);
            UpdateCancelRequestBusiness(emails);
            return emails;
        }
        /// <summary>
        /// The base Add builds the master entity and also gives back the mail recipients. After the
        /// detail repository adds the entity, one Commit saves it. Commit's result is returned
        /// unchanged to the caller.
        /// </summary>
        public async Task<int> Add(WfHealthCertificateRequestSaveDto model)
        {
            WfMasterRequestDto dto = _mapper.Map<WfMasterRequestDto>(model);
            WfMasterRequest entity = base.Add(dto, out List<EmployeeDto> lstMailAddresses, false);
            _unitOfWork.HealthCertificateRequestRepo.Add(entity);
            Int32 result = _unitOfWork.Commit();
            // The request code is copied from the entity only after Commit, so the attachment
            // folder and the email both use the saved request's code.
            model.MasterRequestCode = entity.MasterRequestCode;
            dto.MasterRequestCode = model.MasterRequestCode;
            // Mobile saves use the base SaveAttachmentListFiles. Other saves use
            // AddAttachmentListFiles below, which moves files out of the current user's temp
            // folder.
            if (model.IsFromMobile)
            {
                await SaveAttachmentListFiles(dto);
            }
            else
            {
                await AddAttachmentListFiles(dto);
            }
            // The email is sent after the attachments have been handled, and it uses the
            // recipients collected by base.Add.
            CheckAndSendEmail(dto, lstMailAddresses, model.CreatedBy, (int)ActionType.Save, null);
            return result;
        }

        /// <summary>
        /// Mirrors Add, but it always uses SaveAttachmentListFiles. The mail is sent as ModifiedBy,
        /// or as 0 when ModifiedBy is null.
        /// </summary>
        public async Task<int> Edit(WfHealthCertificateRequestSaveDto model)
        {
            WfMasterRequestDto dto = _mapper.Map<WfMasterRequestDto>(model);
            WfMasterRequest entity = base.Edit(dto, out List<EmployeeDto> lstMailAddresses, false);
            _unitOfWork.HealthCertificateRequestRepo.Edit(entity);
            Int32 result = _unitOfWork.Commit();
            await SaveAttachmentListFiles(dto);
            CheckAndSendEmail(dto, lstMailAddresses, model.ModifiedBy.GetValueOrDefault(), (int)ActionType.Save, null);
            return result;
        }

        /// <summary>
        /// Deletes a request and its related data, then sends the deletion email.
        /// </summary>
        public async Task<int> Remove(int id, int actionBy) { 
            // LogData is set on the unit of work before any change is made, so the removal is
            // logged with the service's current log data.
            _unitOfWork.LogData = LogData;
            var entity = _unitOfWork.HealthCertificateRequestRepo.GetById(id);
            if (entity == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            // The health certificate detail is removed directly only when MainType is 0. For
            // requests with MainType above zero, only base.Remove acts on the entity.
            if (entity.MainType == 0)
            {
                _unitOfWork.HealthCertificateRequestRepo.Remove(entity);
            }
            await base.Remove(entity, actionBy);
            var result = _unitOfWork.Commit();
            // Attachment files are removed only when Commit reports changed rows, so files stay on
            // disk if nothing was deleted. The email below is sent in either case.
            if (result > 0)
            {
                // Success
                await RemoveAttachmentListFiles(entity);

                // remove attachment
                await RemoveAttachment(entity);
            }
            // send mail 
            SendDeleteRequestMail(actionBy, entity);
            return result;
        }

        /// <summary>
        /// Sends the deletion notice to one recipient, the employee linked to the user on the
        /// request's first signature. The message data comes from the request employee's info
        /// (EmployeeCode falls back to 0 when null) and from the health certificate request type
        /// names. The request's CreationDate is used as RequestDate.
        /// </summary>
        private void SendDeleteRequestMail(int actionBy, WfMasterRequest entity)
        {
            List<EmployeeDto> lstMailAddresses = new List<EmployeeDto>();
            var empDto = _mapper.Map<EmployeeDto>(_unitOfWork.SecurityUserRepo.GetEmployeeByUserCode(entity.WfMasterRequestsSignatures.FirstOrDefault().UserCode));
            var empModel = _unitOfWork.EmployeeRepo.GetEmployeeInfo(entity.EmployeeCode.GetValueOrDefault(), AppConfiguration.CurrentLanguage, (int)ActionType.Filter);
            lstMailAddresses.Add(empDto);
            var reqType = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestType.HealthCertificate);
            var requestType = _mapper.Map<WfRequestTypeDto>(reqType);
            var dataToSendToForDeletedRequest = new DataToSendToForDeletedRequest()
            {
                RequestTypeNameEn = requestType.RequestTypeNameEn,
                RequestTypeName = requestType.RequestTypeName,
                trackCode = entity.TrackCode,
                RequestTypeId = (int)RequestType.HealthCertificate,
                RequestDate = entity.CreationDate,
                DepartmentName = empModel.DepartmentName,
                DepartmentNameAr = empModel.DepartmentNameAr,
                SectionNameAr = empModel.SectionNameAr,
                SectionName = empModel.SectionName,
                PositionNameAr = empModel.PositionNameAr,
                PositionName = empModel.PositionName,
                EmployeeName = empModel.English_Name,
                EmployeeNameAr = empModel.Arabic_Name,
                EmployeeCode = empModel.EmployeeCode.ToString(),
            };
            DeletedRequestSendMail(dataToSendToForDeletedRequest, actionBy, lstMailAddresses, EmailTemplateCodes.HealthCertificateRequestDeleteEmployee);
        }

        /// <summary>
        /// Moves uploaded attachments from the user's temp folder into the request's folder, then
        /// deletes any saved file that is no longer listed. A null or empty list does nothing, so
        /// existing files are kept in that case.
        /// </summary>
        public async Task AddAttachmentListFiles(WfMasterRequestDto model)
        {
            if (model.WfMasterRequestsFiles?.Any() ?? false)
            {
                // Entries with an empty name are dropped first, so they neither get moved nor
                // protect a file from the deletion step at the end.
                model.WfMasterRequestsFiles.RemoveAll(x => string.IsNullOrEmpty(x.FileName));

                LocalStorageManagement localStorageManagement = new LocalStorageManagement();
                var destinationPath = localStorageManagement.GetWorkFlowPathAttachment((double)model.MasterRequestCode.GetValueOrDefault(), (RequestType)model.RequestTypeCode);

                model.WfMasterRequestsFiles.ForEach(p =>
                {
                    // Temp files carry the employee code as a suffix. For example, scan.pdf for
                    // employee 1234 is looked up as scan_1234.pdf in TempArchiveFolder under
                    // CurrentUserFolderName.
                    p.FileName = ProcessEmployeeCode(p.FileName, model.EmployeeCode.GetValueOrDefault());
                    var sourceFile = Path.Combine(AppConfiguration.TempArchiveFolder, AppConfiguration.CurrentUserFolderName, p.FileName);
                    if (File.Exists(sourceFile))
                    {
                        if (!Directory.Exists(destinationPath))
                        {
                            Directory.CreateDirectory(destinationPath);
                        }
                        // Strips the suffix again, so the stored name turns back into scan.pdf.
                        // That stored name is what the deletion step below compares against.
                        p.FileName = ProcessEmployeeCode(p.FileName);
                        string destinationFileName = Path.Combine(destinationPath, p.FileName);
                        // An existing file with the same name is deleted first so that File.Move
                        // does not fail; in effect, a re-upload replaces the old file.
                        if (File.Exists(destinationFileName))
                        {
                            File.Delete(destinationFileName);
                        }
                        File.Move(sourceFile, destinationFileName);
                    }
                });

                // Remove any file deleteted now in the saved folder
                if (Directory.Exists(destinationPath))
                {
                    // Every file in the folder whose name is not in the updated list is deleted,
                    // so the list decides the folder's full contents.
                    var savedFiles = new DirectoryInfo(destinationPath).GetFiles();
                    foreach (var file in savedFiles)
                    {
                        if (!model.WfMasterRequestsFiles.Where(p => p.FileName == file.Name).Any())
                        {
                            file.Delete();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Works in two modes. With a code above zero it appends _code before the extension, so
        /// a_b.pdf with 7 gives a_b_7.pdf. Otherwise it cuts the base name at its last underscore,
        /// so a_b_7.pdf gives a_b.pdf. Be aware that a name like a_b.pdf without a suffix is also
        /// cut, to a.pdf.
        /// </summary>
        private string ProcessEmployeeCode(string fileName, int employeeCode = 0)
        {
            var newFileName = Path.GetFileNameWithoutExtension(fileName);
            var extension = Path.GetExtension(fileName);
            if (employeeCode > 0)
            {
                return $"{newFileName}_{employeeCode}{extension}";
            }
            var index = newFileName.LastIndexOf('_');
            if (index >= 0)
            {
                newFileName = newFileName.Substring(0, index);
            }
            return newFileName + extension;
        }

        /// <summary>
        /// Lists the employees the user may see whose positions require a health certificate. Type
        /// code 1 keeps only employees with a health card, and any other code keeps only those
        /// without one. Results are ordered by employee code, and each display name is formatted as
        /// "code - name".
        /// </summary>
        public List<EmployeeLookupDto> GethealthCertificateEmployeesByUserPosition(int actionBy, int healthCertificateTypeCode)
        {
            // Gives the user's location code and, through the out parameter, the user's own
            // employee code; both feed the employee search.
            var locationCode = _unitOfWork.WfCommenRepo.GetLocationCodeByUserCode(actionBy, out int empCode);
            var locationMandatory = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigKeys.LocationManadatory)));
            var employeeSearch = new EmployeeSearch() { LocationCode = locationCode, EmpCode = empCode };

            // Closed != true also admits positions whose Closed value is null. The same filter is
            // used in GetPositionsHealthCertificate.
            var positions = _unitOfWork.WfCommenRepo.GetPositions()
                .Where(x => x.Closed != true && x.HealthCertificate == true).ToList();
            var positionCodes = positions.Select(x => x.PositionCode).ToList();

            var employees = _unitOfWork.WfCommenRepo.GetEmployeesByUserSearchQueryable(employeeSearch, locationMandatory, actionBy, 1).Where(x => positionCodes.Contains(x.PositionCode)).ToList();

            var employeeIds = employees.Select(x => x.EmployeeCode).ToList();
            // Fetches only the codes of employees who have any health card, limited to the
            // employees found above, for the split that follows.
            var employeesWithHealthCard = _unitOfWork.HealthCardRepo.GetAllQueryable()
                .Where(x => employeeIds.Contains(x.EmployeeCode))
                .Select(x => x.EmployeeCode).ToList();

            employees = healthCertificateTypeCode == NewHealthCertificateTypeCode 
                ? employees.Where(e => employeesWithHealthCard.Contains(e.EmployeeCode)).ToList() 
                : employees.Where(e => !employeesWithHealthCard.Contains(e.EmployeeCode)).ToList();

            bool isArabic = AppConfiguration.CurrentLanguage == Languages.Arabic;

            return employees.Select(x => new EmployeeLookupDto
            {
                EmployeeCode = x.EmployeeCode,
                Name = $"{x.EmployeeCode} - {x.Name}",
                Arabic_Name = $"{x.EmployeeCode} - {x.ArabicName}",
                HiringDate = x.HiringDate,
                HiringDateHijri = x.HiringDateHijri,
                PositionCode = x.PositionCode,
                PositionName = isArabic ? positions.FirstOrDefault(w => w.PositionCode == x.PositionCode).ArabicName : positions.FirstOrDefault(w => w.PositionCode == x.PositionCode).Name,
                ContractExpireDate = x.ContractExpireDate,
                ResignationDate = x.ResignationDate
            }).OrderBy(p => p.EmployeeCode).ToList();
        }

        /// <summary>
        /// Builds a health card summary for one employee from the employee row and the first
        /// matching health card. IsValidHealthCertificate takes GetExpired's value, which is 1 when
        /// the expire date has passed.
        /// </summary>
        public HealthCardEmployeesDto GetHealthCardEmployee(int employeeCode)
        {
            var employee = _unitOfWork.EmployeeRepo.GetById(employeeCode);
            var healthCardQuery = _unitOfWork.HealthCardRepo.GetAllQueryable().Where(x => x.EmployeeCode == employeeCode);

            bool isArabic = AppConfiguration.CurrentLanguage == Languages.Arabic;
            var result = _mapper.Map<HealthCardDto>(healthCardQuery.FirstOrDefault());

            return new HealthCardEmployeesDto
            {
                EmployeeCode = result.EmployeeCode,
                EmployeeName = isArabic ? employee.ArabicName : employee.Name,
                PositionName = isArabic ? _unitOfWork.WfCommenRepo.GetPosition(employee.PositionCode).ArabicName : _unitOfWork.WfCommenRepo.GetPosition(employee.PositionCode).Name,
                CardNumber = result.CardNumber,
                IssueDate = result.IssueDate,
                ExpireDate = result.ExpireDate,
                IsValidHealthCertificate = GetExpired(result.ExpireDate),
                Status = GetStatus(result.ExpireDate),
                IssuePlace = result.IssuePlace,
                EndTrainingDate = result.EndTrainingDate,
                IssueDateHijri = result.IssueDateHijri,
                ExpireDateHijri = result.ExpireDateHijri,
                EndTrainingDateHijri = result.EndTrainingDateHijri
            };
        }
        /// <summary>
        /// Returns a health card report as a completed Task; the work is done synchronously. The
        /// employees come from GethealthCertificateEmployeesByUserPosition, already split by
        /// whether they have a card, and are then narrowed by the optional employee and position
        /// filters. Their cards are then filtered by date ranges, where each bound applies only
        /// when it is set and is inclusive.
        /// </summary>
        public Task<List<HealthCardEmployeesDto>> GetHealthCardEmployees(int actionBy, HealthCardEmployeesSerachDto search)
        {
            var showHijriDate = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFShowHijriDate")));
            var positions = GetPositionsHealthCertificate();
            var positionCodes = positions.Select(x => x.PositionCode).ToList();

            // Step 1 - get all employee included position filter and userCode
            var employees = GethealthCertificateEmployeesByUserPosition(actionBy, search.SrchHealthCertificateTypeCode)
                .Where(x => positionCodes.Contains(x.PositionCode))
                .WhereIf(search.SrchEmployeeCode.HasValue, x => x.EmployeeCode == search.SrchEmployeeCode)
                .WhereIf(!string.IsNullOrEmpty(search.SrchPositionCode), x => x.PositionCode == search.SrchPositionCode)
                .ToList();

            var employeeIds = employees.Select(x => x.EmployeeCode).ToList();

            // Returns an empty list when no employee is left, which skips the health card query.
            if (!employeeIds.Any())
            {
                return Task.FromResult(new List<HealthCardEmployeesDto>());
            }

            // Step 2 - get employee health card for employees from step 1
            var healthCardQuery = _unitOfWork.HealthCardRepo.GetAllQueryable()
            .Where(x => employeeIds.Contains(x.EmployeeCode))
            .WhereIf(search.SrchIssueDateFrom.HasValue, x => x.IssueDate >= search.SrchIssueDateFrom)
            .WhereIf(search.SrchIssueDateTo.HasValue, x => x.IssueDate <= search.SrchIssueDateTo)
            .WhereIf(search.SrchExpireDateFrom.HasValue, x => x.ExpireDate >= search.SrchExpireDateFrom)
            .WhereIf(search.SrchExpireDateTo.HasValue, x => x.ExpireDate <= search.SrchExpireDateTo)
            .WhereIf(search.SrchEndTrainingDateFrom.HasValue, x => x.EndTrainingDate >= search.SrchEndTrainingDateFrom)
            .WhereIf(search.SrchEndTrainingDateTo.HasValue, x => x.EndTrainingDate <= search.SrchEndTrainingDateTo);

            var healthCards = _mapper.Map<List<HealthCardDto>>(healthCardQuery.ToList());

            // The cast lets GetById be called through the generic repository interface. An unknown
            // type code returns an empty list rather than throwing.
            var healthCertificateType = ((IGenericRepository<HealthCertificateType, int>)_unitOfWork.HealthCertificateTypeRepo).GetById(search.SrchHealthCertificateTypeCode);
            if(healthCertificateType == null)
            {
                return Task.FromResult(new List<HealthCardEmployeesDto>());
            }
            var isTypeNew = search.SrchHealthCertificateTypeCode == NewHealthCertificateTypeCode;
            var isArabic = AppConfiguration.CurrentLanguage == Languages.Arabic;
            var healthCertificateTypeName = isArabic ? healthCertificateType.Arabic_Name : healthCertificateType.Name;

            // For type 1, an inner join keeps only employees that have a card passing the date
            // filters, and an employee with several such cards appears once per card. The *Hijri
            // fields receive FormatDate strings, which contain the Gregorian date and, only when
            // the flag is on, the Hijri part.
            if (isTypeNew)
            {
                // Step 3: Join employees with health cards
                var result = employees
                    .Join(healthCards, e => e.EmployeeCode, h => h.EmployeeCode, (e, h) => new HealthCardEmployeesDto
                    {
                        EmployeeCode = e.EmployeeCode,
                        EmployeeName = isArabic ? e.Arabic_Name : e.Name,
                        HealthCertificateTypeName = healthCertificateTypeName,
                        PositionName = positions
                                .Where(p => p.PositionCode == e.PositionCode)
                                .Select(p => isArabic ? p.Arabic_Name : p.Name)
                                .FirstOrDefault(),
                        CardNumber = h.CardNumber,
                        IssueDate = h.IssueDate,
                        ExpireDate = h.ExpireDate,
                        IsValidHealthCertificate = GetExpired(h.ExpireDate),
                        Status = GetStatus(h.ExpireDate),
                        IssuePlace = h.IssuePlace,
                        EndTrainingDate = h.EndTrainingDate,
                        IssueDateHijri = FormatDate(h.IssueDate, h.IssueDateHijri, showHijriDate),
                        ExpireDateHijri = FormatDate(h.ExpireDate, h.ExpireDateHijri, showHijriDate),
                        EndTrainingDateHijri = FormatDate(h.EndTrainingDate, h.EndTrainingDateHijri, showHijriDate)
                }).OrderBy(x => x.EmployeeCode).ToList();

                return Task.FromResult(result);
            }
            else
            {
                // Step 3: get all employee
                // Step 4: Select employee without health card from the list
                var healthCardEmployeeIds = healthCards.Select(h => h.EmployeeCode).ToHashSet();
                var result = employees
                    .Where(e => !healthCardEmployeeIds.Contains(e.EmployeeCode))
                    .Select(e => new HealthCardEmployeesDto
                    {
                        EmployeeCode = e.EmployeeCode,
                        EmployeeName = isArabic ? e.Arabic_Name : e.Name,
                        HealthCertificateTypeName = healthCertificateTypeName,
                        PositionName = positions
                                .Where(p => p.PositionCode == e.PositionCode)
                                .Select(p => isArabic ? p.Arabic_Name : p.Name)
                                .FirstOrDefault(),
                        Status = GetStatus(null),
                    })
                    .OrderBy(x => x.EmployeeCode).ToList();

                return Task.FromResult(result);
            }
        }

        /// <summary>
        /// Returns an empty string when there is no date. Otherwise it returns the yyyy-MM-dd text,
        /// and when showHijri is on it appends " - " and the Hijri text. The stored Hijri string is
        /// used when it is not empty; if it is empty, the date is converted with the slash format.
        /// </summary>
        public static string FormatDate(DateTime? gregorian, string hijri, bool showHijri)
        {
            if (!gregorian.HasValue)
            {
                return string.Empty;
            }

            var georgianStr = gregorian.Value.ToString("yyyy-MM-dd");

            if (!showHijri)
            {
                return georgianStr;
            }

            var hijriStr = string.IsNullOrEmpty(hijri) ? DateUtilities.ConvertDateToHijri(gregorian.Value, DateUtilities.DateFormat.DateTimeWithSlash) : hijri;
            
            return $"{georgianStr} - {hijriStr}";
        }

        /// <summary>
        /// Returns 1 when the expire date lies before today and 0 otherwise; a missing date also
        /// gives 0. Only the date part is compared, so a card expiring yesterday gives -1 days and
        /// returns 1, while one expiring today gives 0 days and returns 0.
        /// </summary>
        private int GetExpired(DateTime? expireDate)
        {
            if (!expireDate.HasValue)
            {
                return 0;
            }

            int expireDateDifferance = (expireDate.GetValueOrDefault().Date - DateTime.Today).Days;

            return expireDateDifferance < 0 ? 1 : 0;
            
        }

        /// <summary>
        /// Returns null for a missing date. Otherwise it returns the expired or valid label with a
        /// day count, using the same whole-day difference as GetExpired. For example, a date three
        /// days ago gives -3, shown as the expired label with 3 days; a date today gives the valid
        /// label with 0 days.
        /// </summary>
        private string GetStatus(DateTime? expireDate)
        {
            if (!expireDate.HasValue)
            {
                return null;
            }

            int expireDateDifferance = (expireDate.GetValueOrDefault().Date - DateTime.Today).Days;

            if (expireDateDifferance < 0)
            {
                return $"{AdministrativeRequestsRes.ExpiredLael} ({Math.Abs(expireDateDifferance)}{WorkflowCommonRes.DayLabel})";
            }

            return $"{AdministrativeRequestsRes.ValidLabel} ({expireDateDifferance}{WorkflowCommonRes.DayLabel})";
        }

        /// <summary>
        /// Uses the same open, health-certificate position filter as
        /// GethealthCertificateEmployeesByUserPosition, but maps the result to PositionDto for
        /// callers.
        /// </summary>
        public List<PositionDto> GetPositionsHealthCertificate()
        {
            var positions = _unitOfWork.WfCommenRepo.GetPositions()
                .Where(x => x.Closed != true && x.HealthCertificate == true).ToList();

            return _mapper.Map<List<PositionDto>>(positions);
        }
    }
}
