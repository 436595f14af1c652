/*
 * Lists, reads, adds, edits and removes academic author order records, mapping between
 * Academic_AuthorOrder and its DTO and saving through the request's unit of work. Reading, editing
 * or removing a code that is not stored throws NotExistException. Every change is committed before
 * the method returns.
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
    public class AcademicAuthorOrderAppService : IAcademicAuthorOrderAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public LogData LogData { get; set; }

        public AcademicAuthorOrderAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<AcademicAuthorOrderDto> GetAll()
        {
            // The query is materialized before mapping; an empty table yields an empty list.
            var list = _unitOfWork.AcademicAuthorOrderRepo.GetAll().ToList();
            return _mapper.Map<IList<AcademicAuthorOrderDto>>(list);
        }

        public AcademicAuthorOrderDto GetById(int id)
        {
            var entity = _unitOfWork.AcademicAuthorOrderRepo.GetById(id);
            if (entity == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return _mapper.Map<AcademicAuthorOrderDto>(entity);
        }

        /// <summary>
        /// With id 0 the record is added and its new code is copied back to the model; otherwise
        /// the stored record with that code takes the model's values.
        /// </summary>
        public int Save(AcademicAuthorOrderDto model, int id = 0)
        {
            var entity = _mapper.Map<Academic_AuthorOrder>(model);
            if (id == 0)
            {
                _unitOfWork.AcademicAuthorOrderRepo.Add(entity);
                int result = _unitOfWork.Commit();
                // AuthorOrderCode is assigned by the commit, so it is read back from the entity
                // only after Commit and copied to the caller's model.
                model.AuthorOrderCode = entity.AuthorOrderCode;
                return result;
            }
            // Only a stored code may be edited, so a wrong id cannot turn an edit into an insert.
            if (_unitOfWork.AcademicAuthorOrderRepo.GetById(id) == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            // The id from the call overrides the model's code: a model with code 2 saved with id 8
            // edits record 8, and the model then shows 8.
            entity.AuthorOrderCode = id;
            model.AuthorOrderCode = id;
            _unitOfWork.AcademicAuthorOrderRepo.Edit(entity);
            return _unitOfWork.Commit();
        }

        public int Remove(int id)
        {
            var entity = _unitOfWork.AcademicAuthorOrderRepo.GetById(id);
            if (entity == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            // Commit writes the staged removal and returns the method's result.
            _unitOfWork.AcademicAuthorOrderRepo.Remove(entity);
            return _unitOfWork.Commit();
        }
    }
}
