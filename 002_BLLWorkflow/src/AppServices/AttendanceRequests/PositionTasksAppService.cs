/*
 * Reads, filters, pages, validates and writes position task records through the unit of work, and
 * maps between entities and DTOs with AutoMapper. GetAll builds a no-tracking query and can narrow
 * it further with ApplayQuickSearch before paging and mapping. Add and Edit call
 * CheckValidationTaskCode before they map and commit. The upload path runs
 * CheckValidationFromUploadFile before one AddRange and one Commit. The lookup methods throw
 * NotExistException when the repository returns null.
 */
using AutoMapper;
using DAL.Workflow.Entities.AttendanceRequests;
using Microsoft.EntityFrameworkCore;

using SharedKernel.Global.Dto;
using SST.ExtensionMethods;
using SST.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DAL.Workflow;
using SST.ExtensionMethods.Paging;
using BLL.Workflow._IAppServices.AttendanceRequests;
using Models.Workflow;
using Models.Workflow.AttendanceRequests.Dto;
using Models.Workflow.Resource;

namespace BLL.Workflow.AppServices.AttendanceRequests
{
    public class PositionTasksAppService : IPositionTaskAppService
    {
        private readonly IMapper _mapper;
        readonly IUnitOfWork _unitOfWork;

        public PositionTasksAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// Each WhereIf applies only when its search field is non-empty, and the applied filters
        /// combine with AND. Department, position and task code must match exactly, while the two
        /// name fields match by substring.
        /// </summary>
        public PagingResult<PositionTasksDto> GetAll(PositionTaskSerchDto search)
        {

            var lstRequests = _unitOfWork.PositionTasksRepo.GetAll()

                .WhereIf(!string.IsNullOrEmpty(search.SrchDepartment), p => p.DepartmentCode == search.SrchDepartment)
                .WhereIf(!string.IsNullOrEmpty(search.SrchPosition), p => p.positionCode == search.SrchPosition)
                .WhereIf(!string.IsNullOrEmpty(search.SrchArabicName), x => x.TaskArabicName.Contains(search.SrchArabicName))
                .WhereIf(!string.IsNullOrEmpty(search.SrchName), x => x.TaskName.Contains(search.SrchName))
                .WhereIf(!string.IsNullOrEmpty(search.TaskCode), p => p.TaskCode == search.TaskCode)

                .AsQueryable().AsNoTracking();

            // Quick search needs both the flag and non-empty text, and it narrows the already
            // filtered query rather than replacing it.
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                lstRequests = ApplayQuickSearch(search, lstRequests);
            }

            var filter = lstRequests.ToPagingResult(search.PagingRequest);

            return _mapper.Map<PagingResult<PositionTasksDto>>(filter);
        }

        /// <summary>
        /// A row matches when the text appears in the Arabic or plain name of its department, its
        /// position or the task, or when the text equals the task code exactly. For example, "HR"
        /// matches a task whose department name contains "HR" even if the task names do not.
        /// </summary>
        public IQueryable<PositionTasks> ApplayQuickSearch(PositionTaskSerchDto search, IQueryable<PositionTasks> lstRequests)
        {

            lstRequests =
                lstRequests
                 .Where(p => p.DepartmentCodeNavigation.ArabicName.Contains(search.SrchQuickSearch)
                           || p.DepartmentCodeNavigation.Name.Contains(search.SrchQuickSearch)
                           || p.positionCodeNavigation.ArabicName.Contains(search.SrchQuickSearch)
                           || p.positionCodeNavigation.Name.Contains(search.SrchQuickSearch)
                           || p.TaskArabicName.Contains(search.SrchQuickSearch)
                           || p.TaskName.Contains(search.SrchQuickSearch)
                           || (p.TaskCode == search.SrchQuickSearch)
                           ).AsQueryable().AsNoTracking();

            return lstRequests;
        }


        /// <summary>
        /// If loading or mapping throws, the exception is caught and the empty list created above
        /// is returned.
        /// </summary>
        public List<PositionTasksDto> GetAllList()
        {
            List<PositionTasksDto> result = new List<PositionTasksDto>();
            try
            {
                var lstRequests = _unitOfWork.PositionTasksRepo.GetAllList();
                result = _mapper.Map<List<PositionTasksDto>>(lstRequests);
            }
            catch (Exception ex)
            {

            }
            return result;

        }

        /// <summary>
        /// GetDetails, GetById and GetWithOutSigById differ only in the repository method they
        /// call, and each throws NotExistException on a null result.
        /// </summary>
        public PositionTasksDto GetDetails(long id)
        {

            var request = _unitOfWork.PositionTasksRepo.GetDetails(id);
            if (request == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }

            return _mapper.Map<PositionTasksDto>(request);

        }

        public PositionTasksDto GetById(long id)
        {

            var request = _unitOfWork.PositionTasksRepo.GetById(id);
            if (request == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return _mapper.Map<PositionTasksDto>(request);

        }
        public PositionTasksDto GetWithOutSigById(long id)
        {

            var request = _unitOfWork.PositionTasksRepo.GetWithOutSigById(id);
            if (request != null)
            {
                return _mapper.Map<PositionTasksDto>(request);

            }
            else
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }


        }
        /// <summary>
        /// The record is loaded first so that a missing id raises NotExistException. The method
        /// returns the value from Commit.
        /// </summary>
        public int Remove(long id)
        {
            var request = _unitOfWork.PositionTasksRepo.GetById(id);
            if (request == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            _unitOfWork.PositionTasksRepo.Remove(request);

            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Validation gets a null id, so no existing row is excluded and any case-insensitive match
        /// on TaskCode rejects the add.
        /// </summary>
        public bool Add(PositionTasksDto model)
        {
            CheckValidationTaskCode(model, null);
            var entity = _mapper.Map<PositionTasks>(model);
            _unitOfWork.PositionTasksRepo.Add(entity);
            _unitOfWork.Commit();
            // This is read after Commit, so any value assigned during the save is copied back to
            // the caller's model.
            model.PositionTasksCode = entity.PositionTasksCode;

            return true;
        }


        public bool Edit(PositionTasksDto model, int id)
        {
            // The id only turns on edit mode in the check. The row that is excluded is chosen by
            // model.PositionTasksCode, not by this id.
            CheckValidationTaskCode(model, Convert.ToInt32(id));

            var entity = _mapper.Map<PositionTasks>(model);
            _unitOfWork.PositionTasksRepo.Edit(entity);
            _unitOfWork.Commit();
            return true;
        }
        public void CheckValidationTaskCode(PositionTasksDto model,int? id)
        {
            // The check counts rows whose TaskCode equals the model's code, ignoring case. In edit
            // mode the row with the model's own PositionTasksCode is skipped. For example, editing
            // task 5 with code "T1" ignores row 5 but fails if row 8 holds "t1".
            var lst = _unitOfWork.PositionTasksRepo.GetAll()
            .WhereIf(id.HasValue, p=> p.PositionTasksCode!= model.PositionTasksCode)
            .Where(p=> p.TaskCode.ToLower()== model.TaskCode.ToLower()).Count() ;

            if(lst>0)
            {
                throw new CustomException(WorkflowCommonRes.MsgTaskCodeUsedWithAnotherTask);

            }
        }
        public List<PositionTasksDto> GetAllByPosition(string positionCode)
        {

            var lstRequests = _unitOfWork.PositionTasksRepo.GetAllByPosition(positionCode);
            // An exception is thrown only for a null result. An empty list maps to an empty DTO
            // list.
            if (lstRequests == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return _mapper.Map<List<PositionTasksDto>>(lstRequests);

        }

        public bool SaveListDataFromUploadFile(List<PositionTasksDto> listData)
        {

            // Nothing is added if validation throws. When it passes, all rows are saved together
            // in one Commit.
            CheckValidationFromUploadFile(listData);
            var lstEntity = _mapper.Map<List<PositionTasks>>(listData);

            _unitOfWork.PositionTasksRepo.AddRange(lstEntity);
            _unitOfWork.Commit();
            return true;
        }


        public void CheckValidationFromUploadFile(List<PositionTasksDto> listData)
        {
            // The required-field checks come first, so the later ToLower calls never see a null or
            // empty code.
            if (listData.Any(p => string.IsNullOrEmpty(p.DepartmentCode)))
            {
                throw new CustomException(WorkflowCommonRes.MsgDepartmentNotValid);

            }
            if (listData.Any(p => string.IsNullOrEmpty(p.positionCode)))
            {
                throw new CustomException(WorkflowCommonRes.MsgPositionNotValid);

            }
            if (listData.Any(p => string.IsNullOrEmpty(p.TaskCode)))
            {
                throw new CustomException(WorkflowCommonRes.TaskCodeRequired);
            }

            // Every task is loaded into memory, so the duplicate test below runs in code and not
            // in the database.
            var _lstAllTask = _unitOfWork.PositionTasksRepo.GetAll().ToList();

            List<string> taskCodes = listData.Select(x => x.TaskCode.ToLower()).ToList();
            List<string> departmentCodes = listData.Select(x => x.DepartmentCode.ToLower()).ToList();
            List<string> positionCodes = listData.Select(x => x.positionCode.ToLower()).ToList();

            // Each column is tested on its own against the uploaded values, not as a row tuple.
            // With uploaded rows (T1,D1,P1) and (T2,D2,P2), an existing row (T1,D2,P2) still
            // triggers the error.
            if (_lstAllTask.Any(x =>
              taskCodes.Contains(x.TaskCode.ToLower()) &&
              departmentCodes.Contains(x.DepartmentCode.ToLower()) &&
              positionCodes.Contains(x.positionCode.ToLower())
            ))
            {
                throw new CustomException(WorkflowCommonRes.MsgTaskCodeUsedWithAnotherTask);
            }

            // Codes are lowercased on both sides, so the existence checks ignore case, the same as
            // the duplicate test.
            var listPositionCodes = _unitOfWork.WfCommenRepo.GetAllPositionsAsQueryable().AsNoTracking().Select(p => p.PositionCode.ToLower()).ToList();
            if (listData.Any(p => !listPositionCodes.Contains(p.positionCode.ToLower()) ))
            {
                throw new CustomException(WorkflowCommonRes.MsgPositionNotValid);

            }
            var listDepartmentCodes = _unitOfWork.WfCommenRepo.GetAllDepartmentsAsQueryable().AsNoTracking().Select(p => p.DepartmentCode.ToLower()).ToList();
            if (listData.Any(p => !listDepartmentCodes.Contains(p.DepartmentCode.ToLower())))
            {
                throw new CustomException(WorkflowCommonRes.MsgDepartmentNotValid);

            }
           
        }

    }
}
