/*
 * Serves the job-request type of workflow request, reusing the master-request logic of the base
 * class for signatures, attachments and mail. Reads go through the unit of work's
 * NewJobRequestRepo and are mapped by AutoMapper into DTOs. For requests whose MainType is above
 * طلب_جديد, UpdateCancelRequestBusiness takes the job details from the parent request. Saves map
 * the incoming DTO to a master request, choose add or edit by whether MasterRequestCode is set,
 * commit, and then save attachments and send mail. Labels follow AppConfiguration.CurrentLanguage:
 * Arabic names when it is ar, other names otherwise.
 */
using AutoMapper;
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Transactions;
using SharedKernel.Global.Extensions;
using DALTATO.Exceptions;
using BLL.Workflow._IAppServices.RecruitRequests;
using Models.Workflow._IAppServices.RecruitRequests;
using DAL.Workflow.Entities.RecruitRequests;
using Models.Workflow;
using Models.Workflow.RecruitRequests.Dto;
using Models.Workflow.Resource;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Dapper;
using DALTATO.Tafqit;
using DAL.Workflow.EntityFrameworkCore;
using Models.Workflow.Common.AttachmentServices.Dto;
using DAL.Workflow.EntityFrameworkCore.IRepositories.BasicData;
using Logging;
using Models.Workflow.BasicData.Dto;

namespace BLL.Workflow.AppServices.RecruitRequests
{
    /// <summary>
    /// Keeps its own references to the unit of work and mapper alongside those passed to the base
    /// constructor, so its methods can reach repositories such as NewJobRequestRepo and
    /// MasterRequestRepo directly.
    /// </summary>
    public class NewJobRequestAppService : MasterRequestsAppService, INewJobRequestAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        public NewJobRequestAppService(IUnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }
        /// <summary>
        /// Overwrites whatever request type the caller put in the search with the job-request type.
        /// It then projects each matching master request into a grid row and pages the result with
        /// search.PagingRequest.
        /// </summary>
        public PagingResult<WfNewJobRequestOutPutGridDto> GetAll(RequestSearchDto search)
        {
            search.SrchRequestType = (int)RequestTypeEnum.طلب_وظيفة;
            // Reads the DisplayUserName flag for this request type straight from the branch
            // database, and FirstOrDefault yields 0 when no row exists. In the projection, 0 means
            // the pending signer is shown by the name of their linked employee when one exists,
            // and by their security user name otherwise.
            var displayUserName = DapperDataLayer.Query<byte>(ApplicationContext.ConnectionManager.BranchConnectionString, $@"SELECT DisplayUserName  FROM WF_RequestType WHERE RequestTypeId={(int)RequestTypeEnum.طلب_وظيفة}").FirstOrDefault();
            var searchMap = _mapper.Map<RequestSearchModel>(search);
            // JobName comes from the request's own job row for طلب_جديد requests and from the
            // parent request's job row for any other main type. UserPendingName is empty unless
            // DepartmentApproval equals CONST_CLOSE; in that case it is the first signature with
            // Turn 0 and Approved 0. IsEdit is true only when the creator is search.SrchUserId.
            var ret = _unitOfWork.NewJobRequestRepo.GetAll(searchMap)
             .Select(p => new WfNewJobRequestOutPutGridDto
             {
                 JobName = (AppConfiguration.CurrentLanguage == Languages.ar) ?
                p.MainType == (int)MainTypeEnum.طلب_جديد ? p.NewJobRequestNavigations.Arabic_Name : p.ParentRequestNavigation.NewJobRequestNavigations.Arabic_Name
                :
                p.MainType == (int)MainTypeEnum.طلب_جديد ? p.NewJobRequestNavigations.Name : p.ParentRequestNavigation.NewJobRequestNavigations.Name,

                 HaveAnyApproval = p.WfMasterRequestsSignatures.Any(s => s.Approved == (int)ApprovalState.Accepted || s.Approved == (int)ApprovalState.Refuse),

                 DepartmentApprovalName = AppConfiguration.CurrentLanguage == Languages.ar ? p.WfRequestStatus.RequestStatusName : p.WfRequestStatus.RequestStatusNameEn,

                 UserPendingName = p.DepartmentApproval != (int)DepartmentApprovalCons.CONST_CLOSE ? string.Empty :
                 p.WfMasterRequestsSignatures.Where(w => w.Turn == 0 && w.Approved == 0).Select(m => AppConfiguration.CurrentLanguage == Languages.ar
                    ? (displayUserName == 0 && m.UserCodeNavigation.EmployeeCodeNavigation != null ? m.UserCodeNavigation.EmployeeCodeNavigation.ArabicName : m.UserCodeNavigation.Arabic_Name)
                    : (displayUserName == 0 && m.UserCodeNavigation.EmployeeCodeNavigation != null ? m.UserCodeNavigation.EmployeeCodeNavigation.Name : m.UserCodeNavigation.Name)).FirstOrDefault(),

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

                 CreatedByUser = AppConfiguration.CurrentLanguage == Languages.ar ? p.CreatedByNavigation.Arabic_Name : p.CreatedByNavigation.Name,

                 TrackName = AppConfiguration.CurrentLanguage == Languages.ar ? p.TrackCodeNavigation.TrackName : p.TrackCodeNavigation.TrackNameEn,

                 TrackCanceledExist = _unitOfWork.MasterRequestRepo.TrackCanceledExist(p.MasterRequestCode),

                 IsEdit = (p.CreatedBy == search.SrchUserId) ? true : false

             }).ToPagingResult(search.PagingRequest);


            // An empty result is reported as NotExistException rather than returned as an empty
            // page, so callers must handle the exception when the Count is 0.
            if (!(ret.Count > 0))
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }

            return ret;

        }
        /// <summary>
        /// Loads and maps the request, moves the parent's job data in for non-new requests, and
        /// then replaces the conditions with the full choice list from GetConditionRead. That list
        /// is looked up by this request's own id.
        /// </summary>
        public async Task<WfNewJobRequestOutPutDto> GetById(int id)
        {
            var details = _unitOfWork.NewJobRequestRepo.GetById(id);

            if (details == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            var data = _mapper.Map<WfNewJobRequestOutPutDto>(details);

            UpdateCancelRequestBusiness(data);

            data.NewJobRequestNavigations.NewJobRequestConditionNavigations = GetConditionRead(id);
            return data;
        }
        /// <summary>
        /// Builds a fresh view DTO instead of returning the mapped one, and resolves localized
        /// names for status, creator, job and its lookups.
        /// </summary>
        public async Task<WfMasterRequestDto> GetDetails(int id)
        {
            var isArabicLanguage = (AppConfiguration.CurrentLanguage == Languages.ar);

            var details = _unitOfWork.NewJobRequestRepo.GetDetails(id);
            if (details == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            WfMasterRequestDto data = _mapper.Map<WfMasterRequestDto>(details);

            // Must run before the view is built, so that for requests above طلب_جديد the job
            // fields read below come from the parent request. Each lookup name (section, level,
            // grade, general type) is an empty string when its code is null, or empty in the case
            // of the section, so a navigation is read only when its code is set.
            UpdateCancelRequestBusiness(data);
            // Check If remove-button not appeared
            var retView = new WfMasterRequestDto
            {
                // فى حالة ان تكون المرحلة ليها منفذين بينفذ منهم واحد فقط او نفذ
                HaveAnyApproval = data.WfMasterRequestsSignatures.Any(s => s.Approved == (int)ApprovalState.Accepted || s.Approved == (int)ApprovalState.Refuse),

                DepartmentApprovalName = (isArabicLanguage ? data.WfRequestStatus.RequestStatusName : data.WfRequestStatus.RequestStatusNameEn),

                UserPendingName = data.DepartmentApproval != (int)DepartmentApprovalCons.CONST_CLOSE ? string.Empty :
                 data.WfMasterRequestsSignatures.Where(w => w.Turn == 0 && w.Approved == 0).Select(m => isArabicLanguage ? m.UserCodeNavigation.EmployeeCodeNavigation.Arabic_Name : m.UserCodeNavigation.EmployeeCodeNavigation.Name).FirstOrDefault(),
                RequestDate = data.RequestDate,

                RequestDateHijri = data.RequestDateHijri,

                MasterRequestCode = data.MasterRequestCode,

                TrackCode = data.TrackCode,

                CreationDate = data.CreationDate,

                CreationDateHijri = data.CreationDateHijri,

                Notes = data.Notes,

                DepartmentApproval = data.DepartmentApproval,

                Canceled = data.Canceled ?? false,

                MainType = data.MainType,

                CreatedByUser = isArabicLanguage ? data.CreatedByNavigation.Arabic_Name : data.CreatedByNavigation.Name,

                CreatedBy = data.CreatedBy,

                FileName = data.FileName,


                WfMasterRequestsSignatures = data.WfMasterRequestsSignatures,

                NewJobRequestNavigations = new NewJobRequestDto
                {
                    JobName = isArabicLanguage ? data.NewJobRequestNavigations.Arabic_Name : data.NewJobRequestNavigations.Name,
                    Responsibilitie = data.NewJobRequestNavigations.Responsibilitie,
                    LevelCode = data.NewJobRequestNavigations.LevelCode,
                    SectionCode = data.NewJobRequestNavigations.SectionCode,
                    EmployeeGradeCode = data.NewJobRequestNavigations.EmployeeGradeCode,
                    GeneralTypeCode = data.NewJobRequestNavigations.GeneralTypeCode,

                    SectionName = (!string.IsNullOrEmpty(data.NewJobRequestNavigations.SectionCode) ? (isArabicLanguage ? data.NewJobRequestNavigations.SectionCodeNavigation.Arabic_Name : data.NewJobRequestNavigations.SectionCodeNavigation.Name) : string.Empty),

                    LevelName = (data.NewJobRequestNavigations.LevelCode != null ? (isArabicLanguage ? data.NewJobRequestNavigations.LevelCodeNavigation.Arabic_Name : data.NewJobRequestNavigations.LevelCodeNavigation.Name) : string.Empty),

                    GradeName = (data.NewJobRequestNavigations.EmployeeGradeCode != null ? (isArabicLanguage ? data.NewJobRequestNavigations.EmployeeGradeCodeNavigation.Arabic_Name : data.NewJobRequestNavigations.EmployeeGradeCodeNavigation.Name) : string.Empty),

                    GeneralTypeName = (data.NewJobRequestNavigations.GeneralTypeCode != null ? (isArabicLanguage ? data.NewJobRequestNavigations.GeneralTypeCodeNavigation.Arabic_Name : data.NewJobRequestNavigations.GeneralTypeCodeNavigation.Name) : string.Empty),

                }
            };

            // WfMasterRequestsSignatures is passed through as mapped, so callers see every
            // signature and not just the pending one.
            return retView;


        }

        /// <summary>
        /// Uses the same repository query as GetDetails but returns the mapped DTO with only the
        /// parent swap applied and no localized names resolved.
        /// </summary>
        public async Task<WfNewJobRequestOutPutDto> GetDetailsForNewJobFront(int id)
        {

            var ret = _unitOfWork.NewJobRequestRepo.GetDetails(id);


            if (ret == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }

            WfNewJobRequestOutPutDto data = _mapper.Map<WfNewJobRequestOutPutDto>(ret);

            UpdateCancelRequestBusiness(data);

            return data;
        }

        /// <summary>
        /// Same shape as GetDetailsForNewJobFront, but it loads through the repository's
        /// GetWithOutSigById query and returns the master-request DTO.
        /// </summary>
        public WfMasterRequestDto GetWithOutSigById(int id)
        {
            var details = _unitOfWork.NewJobRequestRepo.GetWithOutSigById(id);

            if (details == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }

            var data = _mapper.Map<WfMasterRequestDto>(details);

            UpdateCancelRequestBusiness(data);

            return data;
        }
        public async Task<int> Remove(int id, int actionBy)
        {
            // Hands the service's LogData to the unit of work before anything is removed or
            // committed.
            _unitOfWork.LogData = LogData;
            var entity = _unitOfWork.NewJobRequestRepo.GetById(id);

            if (entity == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            try
            {
                // Only a طلب_جديد request has its job row removed here. For other main types the
                // job details are read from the parent request (see UpdateCancelRequestBusiness),
                // so only base.Remove runs for them.
                if (entity.MainType == (int)MainTypeEnum.طلب_جديد)
                {
                    _unitOfWork.NewJobRequestRepo.Remove(entity);
                }
                await base.Remove(entity, actionBy);
                // A single commit applies both staged removals. Attachment files and records are
                // deleted only when Commit reports more than 0 affected rows.
                var result = _unitOfWork.Commit();

                if (result > 0)
                {
                    await RemoveAttachmentListFiles(entity);
                    await RemoveAttachment(entity);
                }

                // The deletion mail is sent whatever the commit result was.
                SendDeleteRequestMail(actionBy, entity);

                return result;

            }
            catch (Exception)
            {
                // Any exception raised by the removal, commit, attachment cleanup or mail step
                // surfaces as NotExistException carrying MsgGeneralError.
                throw new NotExistException(ValidationMessageRes.MsgGeneralError);
            }
        }

        /// <summary>
        /// Addresses the mail to the employee of the request's first signature's user. The
        /// creator's employee info fills the department, section, position, name and code fields in
        /// both languages.
        /// </summary>
        private void SendDeleteRequestMail(int actionBy, DAL.Workflow.Entities.WfMasterRequest entity)
        {
            List<EmployeeDto> mailAddresses = new List<EmployeeDto>(); ;

            // fetch Approver employee data
            EmployeeDto ApproverEmployeeData = _mapper.Map<EmployeeDto>(_unitOfWork.SecurityUserRepo.GetEmployeeByUserCode(entity.WfMasterRequestsSignatures.FirstOrDefault().UserCode));
            // fetch Created employee data
            var createdEmployeeData = _unitOfWork.SecurityUserRepo.GetEmployeeByUserCode(entity.CreatedBy);
            // fetch Created InfoData employee data
            var CreatedEmployeeInfoData = _unitOfWork.EmployeeRepo.GetEmployeeInfo(createdEmployeeData.EmployeeCode, AppConfiguration.CurrentLanguage);

            // The approver is the only recipient; the creator's data goes only into the message
            // fields below.
            mailAddresses.Add(ApproverEmployeeData);

            // fetch RequestType
            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestTypeEnum.طلب_وظيفة);
            var requestTypeDto = _mapper.Map<WfRequestTypeDto>(requestType);

            DataToSendToForDeletedRequest dataToSend = new DataToSendToForDeletedRequest();
            dataToSend.RequestTypeNameEn = requestTypeDto.RequestTypeNameEn;
            dataToSend.RequestTypeName = requestTypeDto.RequestTypeName;
            dataToSend.trackCode = entity.TrackCode;
            dataToSend.RequestTypeId = (int)RequestTypeEnum.طلب_وظيفة;
            dataToSend.RequestDate = entity.CreationDate;
            dataToSend.DepartmentName = CreatedEmployeeInfoData.DepartmentName;
            dataToSend.DepartmentNameAr = CreatedEmployeeInfoData.DepartmentNameAr;
            dataToSend.SectionNameAr = CreatedEmployeeInfoData.SectionNameAr;
            dataToSend.SectionName = CreatedEmployeeInfoData.SectionName;
            dataToSend.PositionNameAr = CreatedEmployeeInfoData.PositionNameAr;
            dataToSend.PositionName = CreatedEmployeeInfoData.PositionName;
            dataToSend.EmployeeName = CreatedEmployeeInfoData.English_Name;
            dataToSend.EmployeeNameAr = CreatedEmployeeInfoData.Arabic_Name;
            dataToSend.EmployeeCode = CreatedEmployeeInfoData.EmployeeCode.ToString();

            // Passes the deleted-request template code and actionBy to the base class's
            // DeletedRequestSendMail.
            DeletedRequestSendMail(dataToSend, actionBy, mailAddresses, EmailTemplateCodes.طلب_محذوف);
        }

        /// <summary>
        /// base.Add builds and stages the master request with attch set to false, because
        /// SaveNewJobRequest saves attachments separately after the commit. The job row is then
        /// staged and both are committed together.
        /// </summary>
        private int Add(WfMasterRequestDto model, out List<EmployeeDto> lstMailAddresses)
        {
            var entity = base.Add(model, out lstMailAddresses, attch: false);

            _unitOfWork.NewJobRequestRepo.Add(entity.NewJobRequestNavigations);


            var ret = _unitOfWork.Commit();

            // Copies the request code back into the model after Commit, so the later
            // SaveAttachment and CheckAndSendEmail calls see the code of the new request.
            model.MasterRequestCode = entity.MasterRequestCode;

            return ret;
        }
        /// <summary>
        /// Mirrors Add: base.Edit with attch set to false, then the job row and its conditions are
        /// updated and committed in one Commit.
        /// </summary>
        private int Edit(WfMasterRequestDto model, out List<EmployeeDto> lstMailAddresses)
        {
            var entity = base.Edit(model, out lstMailAddresses, attch: false);

            // Keys the job row to the model's code, using 0 if it is null. SaveNewJobRequest
            // reaches Edit only when the code is set.
            entity.NewJobRequestNavigations.MasterRequestCode = model.MasterRequestCode ?? 0;

            // Stamps every condition row with the master request code so the edited conditions
            // stay tied to this request. ForEach changes the row objects themselves, not copies of
            // them.
            entity.NewJobRequestNavigations.NewJobRequestConditionNavigations.ToList().ForEach(x => x.MasterRequestCode = entity.MasterRequestCode);

            _unitOfWork.NewJobRequestRepo.Edit(entity.NewJobRequestNavigations);

            var result = _unitOfWork.Commit();
            return result;


        }

        public async Task SaveNewJobRequest(WfNewJobRequestSaveDto dto, long id = 0)
        {
            _unitOfWork.LogData = LogData;
            WfMasterRequestDto masterRequest = _mapper.Map<WfMasterRequestDto>(dto);

            try
            {
                // A request with no MasterRequestCode is treated as new; any code, including 0,
                // means edit.
                var isEdit = masterRequest.MasterRequestCode != null;


                List<EmployeeDto> lstMailAddresses = new List<EmployeeDto>();



                if (!isEdit)
                {
                    // The returned row counts are ignored. Only the out list of mail recipients
                    // filled by the base class is used below.
                    Add(masterRequest, out lstMailAddresses);
                }
                else
                {
                    Edit(masterRequest, out lstMailAddresses);
                }

                // Runs after the commit inside Add or Edit, so a new request already has the code
                // that Add wrote back into masterRequest.
                await SaveAttachment(masterRequest);
                // The actor is ModifiedBy for edits, or 0 when it is null, and CreatedBy for new
                // requests.
                var actionBy = isEdit ? masterRequest.ModifiedBy.GetValueOrDefault() : (int)masterRequest.CreatedBy;
                CheckAndSendEmail(masterRequest, lstMailAddresses, actionBy, 1);

            }
            catch (Exception ex)
            {
                // Any failure during add, edit, attachment saving or mailing is rethrown as
                // CustomException carrying only the message text.
                throw new CustomException(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Returns the request's chosen conditions first with IsSelected true, followed by every
        /// other condition with IsSelected false. For example, with chosen codes 3 and 7 and a
        /// catalog of codes 1 to 8, the list is 3 and 7 selected, then the other six unselected.
        /// With a null code, nothing counts as chosen and the whole catalog comes back unselected.
        /// </summary>
        public List<NewJobRequestConditionDto> GetConditionRead(int? masterRequestCode)
        {
            var conditionList = new List<NewJobRequestConditionDto>();
            var conditionCode = new List<int>();
            if (masterRequestCode != null)
            {
                // The cast is safe from null here because of the check above, and the codes
                // collected here are the ones excluded from the unselected list.
                var actualCondition = _unitOfWork.NewJobRequestRepo.GetRequestCondition((int)masterRequestCode);
                conditionCode = actualCondition.Select(p => p.ConditionCode).ToList();
                var result = actualCondition.Select(p =>
                new NewJobRequestConditionDto
                {
                    IsSelected = true,
                    ConditionName = (AppConfiguration.CurrentLanguage == Languages.ar) ? p.ConditionCodeNavigation.Name : p.ConditionCodeNavigation.Arabic_Name,
                    MasterRequestCode = p.MasterRequestCode,
                    ConditionCode = p.ConditionCode,
                    ConditionCategoryCode = p.ConditionCodeNavigation.ConditioncategoryCode,
                    ConditionCategoryName = (AppConfiguration.CurrentLanguage == Languages.ar) ? p.ConditionCodeNavigation.ConditionCategoryCodeNavgation.Arabic_Name : p.ConditionCodeNavigation.ConditionCategoryCodeNavgation.Name,

                }

                ).ToList(); conditionList.AddRange(result);
            }

            // The exclusion list is empty when masterRequestCode is null, so all conditions are
            // returned. The unselected rows carry the given code, or 0 when there is none.
            var allCondition = _unitOfWork.NewJobRequestRepo.GetConditionsNotInRequestCondition(conditionCode);
            var conditionChoices = allCondition.Select(p =>
            new NewJobRequestConditionDto
            {
                IsSelected = false,
                ConditionName = (AppConfiguration.CurrentLanguage == Languages.ar) ? p.Name : p.Arabic_Name,
                MasterRequestCode = masterRequestCode.GetValueOrDefault(),
                ConditionCode = p.ConditionCode,
                ConditionCategoryCode = p.ConditioncategoryCode,
                ConditionCategoryName = (AppConfiguration.CurrentLanguage == Languages.ar) ? p.ConditionCategoryCodeNavgation.Arabic_Name : p.ConditionCategoryCodeNavgation.Name
            }

            ).ToList();
            conditionList.AddRange(conditionChoices);

            return conditionList;
        }
        /// <summary>
        /// For requests whose MainType is above طلب_جديد, the job navigation, its lookups and its
        /// conditions are replaced by the parent request's. A null DTO or a طلب_جديد request is
        /// left untouched.
        /// </summary>
        private void UpdateCancelRequestBusiness(WfMasterRequestDto masterRequestDto)
        {

            // @@Check IsCancledRequest
            if (masterRequestDto != null && masterRequestDto.MainType > (int)MainTypeEnum.طلب_جديد)
            {
                // == removing circularReference
                masterRequestDto.ParentRequestNavigation.NewJobRequestNavigations.MasterRequestsCodeNavigation = null;
                masterRequestDto.NewJobRequestNavigations = masterRequestDto.ParentRequestNavigation.NewJobRequestNavigations;
                masterRequestDto.NewJobRequestNavigations.SectionCodeNavigation = masterRequestDto.ParentRequestNavigation.NewJobRequestNavigations.SectionCodeNavigation;
                masterRequestDto.NewJobRequestNavigations.LevelCodeNavigation = masterRequestDto.ParentRequestNavigation.NewJobRequestNavigations.LevelCodeNavigation;
                masterRequestDto.NewJobRequestNavigations.EmployeeGradeCodeNavigation = masterRequestDto.ParentRequestNavigation.NewJobRequestNavigations.EmployeeGradeCodeNavigation;
                masterRequestDto.NewJobRequestNavigations.GeneralTypeCodeNavigation = masterRequestDto.ParentRequestNavigation.NewJobRequestNavigations.GeneralTypeCodeNavigation;
                masterRequestDto.NewJobRequestNavigations.NewJobRequestConditionNavigations = masterRequestDto.ParentRequestNavigation.NewJobRequestNavigations.NewJobRequestConditionNavigations;
                // Clears the parent link last, because the assignments above still read through
                // it.
                masterRequestDto.ParentRequestNavigation = null;
            }
        }

        /// <summary>
        /// Same swap as the master-request overload, for the output DTO. Only the job navigation
        /// and its conditions are taken from the parent.
        /// </summary>
        private void UpdateCancelRequestBusiness(WfNewJobRequestOutPutDto masterRequestDto)
        {

            // @@Check IsCancledRequest
            if (masterRequestDto != null && masterRequestDto.MainType > (int)MainTypeEnum.طلب_جديد)
            {
                // == removing circularReference
                masterRequestDto.ParentRequestNavigation.NewJobRequestNavigations.MasterRequestsCodeNavigation = null;
                masterRequestDto.NewJobRequestNavigations = masterRequestDto.ParentRequestNavigation.NewJobRequestNavigations;
                masterRequestDto.NewJobRequestNavigations.NewJobRequestConditionNavigations = masterRequestDto.ParentRequestNavigation.NewJobRequestNavigations.NewJobRequestConditionNavigations;
                masterRequestDto.ParentRequestNavigation = null;
            }
        }
        /// <summary>
        /// When SrchMainType is above 0, every row on the page gets the parent swap. Otherwise each
        /// row is given its approval flag, its track-cancel flag and, for its creator, IsEdit.
        /// </summary>
        private void UpdateSearchCancelRequestBusiness(RequestSearchDto search, PagingResult<WfNewJobRequestOutPutDto> pagingResult)
        {
            // @@Check IsCancledRequest
            if (search.SrchMainType > 0 && pagingResult != null && pagingResult.Items != null)
            {
                pagingResult.Items.ForEach(p =>
                    {
                        // == removing circularReference
                        p.ParentRequestNavigation.NewJobRequestNavigations.MasterRequestsCodeNavigation = null;
                        p.NewJobRequestNavigations = p.ParentRequestNavigation.NewJobRequestNavigations;
                        p.NewJobRequestNavigations.NewJobRequestConditionNavigations = null;
                        p.NewJobRequestNavigations.NewJobRequestConditionNavigations = p.ParentRequestNavigation.NewJobRequestNavigations.NewJobRequestConditionNavigations;
                        p.ParentRequestNavigation = null;
                    });
            }
            else
            {
                pagingResult.Items.ForEach(p =>
                    {
                        // Runs one signature query per row, so a page of 20 rows costs 20 queries
                        // here and 20 more for TrackCanceledExist. A row counts as approved once
                        // any signature is Accepted or Refuse.
                        p.HaveAnyApproval = _unitOfWork.MasterRequestRepo.GetMasterRequestsSignatures(p.MasterRequestCode.GetValueOrDefault())
                       .Any(s => s.Approved == (int)ApprovalState.Accepted || s.Approved == (int)ApprovalState.Refuse);

                        p.TrackCanceledExist = _unitOfWork.MasterRequestRepo.TrackCanceledExist(p.MasterRequestCode.GetValueOrDefault());

                        // IsEdit is only ever set to true here. Rows created by other users keep
                        // whatever value the mapping gave them.
                        if (p.CreatedBy == search.SrchUserId)
                        {
                            p.IsEdit = true;
                        }
                    }
                );
            }


        }
    }
}
