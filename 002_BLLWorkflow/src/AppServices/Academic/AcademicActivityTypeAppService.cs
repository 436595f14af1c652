/*
 * Lists, reads, adds, edits and removes academic activity type records through the request's unit
 * of work, mapping between Academic_ActivityType and its DTO with AutoMapper. A read, edit or
 * removal of a code that is not stored ends in NotExistException. Each change is saved by Commit
 * before the method returns.
 */
using AutoMapper;
using BLL.Workflow._IAppServices.Academic;
using DAL.Workflow;
using DAL.Workflow.Entities.Academic;
using Models.Workflow;
using Models.Workflow.Resource;
using SST.Exceptions;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Workflow.AppServices.Academic
{
    public class AcademicActivityTypeAppService : IAcademicActivityTypeAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public LogData LogData { get; set; }

        public AcademicActivityTypeAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<AcademicActivityTypeDto> GetAll()
        {
            // ToList runs the query before mapping; an empty table gives an empty list, not null.
            var list = _unitOfWork.AcademicActivityTypeRepo.GetAll().ToList();
            return _mapper.Map<IList<AcademicActivityTypeDto>>(list);
        }

        public AcademicActivityTypeDto GetById(int id)
        {
            var entity = _unitOfWork.AcademicActivityTypeRepo.GetById(id);
            if (entity == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return _mapper.Map<AcademicActivityTypeDto>(entity);
        }

        /// <summary>
        /// With id 0 the record is added and its new code is copied back to the model; otherwise
        /// the stored record with that code takes the model's values.
        /// </summary>
        public int Save(AcademicActivityTypeDto model, int id = 0)
        {
            var entity = _mapper.Map<Academic_ActivityType>(model);
            if (id == 0)
            {
                _unitOfWork.AcademicActivityTypeRepo.Add(entity);
                // The new code is known only after Commit, so it is copied to the model
                // afterwards, and the caller can read the stored key from model.ActivityTypeCode.
                int result = _unitOfWork.Commit();
                model.ActivityTypeCode = entity.ActivityTypeCode;
                return result;
            }
            // A nonzero id must name a stored record, so an edit never turns into an insert.
            if (_unitOfWork.AcademicActivityTypeRepo.GetById(id) == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            // The id argument overrides any code in the model: a model with code 5 saved with id 7
            // updates record 7, and the model then shows 7.
            entity.ActivityTypeCode = id;
            model.ActivityTypeCode = id;
            _unitOfWork.AcademicActivityTypeRepo.Edit(entity);
            return _unitOfWork.Commit();
        }

        public int Remove(int id)
        {
            var entity = _unitOfWork.AcademicActivityTypeRepo.GetById(id);
            if (entity == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            // The removal is only staged by the repository until Commit runs, and Commit's result
            // is what the method returns.
            _unitOfWork.AcademicActivityTypeRepo.Remove(entity);
            return _unitOfWork.Commit();
        }
    }
}
