using DAL.Workflow.Entities;
using DALTATO.Exceptions;
using Models.Workflow;
using Models.Workflow.Resource;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BLL.Workflow.AppServices
{
    /// <summary>
    /// The steps that every master request service shares to add, edit and remove a request; the
    /// service stages its own detail and commits.
    /// </summary>
    public partial class MasterRequestsAppService
    {
        /// <summary>
        /// A new request from its DTO (with its detail), created now and pending, staged with its
        /// signatures along its track; lstMailAddresses gets its first approver. With attch the
        /// request keeps its list of files (WfMasterRequestsFiles), without it only its FileName.
        /// </summary>
        public WfMasterRequest Add(WfMasterRequestDto model, out List<EmployeeDto> lstMailAddresses, bool attch = true)
        {
            var entity = _mapper.Map<WfMasterRequest>(model);
            entity.CreationDate = DateTime.Now;
            entity.RequestDate = model.RequestDate ?? entity.CreationDate;
            entity.DepartmentApproval = 0;
            if (!attch)
                entity.WfMasterRequestsFiles = null;
            _unitOfWork.MasterRequestRepo.Add(entity);
            SaveRequestSignatures(entity, true, out lstMailAddresses);
            return entity;
        }

        /// <summary>
        /// The stored request with the DTO's changes (its creation, type and state stay), modified
        /// now; its signatures are rebuilt when WFDeleteSignatureAndAddInRequestModified says so, and
        /// lstMailAddresses gets its first approver. The service stages its detail and commits.
        /// </summary>
        public WfMasterRequest Edit(WfMasterRequestDto model, out List<EmployeeDto> lstMailAddresses, bool attch = true)
        {
            var entity = _unitOfWork.MasterRequestRepo.GetMasterRequestWithOutSigById(model.MasterRequestCode.GetValueOrDefault()).FirstOrDefault()
                ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            var (createdBy, creationDate, creationDateHijri, requestTypeCode, departmentApproval) = (entity.CreatedBy, entity.CreationDate, entity.CreationDateHijri, entity.RequestTypeCode, entity.DepartmentApproval);
            _mapper.Map(model, entity);
            (entity.CreatedBy, entity.CreationDate, entity.CreationDateHijri, entity.RequestTypeCode, entity.DepartmentApproval) = (createdBy, creationDate, creationDateHijri, requestTypeCode, departmentApproval);
            entity.RequestDate = model.RequestDate ?? entity.RequestDate;
            entity.ModificationDate = DateTime.Now;
            if (!attch)
                entity.WfMasterRequestsFiles = null;
            SaveRequestSignatures(entity, false, out lstMailAddresses);
            return entity;
        }

        /// <summary>
        /// Stages the removal of the request with its signatures and files, by actionBy; Commit
        /// removes it.
        /// </summary>
        public async Task Remove(WfMasterRequest entity, int actionBy)
        {
            entity.ModifiedBy = actionBy;
            _unitOfWork.MasterRequestRepo.Remove(entity);
        }
    }
}
