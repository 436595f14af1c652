/*
 * Lists, reads, adds, edits and removes academic agency type records through the request's unit of
 * work, with AutoMapper converting between Academic_AgencyType and its DTO. A code that is not
 * stored makes a read, edit or removal throw NotExistException. Each write is committed inside the
 * method.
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
    public class AcademicAgencyTypeAppService : IAcademicAgencyTypeAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public LogData LogData { get; set; }

        public AcademicAgencyTypeAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<AcademicAgencyTypeDto> GetAll()
        {
            // ToList executes the query before mapping; with no rows the result is an empty list.
            var list = _unitOfWork.AcademicAgencyTypeRepo.GetAll().ToList();
            return _mapper.Map<IList<AcademicAgencyTypeDto>>(list);
        }

        public AcademicAgencyTypeDto GetById(int id)
        {
            var entity = _unitOfWork.AcademicAgencyTypeRepo.GetById(id);
            if (entity == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return _mapper.Map<AcademicAgencyTypeDto>(entity);
        }

        /// <summary>
        /// With id 0 the record is added and its new code is copied back to the model; otherwise
        /// the stored record with that code takes the model's values.
        /// </summary>
        public int Save(AcademicAgencyTypeDto model, int id = 0)
        {
            var entity = _mapper.Map<Academic_AgencyType>(model);
            if (id == 0)
            {
                _unitOfWork.AcademicAgencyTypeRepo.Add(entity);
                int result = _unitOfWork.Commit();
                // Copied after Commit because that is when the new AgencyTypeCode is assigned, so
                // the caller sees the stored key on the model.
                model.AgencyTypeCode = entity.AgencyTypeCode;
                return result;
            }
            // A nonzero id must already exist, so an edit never creates a record.
            if (_unitOfWork.AcademicAgencyTypeRepo.GetById(id) == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            // The id argument wins over the model's code: a model with code 4 and an id of 6
            // updates record 6 and leaves the model at 6.
            entity.AgencyTypeCode = id;
            model.AgencyTypeCode = id;
            _unitOfWork.AcademicAgencyTypeRepo.Edit(entity);
            return _unitOfWork.Commit();
        }

        public int Remove(int id)
        {
            var entity = _unitOfWork.AcademicAgencyTypeRepo.GetById(id);
            if (entity == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            // The repository only stages the removal; Commit writes it and returns the method's
            // result.
            _unitOfWork.AcademicAgencyTypeRepo.Remove(entity);
            return _unitOfWork.Commit();
        }
    }
}
