using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using Models.Workflow;
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Models.Workflow.Resource;
using SST.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BLL.Workflow.AppServices
{
    // The piece of MasterRequestsAppService that its other pieces call but the first commit lacks.
    public partial class MasterRequestsAppService
    {
        // The Azure DevOps organization, project and personal access token that help-desk work
        // items go to (settings AzureDevOps:Organization, Project and Pat).
        private readonly string _organization = AppConfiguration.Configuration["AzureDevOps:Organization"];
        private readonly string _project = AppConfiguration.Configuration["AzureDevOps:Project"];
        private readonly string _pat = AppConfiguration.Configuration["AzureDevOps:Pat"];

        public MasterRequestsAppService(IUnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }

        /// <summary>
        /// The notification of a request whose type keeps its six state templates one after the
        /// other from its New one (NotificationTemplateCodes): the template of the state reached,
        /// rendered with the request's employee, date and notes, who signed, who receives it and
        /// the link to sign.
        /// </summary>
        private MobileNotificationTemplateDto GetMobileNotificationForRequestState(WfMasterRequestDto masterRequest, FirebaseNotificationCommenDto firebaseNotificationCommenDto, NotificationTemplateCodes newTemplateCode)
        {
            int state;
            switch (firebaseNotificationCommenDto.TemplateStatus)
            {
                case RequestStates.Transferred:
                    state = 1;
                    break;
                case RequestStates.Rejected:
                    state = 2;
                    break;
                case RequestStates.ReturnedForCompletion:
                    state = 3;
                    break;
                case RequestStates.Dispatched:
                    state = 4;
                    break;
                case RequestStates.SendChangesRequested:
                    state = 5;
                    break;
                default:
                    state = 0;
                    break;
            }
            var template = _unitOfWork.WfCommenRepo.GetTemplateByNotificationTypeForRequest((int)newTemplateCode + state, masterRequest.RequestTypeCode, 0);
            var mobileNotificationTemplateDto = _mapper.Map<MobileNotificationTemplateDto>(template);
            var employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(masterRequest.EmployeeCode.GetValueOrDefault(), AppConfiguration.CurrentLanguage, 0);
            var requestType = _mapper.Map<WfRequestTypeDto>(_unitOfWork.WfCommenRepo.GetRequestType(masterRequest.RequestTypeCode));
            GetReceiverUser(firebaseNotificationCommenDto.MailingList, out string receiverUserNameAr, out string receiverUserNameEn);
            var fields = new RequestFields
            {
                EmployeeCode = employee?.EmployeeCode.ToString(),
                EmployeeName = employee?.English_Name,
                EmployeeNameAr = employee?.Arabic_Name,
                DepartmentName = employee?.DepartmentName,
                DepartmentNameAr = employee?.DepartmentNameAr,
                SectionName = employee?.SectionName,
                SectionNameAr = employee?.SectionNameAr,
                PositionName = employee?.PositionName,
                PositionNameAr = employee?.PositionNameAr,
                RequestDate = masterRequest.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                RequestDateEn = masterRequest.RequestDate.GetValueOrDefault().ToString("dd-MM-yyyy"),
                RequestContent = masterRequest.Notes,
                SignatoryName = firebaseNotificationCommenDto.CurrentEmployeeDto == null ? string.Empty : firebaseNotificationCommenDto.CurrentEmployeeDto.English_Name,
                SignatoryNameAr = firebaseNotificationCommenDto.CurrentEmployeeDto == null ? string.Empty : firebaseNotificationCommenDto.CurrentEmployeeDto.Arabic_Name,
                ReceiverUserNameEn = receiverUserNameEn,
                ReceiverUserNameAr = receiverUserNameAr,
                SignatureLink = GetSignatureLink(requestType, masterRequest.MasterRequestCode.GetValueOrDefault())
            };
            mobileNotificationTemplateDto.Body = mobileNotificationTemplateDto.Body.RazorParse(fields);
            mobileNotificationTemplateDto.Arabic_Body = mobileNotificationTemplateDto.Arabic_Body.RazorParse(fields);
            return mobileNotificationTemplateDto;
        }

        private MobileNotificationTemplateDto GetMobileNotificationForMaintenanceRequest(WfMasterRequestDto masterRequest, FirebaseNotificationCommenDto firebaseNotificationCommenDto)
        {
            return GetMobileNotificationForRequestState(masterRequest, firebaseNotificationCommenDto, NotificationTemplateCodes.MobileNotificationForMaintenanceRequestNew);
        }

        private MobileNotificationTemplateDto GetMobileNotificationForVehicleRequest(WfMasterRequestDto masterRequest, FirebaseNotificationCommenDto firebaseNotificationCommenDto)
        {
            return GetMobileNotificationForRequestState(masterRequest, firebaseNotificationCommenDto, NotificationTemplateCodes.MobileNotificationForVehicleRequestNew);
        }

        private MobileNotificationTemplateDto GetMobileNotificationForMedicalInquiryRequest(WfMasterRequestDto masterRequest, FirebaseNotificationCommenDto firebaseNotificationCommenDto)
        {
            return GetMobileNotificationForRequestState(masterRequest, firebaseNotificationCommenDto, NotificationTemplateCodes.MobileNotificationForMedicalInquiryRequestNew);
        }

        private MobileNotificationTemplateDto GetMobileNotificationForResidenceRequest(WfMasterRequestDto masterRequest, FirebaseNotificationCommenDto firebaseNotificationCommenDto)
        {
            return GetMobileNotificationForRequestState(masterRequest, firebaseNotificationCommenDto, NotificationTemplateCodes.MobileNotificationForResidenceRequestNew);
        }

        private MobileNotificationTemplateDto GetMobileNotificationForMedicalInsuranceRegisterRequest(WfMasterRequestDto masterRequest, FirebaseNotificationCommenDto firebaseNotificationCommenDto)
        {
            return GetMobileNotificationForRequestState(masterRequest, firebaseNotificationCommenDto, NotificationTemplateCodes.MobileNotificationForMedicalInsuranceRegisterRequestNew);
        }

        private MobileNotificationTemplateDto GetMobileNotificationForMedicalInsuranceCancelRequest(WfMasterRequestDto masterRequest, FirebaseNotificationCommenDto firebaseNotificationCommenDto)
        {
            return GetMobileNotificationForRequestState(masterRequest, firebaseNotificationCommenDto, NotificationTemplateCodes.MobileNotificationForMedicalInsuranceCancelRequestNew);
        }

        private MobileNotificationTemplateDto GetMobileNotificationForTransferRequest(WfMasterRequestDto masterRequest, FirebaseNotificationCommenDto firebaseNotificationCommenDto)
        {
            return GetMobileNotificationForRequestState(masterRequest, firebaseNotificationCommenDto, NotificationTemplateCodes.MobileNotificationForTransferRequestNew);
        }

        private MobileNotificationTemplateDto GetMobileNotificationForBackToWorkRequest(WfMasterRequestDto masterRequest, FirebaseNotificationCommenDto firebaseNotificationCommenDto)
        {
            return GetMobileNotificationForRequestState(masterRequest, firebaseNotificationCommenDto, NotificationTemplateCodes.MobileNotificationForBackToWorkRequestNew);
        }

        private MobileNotificationTemplateDto GetMobileNotificationForNewJobRequest(WfMasterRequestDto masterRequest, FirebaseNotificationCommenDto firebaseNotificationCommenDto)
        {
            return GetMobileNotificationForRequestState(masterRequest, firebaseNotificationCommenDto, NotificationTemplateCodes.MobileNotificationForNewJobRequestNew);
        }

        private MobileNotificationTemplateDto GetMobileNotificationForTargetRequest(WfMasterRequestDto masterRequest, FirebaseNotificationCommenDto firebaseNotificationCommenDto)
        {
            return GetMobileNotificationForRequestState(masterRequest, firebaseNotificationCommenDto, NotificationTemplateCodes.MobileNotificationForTargetRequestNew);
        }

        /// <summary>
        /// Builds a new request from the model and stages it with its signatures along its track: it
        /// is pending (DepartmentApproval 0) and created now. With cantAddOtherReqWhenHavePending, an
        /// employee whose request of the type still waits for approval cannot add another; with
        /// attch, the request keeps the model's file names as its file rows. Returns the entity (the
        /// caller stages its detail and commits) and, in lstMailAddresses, the first approver to notify.
        /// </summary>
        public WfMasterRequest Add(WfMasterRequestDto model, out List<EmployeeDto> lstMailAddresses, bool cantAddOtherReqWhenHavePending = true, bool attch = true)
        {
            _unitOfWork.LogData = LogData;
            if (cantAddOtherReqWhenHavePending && model.EmployeeCode.HasValue
                && _unitOfWork.MasterRequestRepo.HavePendingRequest(model.EmployeeCode.Value, model.RequestTypeCode))
            {
                throw new CustomException(ValidationMessageRes.MsgHavePendingRequest);
            }
            var entity = _mapper.Map<WfMasterRequest>(model);
            entity.MasterRequestCode = 0;
            entity.CreationDate = DateTime.Now;
            entity.RequestDate = model.RequestDate ?? entity.CreationDate;
            entity.DepartmentApproval = 0;
            if (!attch)
            {
                entity.WfMasterRequestsFiles = null;
            }
            SaveRequestSignatures(entity, true, out lstMailAddresses);
            _unitOfWork.MasterRequestRepo.Add(entity);
            model.EmployeeCode = entity.EmployeeCode;
            model.CreationDate = entity.CreationDate;
            return entity;
        }

        /// <summary>
        /// Stages the model's changes to its stored request: who created it, when, its main type and
        /// state stay; the signatures are built again along the track (kept as they are unless the
        /// config value WFDeleteSignatureAndAddInRequestModified is on). The request must exist, and
        /// only who added it may edit it, while no signer has answered. The flags are those of Add.
        /// </summary>
        public WfMasterRequest Edit(WfMasterRequestDto model, out List<EmployeeDto> lstMailAddresses, bool cantAddOtherReqWhenHavePending = true, bool attch = true)
        {
            _unitOfWork.LogData = LogData;
            var stored = _unitOfWork.MasterRequestRepo.GetMasterRequestWithOutSigById(model.MasterRequestCode.GetValueOrDefault()).AsNoTracking().FirstOrDefault();
            if (stored == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            if (stored.CreatedBy != model.ModifiedBy.GetValueOrDefault()
                || _unitOfWork.MasterRequestRepo.GetMasterRequestsSignatures(stored.MasterRequestCode).Any(s => s.Approved != 0))
            {
                throw new CustomException(WorkflowCommonRes.MsgCantEditRequestHaveAction);
            }
            var entity = _mapper.Map<WfMasterRequest>(model);
            entity.RequestTypeCode = stored.RequestTypeCode;
            entity.CreatedBy = stored.CreatedBy;
            entity.CreationDate = stored.CreationDate;
            entity.CreationDateHijri = stored.CreationDateHijri;
            entity.MainType = stored.MainType;
            entity.ParentRequest = stored.ParentRequest;
            entity.DepartmentApproval = stored.DepartmentApproval;
            entity.Canceled = stored.Canceled;
            entity.UserCode = stored.UserCode;
            entity.RequestDate = model.RequestDate ?? stored.RequestDate;
            entity.ModificationDate = DateTime.Now;
            entity.WfMasterRequestsSignatures = null;
            if (!attch)
            {
                entity.WfMasterRequestsFiles = null;
            }
            SaveRequestSignatures(entity, false, out lstMailAddresses);
            _unitOfWork.MasterRequestRepo.Edit(entity);
            return entity;
        }

        /// <summary>
        /// Stages the removal of a request with its signatures and file rows. Only who added it may
        /// delete it, while no signer has answered.
        /// </summary>
        public Task Remove(WfMasterRequest entity, int actionBy)
        {
            if (entity.CreatedBy != actionBy || (entity.WfMasterRequestsSignatures?.Any(s => s.Approved != 0) ?? false))
            {
                throw new ConflictException(WorkflowCommonRes.MsgCantDeleteRequestHaveAction);
            }
            _unitOfWork.MasterRequestRepo.Remove(entity);
            return Task.CompletedTask;
        }
    }
}
