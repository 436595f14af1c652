/*
 * Serves residence requests on top of the shared master-request workflow. Queries load repository
 * entities, map them with AutoMapper and pick Arabic or English names from ApplicationContext's
 * current language. Commands map the save DTO to WfMasterRequestDto, check the track and fee
 * fields, let inherited Add/Edit/Remove build the master entity, stage the residence detail row,
 * commit once through the unit of work, and only then move attachment files and send mail.
 * Requests with MainType above zero read their residence details from ParentRequestNavigation, and
 * the UpdateCancelRequestBusiness overloads copy those details onto the request so callers see a
 * single shape.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.AdministrativeRequests;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;
using Models.Workflow.BasicData.Dto;
using Models.Workflow.Resource;
using SharedKernel.Global.Dto;
using DALTATO.Dapper;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace BLL.Workflow.AppServices.AdministrativeRequests
{
    /// <summary>
    /// Inherited members carry the shared request work: the Add/Edit/Remove overloads, mail
    /// sending, signature-file loading and attachment saving. This class adds the residence detail
    /// row, the fee rules and the residence employee search.
    /// </summary>
    public class ResidenceRequestAppService : MasterRequestsAppService, IResidenceRequestAppService, ILogData, ISendMailData
    {
        /// <summary>
        /// The same mapper instance is passed to the base constructor and also kept here for local
        /// mapping.
        /// </summary>
        private readonly IMapper _mapper;
        /// <summary>
        /// Shared with the base class. Every Commit on it saves all changes staged so far by both
        /// this class and the base, so staging order matters more than save order.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        public ResidenceRequestAppService(IUnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        #region Queries

        /// <summary>
        /// Returns one page of residence requests as grid rows. It throws NotExistException instead
        /// of returning an empty page, so callers must treat an empty search as an exception.
        /// </summary>
        public PagingResult<ResidenceRequestOutPutGridDto> GetAll(RequestSearchDto search)
        {
            // Overwrites any request type the caller set, so this method can only ever list
            // residence requests.
            search.SrchRequestType = (int)RequestType.ResidenceRequest;
            var getAllSearch = _mapper.Map<RequestSearchModel>(search);

            // Reads the DisplayUserName byte for the residence request type from the branch
            // database. FirstOrDefault yields 0 when no row exists, which selects the
            // employee-name branch in the projection below.
            var displayUserName = DapperDataLayer.Query<byte>(ApplicationContext.ConnectionManager.BranchConnectionString, $"SELECT DisplayUserName " +
                                          $" FROM WF_RequestType " +
                                          $"WHERE RequestTypeId={(int)RequestType.ResidenceRequest}", null).FirstOrDefault();

            // With no start date, the search reaches back 2000 days from now, which in practice is
            // the whole history.
            if (!getAllSearch.FromCreationDate.HasValue)
                getAllSearch.FromCreationDate = DateTime.Now.AddDays(-2000);

            // The default end is tomorrow rather than now, so requests created later today still
            // match.
            if (!getAllSearch.ToCreationDate.HasValue)
                getAllSearch.ToCreationDate = DateTime.Now.AddDays(1);

            var result = _unitOfWork.ResidenceRequestRepo.GetAll(getAllSearch);

            // For each row, MainType 0 reads fees, payment number, expiry and type name from its
            // own residence details, while any other MainType reads them from the parent request's
            // details. EmployeeName uses the request's employee when DisplayUserName is 0 and that
            // employee exists. Otherwise it falls back to the user's employee, then to the user's
            // own name. TrackCanceledExist runs one repository call per projected row.
            var col = result.Select(p => new ResidenceRequestOutPutGridDto
            {
                ResidenceRequestTypeName = p.MainType == 0
                ? ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic
                ? p.ResidenceRequestNavigations.ResidenceTypeCodeNavigation.Arabic_Name
                : p.ResidenceRequestNavigations.ResidenceTypeCodeNavigation.Name
                : ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic
                ? p.ParentRequestNavigation.ResidenceRequestNavigations.ResidenceTypeCodeNavigation.Arabic_Name
                : p.ParentRequestNavigation.ResidenceRequestNavigations.ResidenceTypeCodeNavigation.Name,

                Fee1 = p.MainType == 0 ? p.ResidenceRequestNavigations.Fee1 : p.ParentRequestNavigation.ResidenceRequestNavigations.Fee1,

                Fee2 = p.MainType == 0 ? p.ResidenceRequestNavigations.Fee2 : p.ParentRequestNavigation.ResidenceRequestNavigations.Fee2,

                Fee3 = p.MainType == 0 ? p.ResidenceRequestNavigations.Fee3 : p.ParentRequestNavigation.ResidenceRequestNavigations.Fee3,

                Fee4 = p.MainType == 0 ? p.ResidenceRequestNavigations.Fee4 : p.ParentRequestNavigation.ResidenceRequestNavigations.Fee4,

                Fee5 = p.MainType == 0 ? p.ResidenceRequestNavigations.Fee5 : p.ParentRequestNavigation.ResidenceRequestNavigations.Fee5,

                PaymentNo = p.MainType == 0 ? p.ResidenceRequestNavigations.PaymentNo : p.ParentRequestNavigation.ResidenceRequestNavigations.PaymentNo,

                ResidenceExpireDate = p.MainType == 0 ? p.ResidenceRequestNavigations.ResidenceExpireDate : p.ParentRequestNavigation.ResidenceRequestNavigations.ResidenceExpireDate,

                EmployeeCode = p.EmployeeCode,

                EmployeeName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ?
                    (displayUserName == 0 && p.EmployeeCodeNavigation != null ? p.EmployeeCodeNavigation.ArabicName :
                    (p.UserCodeNavigation.EmployeeCodeNavigation != null ? p.UserCodeNavigation.EmployeeCodeNavigation.ArabicName : p.UserCodeNavigation.Arabic_Name))
                    : (displayUserName == 0 && p.EmployeeCodeNavigation != null ? p.EmployeeCodeNavigation.Name :
                    (p.UserCodeNavigation.EmployeeCodeNavigation != null ? p.UserCodeNavigation.EmployeeCodeNavigation.Name : p.UserCodeNavigation.Name)),

                HaveAnyApproval = p.WfMasterRequestsSignatures.Any(s => s.Approved == 1 || s.Approved == 2),
                DepartmentApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ?
                                        p.WfRequestStatus.RequestStatusName : p.WfRequestStatus.RequestStatusNameEn,
                UserPendingName = p.DepartmentApproval == 0
                ? p.WfMasterRequestsSignatures.Where(w => w.Turn == 0 && w.Approved == 0).Select(m => ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic
                ? displayUserName == 0 && m.UserCodeNavigation.EmployeeCodeNavigation != null ? m.UserCodeNavigation.EmployeeCodeNavigation.ArabicName : m.UserCodeNavigation.Arabic_Name
                : displayUserName == 0 && m.UserCodeNavigation.EmployeeCodeNavigation != null ? m.UserCodeNavigation.EmployeeCodeNavigation.Name : m.UserCodeNavigation.Name).FirstOrDefault()
                : string.Empty,
                RequestDate = p.RequestDate,
                MasterRequestCode = p.MasterRequestCode,
                TrackCode = p.TrackCode,
                CreationDate = p.CreationDate,
                CreatedBy = p.CreatedBy,
                CreationDateHijri = p.CreationDateHijri,
                Notes = p.Notes,
                DepartmentApproval = p.DepartmentApproval,
                Canceled = p.Canceled ?? false,
                MainType = p.MainType,
                IsEdit = p.CreatedBy == search.SrchUserId,
                CreatedByUser = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ?
                     p.CreatedByNavigation.Arabic_Name : p.CreatedByNavigation.Name,
                TrackName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ?
                p.TrackCodeNavigation.TrackName : p.TrackCodeNavigation.TrackNameEn,
                TrackCanceledExist = _unitOfWork.MasterRequestRepo.TrackCanceledExist(p.MasterRequestCode)
            }).ToPagingResult(search.PagingRequest);

            // An empty page, whether from no matches or from a page index past the end, is
            // reported as a missing request.
            if (col.Count == 0)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }

            return col;
        }

        /// <summary>
        /// Adjusts a page of detail DTOs in one of two modes. When the search asks for follow-up
        /// requests (SrchMainType above 0), it moves the parent's residence details onto each item.
        /// Otherwise it fills the approval, cancel-track and edit flags item by item.
        /// </summary>
        private void UpdateSearchCancelRequestBusiness(RequestSearchDto search,
            PagingResult<WfResidenceRequestOutPutDto> pagingResult)
        {
            if (pagingResult != null && pagingResult.Items != null)
            {
                if (search.SrchMainType > 0)
                {
                    pagingResult.Items.ForEach(p =>
                    {
                        // Clears the back reference on the moved details before reassigning them,
                        // so the item no longer carries a path from its details back to a request.
                        p.ParentRequestNavigation.ResidenceRequestNavigations.MasterRequestCodeNavigation = null;
                        p.ResidenceRequestNavigations = p.ParentRequestNavigation.ResidenceRequestNavigations;
                        p.ParentRequestNavigation = null;
                    });
                }
                else
                {
                    pagingResult.Items.ForEach(p =>
                    {
                        // A request counts as approved when any signature has Approved 1 or 2. A
                        // missing MasterRequestCode is looked up as 0.
                        p.HaveAnyApproval = _unitOfWork.MasterRequestRepo.GetMasterRequestsSignatures(p.MasterRequestCode.GetValueOrDefault())
                                                .Any(s => s.Approved == 1 || s.Approved == 2);

                        p.TrackCanceledExist = _unitOfWork.MasterRequestRepo.TrackCanceledExist(p.MasterRequestCode.GetValueOrDefault());

                        // Only the creator gets IsEdit. Items start with the value the mapping
                        // gave them, which this method never resets to false.
                        if (p.CreatedBy == search.SrchUserId)
                        {
                            p.IsEdit = true;
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Builds the full detail view: the mapped request, signature files, employee info, the
        /// active fee types and the employee's general type name.
        /// </summary>
        public async Task<WfResidenceRequestOutPutDto> GetDetailsWithNavigation(int id)
        {
            var result = _unitOfWork.ResidenceRequestRepo.GetDetails(id);
            var output = _mapper.Map<WfResidenceRequestOutPutDto>(result);

            if (result == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }

            // Copies each signature's StepNumber onto its own files, so every file shows which
            // approval step it was attached at.
            output.WfMasterRequestsSignatures.ForEach(x =>
            {
                x.MasterRequestsSignatureFiles.ForEach(c =>
                {
                    c.StepNumber = x.StepNumber;
                });
            });
            // Only active fee types are sent. These are the same codes that
            // CheckValidationTypeResidencyFee treats as required.
            var typeResidencyFeeList = _unitOfWork.TypeResidencyFeeRepo.GetAll().Where(p => p.IsActive).ToList();


            List<TypeResidencyFeesDto> typeResidencyFeeDto = _mapper.Map<List<TypeResidencyFeesDto>>(typeResidencyFeeList);

            if (result != null)
            {
                output.MasterRequestsSignatureFiles = GetOutPutMasterRequestsSignatureFiles(id);

                // A request without an employee code is looked up as employee 0.
                EmployeeInfo employeeInfo = _unitOfWork.EmployeeRepo.GetEmployeeInfo(result.EmployeeCode.GetValueOrDefault(), ApplicationContext.AppConfiguration.CurrentLanguage);

                var employeeInfoDto = _mapper.Map<EmployeeInfoOutPutDto>(employeeInfo);

                output.EmployeeInfo = employeeInfoDto;

                output.ResidencyFees = typeResidencyFeeDto;

                // Dereferences EmployeeCodeNavigation, so the repository's GetDetails must load
                // the employee. A missing general type code is passed as 0.
                string GeneralTypeName = _unitOfWork.EmployeeRepo.GetEmployeeGeneralTypeName((int)result.EmployeeCodeNavigation.GeneralTypeCode.GetValueOrDefault(), ApplicationContext.AppConfiguration.CurrentLanguage);

                output.GeneralTypeName = GeneralTypeName;
            }

            // Runs after all fields are set, so for follow-up requests the parent's residence
            // details replace the request's own.
            UpdateCancelRequestBusiness(output);

            return output;
        }

        /// <summary>
        /// Returns a flattened copy of the request that holds only the fields listed below, with
        /// localized position, section, department and status names. Fields that are not listed
        /// keep their defaults.
        /// </summary>
        public async Task<WfResidenceRequestOutPutDto> GetDetails(int id)
        {
            var date = _unitOfWork.ResidenceRequestRepo.GetDetails(id);

            if (date == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }

            // Position, section and department are resolved from the employee's own codes, so the
            // repository must load EmployeeCodeNavigation.
            var position = _unitOfWork.WfCommenRepo.GetPositionByCode(date.EmployeeCodeNavigation.PositionCode);
            var section = _unitOfWork.WfCommenRepo.GetSection(date.EmployeeCodeNavigation.SectionCode);
            var department = _unitOfWork.WfCommenRepo.GetDepartmentByCode(date.EmployeeCodeNavigation.DepartmentCode);

            var coll = _mapper.Map<WfResidenceRequestOutPutDto>(date);
            coll.MasterRequestsSignatureFiles = GetOutPutMasterRequestsSignatureFiles(id);
            // Flattening happens before the copy, so for follow-up requests
            // ResidenceRequestNavigations below already holds the parent's details.
            UpdateCancelRequestBusiness(coll);
            bool isArabicLanguage = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic;

            // UserPendingName is taken only while DepartmentApproval is 0, from the first
            // signature with Turn 0 and Approved 0. Unlike GetAll, it always uses the signer's
            // employee name and ignores DisplayUserName.
            var masterRequestFill = new WfResidenceRequestOutPutDto
            {
                EmployeeCode = coll.EmployeeCode,

                EmployeeName = isArabicLanguage ? coll.EmployeeCodeNavigation.Arabic_Name
                                      : coll.EmployeeCodeNavigation.Name,

                PositionName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? position.ArabicName : position.Name,

                SectionName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? section.ArabicName : section.Name,

                DepartmentName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? department.ArabicName : department.Name,

                HaveAnyApproval = coll.WfMasterRequestsSignatures.Any(s => s.Approved == 1 || s.Approved == 2),

                DepartmentApprovalName = isArabicLanguage
                                         ? coll.WfRequestStatus.RequestStatusName : coll.WfRequestStatus.RequestStatusNameEn,

                UserPendingName = coll.DepartmentApproval == 0
                ? coll.WfMasterRequestsSignatures.Where(w => w.Turn == 0 && w.Approved == 0)
                    .Select(m => isArabicLanguage ? m.UserCodeNavigation.EmployeeCodeNavigation.Arabic_Name : m.UserCodeNavigation.EmployeeCodeNavigation.Name).FirstOrDefault()
                : string.Empty,

                RequestDate = coll.RequestDate,

                RequestDateHijri = coll.RequestDateHijri,

                MasterRequestCode = coll.MasterRequestCode,

                TrackCode = coll.TrackCode,

                CreationDate = coll.CreationDate,

                CreationDateHijri = coll.CreationDateHijri,

                Notes = coll.Notes,

                DepartmentApproval = coll.DepartmentApproval,

                Canceled = (coll.Canceled ?? false),

                MainType = coll.MainType,

                CreatedByUser = isArabicLanguage ? coll.CreatedByNavigation.Arabic_Name : coll.CreatedByNavigation.Name,

                CreatedBy = coll.CreatedBy,

                FileName = coll.FileName,

                WfMasterRequestsFiles = coll.WfMasterRequestsFiles,

                MasterRequestsSignatureFiles = coll.MasterRequestsSignatureFiles,

                ResidenceRequestNavigations = new ResidenceRequestDto
                {
                    MasterRequestCode = coll.MasterRequestCode,

                    ResidenceTypeCode = coll.ResidenceRequestNavigations.ResidenceTypeCode,

                    ResidenceRequestTypeName = isArabicLanguage ? coll.ResidenceRequestNavigations.ResidenceTypeCodeNavigation.Arabic_Name
                                    : coll.ResidenceRequestNavigations.ResidenceTypeCodeNavigation.Name,

                    Fee1 = coll.ResidenceRequestNavigations.Fee1,


                    Fee2 = coll.ResidenceRequestNavigations.Fee2,


                    Fee3 = coll.ResidenceRequestNavigations.Fee3,


                    Fee4 = coll.ResidenceRequestNavigations.Fee4,


                    Fee5 = coll.ResidenceRequestNavigations.Fee5,

                    ResidenceExpireDate = coll.ResidenceRequestNavigations.ResidenceExpireDate,

                    PaymentNo = coll.ResidenceRequestNavigations.PaymentNo,

                    ResidenceTypeCodeNavigation = new ResidenceTypeDto
                    {
                        Name = coll.ResidenceRequestNavigations.ResidenceTypeCodeNavigation.Name,
                        Arabic_Name = coll.ResidenceRequestNavigations.ResidenceTypeCodeNavigation.Arabic_Name
                    }
                }
            };

            return masterRequestFill;
        }

        /// <summary>
        /// Flattens a follow-up request: when MainType is above 0, the parent's residence details
        /// become the request's own and the parent link is dropped. This path dereferences the
        /// parent and its details, so the query must load both for follow-up requests. A null DTO
        /// is ignored.
        /// </summary>
        private void UpdateCancelRequestBusiness(WfMasterRequestDto masterRequestDto)
        {
            if (masterRequestDto != null)
            {
                if (masterRequestDto.MainType > 0)
                {
                    masterRequestDto.ParentRequestNavigation.ResidenceRequestNavigations.MasterRequestCodeNavigation
                        = null;

                    masterRequestDto.ResidenceRequestNavigations = masterRequestDto.ParentRequestNavigation.ResidenceRequestNavigations;
                    masterRequestDto.ParentRequestNavigation = null;
                }
            }
        }

        /// <summary>
        /// Same flattening as the WfMasterRequestDto overload. Overload resolution picks this one
        /// for the residence output DTO used by GetById and the detail methods.
        /// </summary>
        private void UpdateCancelRequestBusiness(WfResidenceRequestOutPutDto masterRequestDto)
        {
            if (masterRequestDto != null)
            {
                if (masterRequestDto.MainType > 0)
                {
                    masterRequestDto.ParentRequestNavigation.ResidenceRequestNavigations.MasterRequestCodeNavigation
                        = null;

                    masterRequestDto.ResidenceRequestNavigations = masterRequestDto.ParentRequestNavigation.ResidenceRequestNavigations;
                    masterRequestDto.ParentRequestNavigation = null;
                }
            }
        }

        /// <summary>
        /// Loads a request by id, maps it and flattens follow-ups. It throws NotExistException when
        /// no entity is found.
        /// </summary>
        public async Task<WfResidenceRequestOutPutDto> GetById(int id)
        {
            var date = _unitOfWork.ResidenceRequestRepo.GetById(id);

            if (date == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }

            WfResidenceRequestOutPutDto residenceRequest = _mapper.Map<WfResidenceRequestOutPutDto>(date);

            UpdateCancelRequestBusiness(residenceRequest);

            return residenceRequest;
        }

        /// <summary>
        /// Loads through the repository's GetWithOutSigById and returns the base
        /// WfMasterRequestDto, flattened by the matching overload.
        /// </summary>
        public WfMasterRequestDto GetWithOutSigById(int id)
        {
            var date = _unitOfWork.ResidenceRequestRepo.GetWithOutSigById(id);

            if (date == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }

            var residenceRequest = _mapper.Map<WfMasterRequestDto>(date);

            UpdateCancelRequestBusiness(residenceRequest);

            return residenceRequest;
        }

        #endregion

        #region commands

        /// <summary>
        /// Creates a request. It validates and mutates the model, commits the master and residence
        /// rows together, then handles attachments and mail using the committed request code. It
        /// returns the Commit result.
        /// </summary>
        public async Task<int> Add(WfResidenceRequestSaveDto dto)
        {
            var model = _mapper.Map<WfMasterRequestDto>(dto);

            // The track is checked only when one is supplied. A TrackCode of 0 skips the check
            // here, while Edit always checks.
            if (model.TrackCode != 0)
            {
                CheckTrackForType(model);
            }

            model.RequestTypeCode = (int)RequestType.ResidenceRequest;

            // A payment number is required when adding. Null and empty strings both fail before
            // any data is staged.
            if (string.IsNullOrEmpty(model.ResidenceRequestNavigations.PaymentNo))
            {
                throw new CustomException(
                    string.Format(ValidationMessageRes.PaymentNumberRequired));
            }

            // Fee validation can set fee fields to null on the model, so it runs before the entity
            // is built from the model.
            CheckValidationTypeResidencyFee(model);

            // The inherited Add builds and stages the master entity and returns the mail
            // recipients. Pending requests are not allowed to block this one.
            var entity = Add(model, out var lstMailAddresses, cantAddOtherReqWhenHavePending: false);

            // The residence detail row is staged separately, so both rows are saved by the single
            // Commit that follows.
            _unitOfWork.ResidenceRequestRepo.Add(entity.ResidenceRequestNavigations);

            var result = _unitOfWork.Commit();
            // The request code is read from the entity after Commit, when any database-assigned
            // key is set. The attachment folder and the mail both depend on it.
            model.MasterRequestCode = entity.MasterRequestCode;

            // Saves done as "save other" or sent from mobile go through the inherited
            // SaveAttachmentListFiles. Any other save moves files from the user's temp folder
            // through AddAttachmentListFiles.
            if (dto.ResidenceRequestNavigations.IsSaveOther || dto.IsFromMobile)
            {
                await SaveAttachmentListFiles(model);
            }
            else
            {
                await AddAttachmentListFiles(model);
            }

            CheckAndSendEmail(model, lstMailAddresses, model.CreatedBy, 1);

            return result;
        }

        /// <summary>
        /// Updates a request. The checks run in the same order as in Add, plus a permission check
        /// that decides whether the DisplayFromSig flag survives and whether mail is sent.
        /// </summary>
        public async Task<int> Edit(WfResidenceRequestSaveDto dto)
        {
            var model = _mapper.Map<WfMasterRequestDto>(dto);
            model.RequestTypeCode = (int)RequestType.ResidenceRequest;

            CheckTrackForType(model);
            CheckValidationTypeResidencyFee(model);

            // Checks whether the modifying user is authorized for the GenResidenceReqDefinition
            // screen. A missing ModifiedBy is checked as user 0.
            var currentSignerEmployee = _unitOfWork.WfCommenRepo.CheckAuthorization(model.ModifiedBy.GetValueOrDefault(), (int)SecurityScreen.GenResidenceReqDefinition);

            // DisplayFromSig is kept only for an existing request edited by an authorized user. In
            // every other case it is cleared.
            if (model.MasterRequestCode != null && model.DisplayFromSig && !currentSignerEmployee)
            {
                model.DisplayFromSig = false;
            }

            var entity = Edit(model, out var lstMailAddresses, cantAddOtherReqWhenHavePending: false);

            // Sets the residence row's key from the model. A null MasterRequestCode becomes 0.
            entity.ResidenceRequestNavigations.MasterRequestCode = model.MasterRequestCode.GetValueOrDefault();

            _unitOfWork.ResidenceRequestRepo.Edit(entity.ResidenceRequestNavigations);

            var result = _unitOfWork.Commit();

            // Edit always uses SaveAttachmentListFiles, whatever the save source.
            await SaveAttachmentListFiles(model);

            // An edit made from the signature view with DisplayFromSig still true sends no mail.
            if (!model.DisplayFromSig)
            {
                CheckAndSendEmail(model, lstMailAddresses, model.ModifiedBy.GetValueOrDefault(), 1);
            }

            return result;
        }

        /// <summary>
        /// Looks up the track configured for the employee and residence type and requires the
        /// model's TrackCode to equal it. For example, a configured track 7 with TrackCode 5
        /// throws, and so does a lookup that returns a different value from 0.
        /// </summary>
        public void CheckTrackForType(WfMasterRequestDto model)
        {
            var empTrack = GetOtherEmployeeTrack(model.EmployeeCode.GetValueOrDefault(),
                model.ResidenceRequestNavigations.ResidenceTypeCode, (int)RequestType.ResidenceRequest, false);

            if (empTrack != model.TrackCode)
            {
                throw new CustomException(AdministrativeRequestsRes.TrackCodeNotValidWithResidenceType);
            }
        }

        /// <summary>
        /// Applies one rule to fee codes 1 to 5. If an active fee type with that code exists, the
        /// matching FeeN must have a value. Otherwise FeeN is forced to null even when the caller
        /// sent one. For example, with active codes 1 and 3 only, Fee1 and Fee3 are required and
        /// Fee2, Fee4 and Fee5 are cleared.
        /// </summary>
        private void CheckValidationTypeResidencyFee(WfMasterRequestDto model)
        {
            // Loaded once; every check below reads this in-memory list of active fee types.
            var typeResidencyFeeList = _unitOfWork.TypeResidencyFeeRepo.GetAll().Where(p => p.IsActive).ToList();

            bool isArabicLanguage = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic;

            // Code 1
            bool isExistTypeResidenceFee1 = typeResidencyFeeList.Any(p => p.TypeResidencyFeeCode == 1);

            // The localized fee type name is used only to fill the required-fee message. It is
            // null when the code is inactive, in which case no message is built.
            string typeResidenceFee1
                = typeResidencyFeeList
                    .Where(p => p.TypeResidencyFeeCode == 1)
                    .Select(p => isArabicLanguage ? p.Arabic_Name
                : p.Name).FirstOrDefault();

            // Code 2
            bool isExistTypeResidenceFee2 = typeResidencyFeeList.Any(p => p.TypeResidencyFeeCode == 2);

            string typeResidenceFee2
                = typeResidencyFeeList
                    .Where(p => p.TypeResidencyFeeCode == 2)
                    .Select(p => isArabicLanguage ? p.Arabic_Name
                : p.Name).FirstOrDefault();

            // Code 3
            bool isExistTypeResidenceFee3 = typeResidencyFeeList.Any(p => p.TypeResidencyFeeCode == 3);

            string typeResidenceFee3
                = typeResidencyFeeList
                    .Where(p => p.TypeResidencyFeeCode == 3)
                    .Select(p => isArabicLanguage ? p.Arabic_Name
                : p.Name).FirstOrDefault();


            // Code 4
            bool isExistTypeResidenceFee4 = typeResidencyFeeList.Any(p => p.TypeResidencyFeeCode == 4);

            string typeResidenceFee4
                = typeResidencyFeeList
                    .Where(p => p.TypeResidencyFeeCode == 4)
                    .Select(p => isArabicLanguage ? p.Arabic_Name
                : p.Name).FirstOrDefault();

            // Code 5
            bool isExistTypeResidenceFee5 = typeResidencyFeeList.Any(p => p.TypeResidencyFeeCode == 5);

            string typeResidenceFee5
                = typeResidencyFeeList
                    .Where(p => p.TypeResidencyFeeCode == 5)
                    .Select(p => isArabicLanguage ? p.Arabic_Name
                : p.Name).FirstOrDefault();

            // 1
            if (isExistTypeResidenceFee1)
            {
                // Checks run in order 1 to 5 and throw on the first missing fee. A later fee is
                // therefore not reached, and not cleared, after an earlier one fails.
                if (!model.ResidenceRequestNavigations.Fee1.HasValue)
                {
                    throw
                        new CustomException(string.Format(AdministrativeRequestsRes.MsgFeeRequired, typeResidenceFee1));
                }
            }
            else
            {
                // Clears a fee whose type is inactive, so a stored request never carries a value
                // for a fee that is not offered.
                model.ResidenceRequestNavigations.Fee1 = null;
            }

            // 2
            if (isExistTypeResidenceFee2)
            {
                if (!model.ResidenceRequestNavigations.Fee2.HasValue)
                {
                    throw
                        new CustomException(string.Format(AdministrativeRequestsRes.MsgFeeRequired, typeResidenceFee2));
                }
            }
            else
            {
                model.ResidenceRequestNavigations.Fee2 = null;
            }

            // 3
            if (isExistTypeResidenceFee3)
            {
                if (!model.ResidenceRequestNavigations.Fee3.HasValue)
                {
                    throw
                        new CustomException(string.Format(AdministrativeRequestsRes.MsgFeeRequired, typeResidenceFee3));
                }
            }
            else
            {
                model.ResidenceRequestNavigations.Fee3 = null;
            }

            // 4
            if (isExistTypeResidenceFee4)
            {
                if (!model.ResidenceRequestNavigations.Fee4.HasValue)
                {
                    throw
                        new CustomException(string.Format(AdministrativeRequestsRes.MsgFeeRequired, typeResidenceFee4));
                }
            }
            else
            {
                model.ResidenceRequestNavigations.Fee4 = null;
            }

            // 5
            if (isExistTypeResidenceFee5)
            {
                if (!model.ResidenceRequestNavigations.Fee5.HasValue)
                {
                    throw
                        new CustomException(string.Format(AdministrativeRequestsRes.MsgFeeRequired, typeResidenceFee5));
                }
            }
            else
            {
                model.ResidenceRequestNavigations.Fee5 = null;
            }
        }

        /// <summary>
        /// Deletes a request. It stages the residence row and the master removal, commits, removes
        /// files only when the commit changed rows, and sends the delete mail in every case where
        /// no exception was thrown.
        /// </summary>
        public async Task<int> Remove(int id, int actionBy)
        {
            // Log data is handed to the unit of work before any change is staged, so the removals
            // below are logged with it.
            _unitOfWork.LogData = LogData;

            var entity = _unitOfWork.ResidenceRequestRepo.GetById(id);

            if (entity == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }

            // Only main requests (MainType 0) that have details remove the residence row here.
            // Follow-up requests leave it to the inherited Remove.
            if (entity.MainType == 0 && entity.ResidenceRequestNavigations != null)
            {
                _unitOfWork.ResidenceRequestRepo.Remove(entity);
            }

            await base.Remove(entity, actionBy);

            var result = _unitOfWork.Commit();

            // Attachments are deleted only after a commit that changed rows, so a failed or empty
            // save leaves the files in place.
            if (result > 0)
            {
                await RemoveAttachmentListFiles(entity);
                await RemoveAttachment(entity);
            }
            // The mail is sent even when the commit changed nothing.
            SendDeleteRequestMail(actionBy, entity);

            return result;
        }

        /// <summary>
        /// Sends the delete notification to the employee behind the first signature's user. It
        /// reads UserCode from FirstOrDefault, so the entity must carry at least one signature. The
        /// department, section, position and names come from the request's employee.
        /// </summary>
        private void SendDeleteRequestMail(int actionBy, WfMasterRequest entity)
        {
            List<EmployeeDto> lstMailAddresses = new List<EmployeeDto>();
            EmployeeDto creator1 =
                _mapper.Map<EmployeeDto>(_unitOfWork.SecurityUserRepo.GetEmployeeByUserCode(entity.WfMasterRequestsSignatures.FirstOrDefault().UserCode));
            EmployeeInfo creatorDetail =
                _unitOfWork.EmployeeRepo.GetEmployeeInfo(entity.EmployeeCode.GetValueOrDefault(), ApplicationContext.AppConfiguration.CurrentLanguage);

            lstMailAddresses.Add(creator1);
            // The request type record supplies the Arabic and English type names shown in the
            // mail.
            var departmentMail = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestType.ResidenceRequest);
            var DataDepartmentMail = departmentMail;
            var DepartmentMail = _mapper.Map<WfRequestTypeDto>(DataDepartmentMail);
            DataToSendToForDeletedRequest data = new DataToSendToForDeletedRequest();
            data.RequestTypeNameEn = DepartmentMail.RequestTypeNameEn;
            data.RequestTypeName = DepartmentMail.RequestTypeName;
            data.trackCode = entity.TrackCode;
            data.RequestTypeId = (int)RequestType.ResidenceRequest;
            data.RequestDate = entity.CreationDate;
            data.DepartmentName = creatorDetail.DepartmentName;
            data.DepartmentNameAr = creatorDetail.DepartmentNameAr;
            data.SectionNameAr = creatorDetail.SectionNameAr;
            data.SectionName = creatorDetail.SectionName;
            data.PositionNameAr = creatorDetail.PositionNameAr;
            data.PositionName = creatorDetail.PositionName;
            data.EmployeeName = creatorDetail.English_Name;
            data.EmployeeNameAr = creatorDetail.Arabic_Name;
            data.EmployeeCode = creatorDetail.EmployeeCode.ToString();
            DeletedRequestSendMail(data, actionBy, lstMailAddresses, EmailTemplateCodes.ResidenceRequests_Delete);
        }

        /// <summary>
        /// Lists candidate employees for a residence request of the given type. It joins employee
        /// extension rows (residence number and expiry) with the employees visible to the user,
        /// localizes lookup names, and drops employees who already have a request of that type.
        /// </summary>
        public List<EmployeeDto> GetEmployeeByDivisionAndResidenceType(int userCode, SearchEmployeeResidenceDto search)
        {
            // Codes of employees on which this user has full options. Only these employees show
            // their real TotalSalary; all others get 0.
            var userEmployeesFullOption = _unitOfWork.WfCommenRepo.GetEmployeesFullOptionByUserCode(userCode).Select(x => x.EmployeeCode).ToList();

            var employees = _unitOfWork.ResidenceRequestRepo.GetEmployees(userCode, search.divisionCodeList, search.HRStatusCodeList, search.generalTypeCode);

            var employeePositions = _unitOfWork.WfCommenRepo.GetPositionByCods(employees.Select(p => p.PositionCode).ToList());
            var nationalities = _unitOfWork.WfCommenRepo.GetNationality();
            var divisions = _unitOfWork.WfCommenRepo.GetAllDivision().ToList();
            var employeeLaborOfficeLst = _unitOfWork.WfCommenRepo.GetAllEmployeeLaborOffices();

            // When establishmentCodeList is null, no filter applies and this holds every employee
            // with a labor office row.
            var establishmentEmpCode = employeeLaborOfficeLst
                                            .WhereIf(search.establishmentCodeList != null, p => search.establishmentCodeList.Contains(p.EstablishmentCode))
                                            .Select(x => x.EmployeeCode).ToList();

            var sections = _unitOfWork.WfCommenRepo.GetSectionByCodes(employees.Select(p => p.SectionCode).ToList());
            var departments = _unitOfWork.WfCommenRepo.GetDepartmentByCodes(employees.Select(p => p.DepartmentCode).ToList());
            bool isArabicLanguage = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic;

            // Renew and New are the only residence types that add an expiry filter. Any other type
            // passes employees through regardless of expiry.
            bool isRenwal = search.ResidenceTypeCode == (int)ResidenceRequestTypeCode.Renew;
            bool isNew = search.ResidenceTypeCode == (int)ResidenceRequestTypeCode.New;
            // Employees who already have a request of this residence type are removed after the
            // join.
            var requestEmployeeCodes = _unitOfWork.ResidenceRequestRepo.GetRequestEmployeeCodes(search.ResidenceTypeCode);

            // Renew keeps expiry on or before the given date, or on or before today when no date
            // is given. New keeps only employees with no expiry date. ToList runs the filters
            // before the join, so the join and all name lookups run in memory. Name and
            // Arabic_Name are prefixed with the code, for example "105 - " followed by the name.
            var employeesDto = _unitOfWork.ResidenceRequestRepo.GetEmployeeExtend()
            .WhereIf(isRenwal && search.ResidenceExpireDate.HasValue, p => p.ResidenceExpireDate <= search.ResidenceExpireDate)
            .WhereIf(isRenwal && !search.ResidenceExpireDate.HasValue, p => p.ResidenceExpireDate <= DateTime.Today)
            .WhereIf(search.establishmentCodeList != null, p => establishmentEmpCode.Contains(p.EmployeeExtendCode))
            .WhereIf(isNew, p => !p.ResidenceExpireDate.HasValue)
               .ToList().Join(employees,
                             ex => ex.EmployeeExtendCode,
                             e => e.EmployeeCode,
                             (ex, e) => new EmployeeDto
                             {
                                 EmployeeCode = e.EmployeeCode,

                                 Name = e.EmployeeCode + " - " + e.Name,
                                 Arabic_Name = e.EmployeeCode + " - " + e.ArabicName,

                                 PositionName = employeePositions.Where(p => p.PositionCode == e.PositionCode).Select(p => isArabicLanguage
                                                   ? p.ArabicName : p.Name).FirstOrDefault(),

                                 ResidenceExpireDate = ex.ResidenceExpireDate,
                                 ResidenceExpireDateHijiri = ex.ResidenceExpireDateHijri,
                                 ResidenceNumber = ex.ResidenceNumber,

                                 TotalSalary = userEmployeesFullOption.Contains(e.EmployeeCode) ? (double?)e.TotalSalary : 0,

                                 ContractExpireDate = e.ContractExpireDate,
                                 NationalityCode = e.NationalityCode,
                                 DivisionCode = e.DivisionCode,
                                 HiringDate = e.HiringDate,
                                 EstablishmentCode = employeeLaborOfficeLst.FirstOrDefault(w => w.EmployeeCode == e.EmployeeCode).EstablishmentCode,
                                 HiringDateHijri = e.HiringDateHijri,
                                 DivisionName = divisions.Where(p => p.DivisionCode == e.DivisionCode)
                                                         .Select(p => isArabicLanguage
                                                         ? p.ArabicName : p.Name).FirstOrDefault(),

                                 NationalityName = nationalities.Where(p => (int)p.NationalityCode == e.NationalityCode).Select(p => isArabicLanguage
                                                    ? p.Arabic_Name : p.Name).FirstOrDefault(),

                             }).Where(e => !requestEmployeeCodes.Contains(e.EmployeeCode)).ToList();

            return employeesDto;

        }

        /// <summary>
        /// Returns every residence type, mapped to DTOs without filtering.
        /// </summary>
        public List<ResidenceTypeDto> GetResidenceType()
        {
            var coll = _unitOfWork.ResidenceTypeRepo.GetAll();

            return _mapper.Map<List<ResidenceTypeDto>>(coll);
        }

        /// <summary>
        /// The id is a request type id. It returns all residence types together with that request
        /// type's RequsetPrint setting.
        /// </summary>
        public async Task<ResidenceTypesAndRequestPrintDto> GetResidenceTypeAndRequestPrint(int id)
        {
            ResidenceTypesAndRequestPrintDto residenceTypesAndRequestPrint = new ResidenceTypesAndRequestPrintDto();
            var coll = await _unitOfWork.ResidenceTypeRepo.GetAllAsync();
            var model = _mapper.Map<List<ResidenceTypeDto>>(coll);
            var printRequest = await _unitOfWork.WfCommenRepo.GetRequestTypeAsync(id);
            residenceTypesAndRequestPrint.ResidenceTypesNavigation = model;
            residenceTypesAndRequestPrint.RequestPrint = printRequest.RequsetPrint;
            return residenceTypesAndRequestPrint;
        }

        /// <summary>
        /// Bundles the lookups the request screen needs. Only active fee types are included;
        /// nationalities and establishments are returned as the repository gives them.
        /// </summary>
        public ResidencyFeesNationalitiesEstablishment ResidencyFeesNationalitiesEstablishment()
        {
            ResidencyFeesNationalitiesEstablishment residencyFeesNationalitiesEstablishment = new ResidencyFeesNationalitiesEstablishment();

            //Residency Fees
            var residencyFee = _unitOfWork.TypeResidencyFeeRepo.GetAll().Where(p => p.IsActive).ToList();
            var residencyFees = _mapper.Map<List<TypeResidencyFeesDto>>(residencyFee);

            // Nationality
            var nationality = _unitOfWork.WfCommenRepo.GetNationality();
            var nationalities = _mapper.Map<List<NationalityDto>>(nationality);

            // Establishment
            var establishment = _unitOfWork.WfCommenRepo.GetEstablishment();
            var establishments = _mapper.Map<List<EstablishmentDto>>(establishment);
            residencyFeesNationalitiesEstablishment.ResidenceTypesNavigation = residencyFees;
            residencyFeesNationalitiesEstablishment.NationalityNavigation = nationalities;
            residencyFeesNationalitiesEstablishment.EstablishmentNavigation = establishments;
            return residencyFeesNationalitiesEstablishment;
        }

        /// <summary>
        /// Returns the active fee types, the same set that fee validation treats as required.
        /// </summary>
        public List<TypeResidencyFeesDto> GetTypeResidencyFee()
        {
            var residencyFee = _unitOfWork.TypeResidencyFeeRepo.GetAll().Where(p => p.IsActive).ToList();
            return _mapper.Map<List<TypeResidencyFeesDto>>(residencyFee);
        }

        /// <summary>
        /// Returns the track configured for the employee and residence type. A null or 0 track id
        /// throws, and so does a track id that maps to no track.
        /// </summary>
        public WfTrackDto GetTrackForResidenceType(int employeeCode, int residenceTypeCode)
        {
            var result =
                _unitOfWork.OtherEmployeeTrackRepo.GetOtherEmployeeTrack(employeeCode, (int)RequestType.ResidenceRequest, residenceTypeCode);

            if (result.GetValueOrDefault() == 0)
            {
                throw new NotExistException(WorkflowCommonRes.MsgEmployeeTrackNotExist);
            }

            var entity = _unitOfWork.TrackRepo.GetById(result.GetValueOrDefault());
            var returnResult = _mapper.Map<WfTrackDto>(entity);

            if (returnResult == null)
            {
                throw new NotExistException(WorkflowCommonRes.MsgEmployeeTrackNotExist);
            }

            return returnResult;
        }

        /// <summary>
        /// Changes only the payment number of the residence row and commits. The result is true
        /// when the commit changed at least one row. The method runs synchronously and wraps the
        /// result in a completed task.
        /// </summary>
        public Task<bool> ChangeResidenceRequestPaymentNo(int requestId, string paymentNo)
        {
            _unitOfWork.LogData = LogData;

            var entity = _unitOfWork.ResidenceRequestRepo.GetById(requestId);

            if (entity == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }

            // Dereferences ResidenceRequestNavigations, so the request must have a residence row
            // loaded.
            entity.ResidenceRequestNavigations.PaymentNo = paymentNo;

            _unitOfWork.ResidenceRequestRepo.Edit(entity.ResidenceRequestNavigations);

            return Task.FromResult(_unitOfWork.Commit() > 0);
        }

        /// <summary>
        /// Moves attachments from the current user's temp folder into the request's folder, then
        /// deletes files in that folder that are not in the list. Nothing happens when the list is
        /// null or empty.
        /// </summary>
        public async Task AddAttachmentListFiles(WfMasterRequestDto model)
        {
            if (model.WfMasterRequestsFiles?.Any() ?? false)
            {
                // Entries without a file name are dropped first. If that empties the list, the
                // cleanup below deletes every file already in the request folder.
                model.WfMasterRequestsFiles.RemoveAll(x => string.IsNullOrEmpty(x.FileName));

                string sourceFile;
                var attachmentDirectory = new LocalStorageManagement();

                // The destination folder is derived from the request code and type, so
                // MasterRequestCode must already be set, as it is after Commit in Add.
                var destinationPath
                    = attachmentDirectory.GetWorkFlowPathAttachment(model.MasterRequestCode.GetValueOrDefault(), (RequestType)model.RequestTypeCode);

                model.WfMasterRequestsFiles.ForEach(p =>
                {
                    var isGroup = model.ResidenceRequestNavigations.IsGroup;
                    var employeeCode = model.EmployeeCode.GetValueOrDefault();

                    // A single request looks up its temp file with the employee code appended, for
                    // example "passport.pdf" for employee 105 becomes "passport_105.pdf". A group
                    // request strips the last underscore part instead.
                    p.FileName = ProcessEmployeeCode(p.FileName, isGroup ? 0 : employeeCode);

                    sourceFile = Path.Combine(ApplicationContext.AppConfiguration.TempArchiveFolder,
                                                                ApplicationContext.AppConfiguration.CurrentUserFolderName,
                                                                p.FileName);
                    if (File.Exists(sourceFile))
                    {
                        if (!Directory.Exists(destinationPath))
                        {
                            Directory.CreateDirectory(destinationPath);
                        }

                        // The stored name has the employee suffix stripped again, so
                        // "passport_105.pdf" is saved as "passport.pdf". The list entry is updated
                        // to match, which the cleanup depends on.
                        var fileName = ProcessEmployeeCode(p.FileName);
                        p.FileName = fileName;
                        var destination = Path.Combine(destinationPath, fileName);

                        // Any existing file of the same name is removed before copying, so the new
                        // upload replaces it.
                        if (File.Exists(destination))
                        {
                            File.Delete(destination);
                        }

                        File.Copy(sourceFile, destination, true);

                        // A single request deletes its temp file right after copying. A group
                        // request keeps it so the next employee's call can copy the same file.
                        if (!isGroup)
                        {
                            if (File.Exists(sourceFile))
                            {
                                File.Delete(sourceFile);
                            }
                        }

                        // لايتم الرمي منها بالرحلات في كل مستخدم بيضيف
                        if (model.ResidenceRequestNavigations.LastLoop && isGroup)
                        {
                            // In a group, the temp file is deleted only on the call marked
                            // LastLoop.
                            File.Delete(sourceFile);
                        }
                    }
                });

                // Deletes files in the request folder whose names are not in the processed list,
                // so files removed from the request also disappear from disk.
                if (Directory.Exists(destinationPath))
                {
                    DirectoryInfo directoryInfo = new DirectoryInfo(destinationPath);

                    var directoryInfoList = directoryInfo.GetFiles();

                    foreach (var file in directoryInfoList)
                    {
                        if (!model.WfMasterRequestsFiles.Any(p => p.FileName == file.Name))
                        {
                            file.Delete();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With a positive employee code, it appends "_code" before the extension ("scan.pdf" with
        /// 105 gives "scan_105.pdf"). With 0, it cuts the name at its last underscore
        /// ("scan_105.pdf" gives "scan.pdf", and "my_scan.pdf" gives "my.pdf"). A name without an
        /// underscore is returned unchanged.
        /// </summary>
        private string ProcessEmployeeCode(string fileName, int employeeCode = 0)
        {
            var name = Path.GetFileNameWithoutExtension(fileName);
            var extension = Path.GetExtension(fileName);

            if (employeeCode > 0)
            {
                return $"{name}_{employeeCode}{extension}";
            }
            else
            {
                var index = name.LastIndexOf('_');
                if (index >= 0)
                {
                    name = name.Substring(0, index);
                }

                return $"{name}{extension}";
            }
        }
        #endregion
    }
}
