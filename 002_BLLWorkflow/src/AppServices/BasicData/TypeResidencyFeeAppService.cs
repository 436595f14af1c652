/*
 * Lists, searches and bulk-updates residency fee type records. Reads come from
 * TypeResidencyFeeRepo on the shared unit of work and are turned into TypeResidencyFeesDto through
 * AutoMapper. Save goes the other way: it maps the DTOs back to entities, queues each one as an
 * edit and commits once.
 */
using AutoMapper;
using DAL.Workflow;
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Models.Workflow.BasicData.Dto;
using SharedKernel.Global.Dto;
using System.Collections.Generic;
using System.Linq;
using SST.ExtensionMethods;
using Models.Workflow.BasicData;
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.BasicData;

namespace BLL.Workflow.AppServices.BasicData
{
    /// <summary>
    /// Besides the service interface it implements ILogData, so callers can set LogData before
    /// Save.
    /// </summary>
    public class TypeResidencyFeeAppService : ITypeResidencyFeeAppService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// ميانات اللوج اللي هترسل 
        /// </summary>
        public LogData LogData { get; set; }
        public TypeResidencyFeeAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }


        public IList<TypeResidencyFeesDto> GetAll()

        {
            var list = _unitOfWork.TypeResidencyFeeRepo.GetAll().ToList();
            return _mapper.Map<IList<TypeResidencyFeesDto>>(list);
        }

        public List<TypeResidencyFeesDto> GetAllSearch(QuickSearchDto search)
        {
            IEnumerable<TypeResidencyFee> list = _unitOfWork.TypeResidencyFeeRepo.GetAll();
            // The same condition is passed again to WhereIf below, so inside this block the filter
            // is always applied. A blank search text or IsQuickSearch false skips the block and
            // returns every row.
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                // A row matches when either its Arabic_Name or its Name contains the search text.
                list = list.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p => p.Arabic_Name.Contains(search.SrchQuickSearch) || p.Name.Contains(search.SrchQuickSearch)).AsQueryable().AsNoTracking();
            }
            var model = _mapper.Map<List<TypeResidencyFeesDto>>(list);
            return model;
        }


        public int Save(List<TypeResidencyFeesDto> model)
        {
            // LogData is copied onto the unit of work before any edit is queued.
            _unitOfWork.LogData = LogData;
            var g = _mapper.Map<List<TypeResidencyFeesDto>, List<TypeResidencyFee>>(model);
            foreach (var ss in g)
            {
                _unitOfWork.TypeResidencyFeeRepo.Edit(ss);
            }
            // One Commit covers every edited row, and its int result is returned unchanged. An
            // empty list queues nothing but still commits.
            return _unitOfWork.Commit();
        }



    }
}
