/*
 * Manages employee delegation requests on top of the master request service: it loads, adds and
 * removes them through the shared unit of work and maps entities to WfMasterRequestDto. Add and
 * Remove stage changes on both the delegation repository and the base class, then commit once.
 * Follow-up work, sending email or deleting attachment files, happens only after that commit.
 */
using AutoMapper;
using BLL.Workflow._IAppServices.AdministrativeRequests;
using DAL.Workflow;
using DAL.Workflow.Entities;
using Models.Workflow;
using Models.Workflow.Resource;
using DALTATO.Exceptions;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BLL.Workflow.AppServices.AdministrativeRequests
{
    public class EmployeeDelegationRequestAppService : MasterRequestsAppService, IEmployeeDelegationRequestAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public EmployeeDelegationRequestAppService(IUnitOfWork unitOfWork, IMapper mapper)
            : base(unitOfWork, mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public async Task<WfMasterRequestDto> GetById(int id)
        {
            var requestEntity = _unitOfWork.EmployeeDelegationRequestRepo.GetById(id);
            if (requestEntity == null)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            return _mapper.Map<WfMasterRequestDto>(requestEntity);
        }

        public async Task<int> Remove(int id, int actionBy)
        {
            // LogData is handed to the unit of work before any change is staged.
            _unitOfWork.LogData = LogData;
            var entity = _unitOfWork.EmployeeDelegationRequestRepo.GetById(id);
            if (entity == null)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);

            // Only normal requests have their delegation detail rows removed here; other main
            // types go straight to the base removal.
            if (entity.MainType == (int)RequestTypeMainEnum.NormalRequest)
            {
                _unitOfWork.EmployeeDelegationRequestRepo.Remove(entity.EmployeeDelegationRequestNavigations);
            }
            await base.Remove(entity, actionBy);
            int res = _unitOfWork.Commit();
            // Attachment files are deleted only when the commit changed at least one row, so a
            // zero result leaves them in place.
            if (res > 0)
            {
                await RemoveAttachmentListFiles(entity);
                await RemoveAttachment(entity);
            }
            return res;
        }

        public int Add(WfMasterRequestDto model)
        {
            _unitOfWork.LogData = LogData;
            SetProperty(model);
            // lastActiveActions filled by the base Add is passed to CheckAndSendEmail after the
            // commit.
            var mainRequest = base.Add(model, out List<EmployeeDto> lastActiveActions, false);
            _unitOfWork.EmployeeDelegationRequestRepo.Add(mainRequest.EmployeeDelegationRequestNavigations);
            int result = _unitOfWork.Commit();
            // The code is copied back after Commit so CheckAndSendEmail receives the entity's
            // value.
            model.MasterRequestCode = mainRequest.MasterRequestCode;
            int createdBy = model.CreatedBy;
            CheckAndSendEmail(model, lastActiveActions, createdBy);
            return result;
        }

        public int GetMasterRequestCodeByDelegationId(int delegationId)
        {
            return _unitOfWork.EmployeeDelegationRequestRepo.GetMasterRequestCodeByDelegationId(delegationId);
        }

        private static void SetProperty(WfMasterRequestDto model)
        {
            // Zero counts as unset and becomes the delegation request type; any other value is
            // kept.
            if (model.RequestTypeCode == 0)
                model.RequestTypeCode = (int)RequestTypeSubEnum.EmployeeDelegationRequest;
        }
    }
}
