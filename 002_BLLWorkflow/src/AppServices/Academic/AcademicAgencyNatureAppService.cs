/*
 * Lists, reads, adds, edits and removes academic agency nature records, mapping between
 * Academic_AgencyNature and its DTO and saving through the request's shared unit of work. A
 * missing code on read, edit or removal raises NotExistException, and every change is committed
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
    public class AcademicAgencyNatureAppService : IAcademicAgencyNatureAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public LogData LogData { get; set; }

        public AcademicAgencyNatureAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<AcademicAgencyNatureDto> GetAll()
        {
            // The query runs in full before mapping, and an empty table maps to an empty list.
            var list = _unitOfWork.AcademicAgencyNatureRepo.GetAll().ToList();
            return _mapper.Map<IList<AcademicAgencyNatureDto>>(list);
        }

        public AcademicAgencyNatureDto GetById(int id)
        {
            var entity = _unitOfWork.AcademicAgencyNatureRepo.GetById(id);
            if (entity == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return _mapper.Map<AcademicAgencyNatureDto>(entity);
        }

        /// <summary>
        /// With id 0 the record is added and its new code is copied back to the model; otherwise
        /// the stored record with that code takes the model's values.
        /// </summary>
        public int Save(AcademicAgencyNatureDto model, int id = 0)
        {
            var entity = _mapper.Map<Academic_AgencyNature>(model);
            if (id == 0)
            {
                _unitOfWork.AcademicAgencyNatureRepo.Add(entity);
                // The generated AgencyNatureCode exists only after Commit, which is why the copy
                // back to the model comes after it.
                int result = _unitOfWork.Commit();
                model.AgencyNatureCode = entity.AgencyNatureCode;
                return result;
            }
            // Edits are refused for codes that are not stored rather than falling through to an
            // insert.
            if (_unitOfWork.AcademicAgencyNatureRepo.GetById(id) == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            // The id from the call replaces any code the model carried: a model with code 3 saved
            // with id 9 edits record 9, and the model shows 9 afterwards.
            entity.AgencyNatureCode = id;
            model.AgencyNatureCode = id;
            _unitOfWork.AcademicAgencyNatureRepo.Edit(entity);
            return _unitOfWork.Commit();
        }

        public int Remove(int id)
        {
            var entity = _unitOfWork.AcademicAgencyNatureRepo.GetById(id);
            if (entity == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            // Commit writes the staged removal, and its result is what the method returns.
            _unitOfWork.AcademicAgencyNatureRepo.Remove(entity);
            return _unitOfWork.Commit();
        }
    }
}
