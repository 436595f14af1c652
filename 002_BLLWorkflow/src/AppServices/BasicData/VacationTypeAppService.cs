/*
 * Reads and updates vacation type settings. Single lookups map an entity through AutoMapper and
 * then copy flag properties whose names differ between entity and DTO. List queries filter
 * VacationTypeRepo on flags such as RequestSystem, EffectInAppraisal or InsideVacationPlan and
 * project straight into DTOs. Edit and EditSingle load each entity by VacationCode, overwrite its
 * setting fields from the DTO, mark it edited and commit once, with LogData copied onto the unit
 * of work first.
 */
using AutoMapper;
using DAL.Workflow;
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Models.Workflow.BasicData.Dto;
using SST.ExtensionMethods;
using System.Collections.Generic;
using System.Linq;
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.BasicData;

namespace BLL.Workflow.AppServices.BasicData
{
    /// <summary>
    /// Implements ILogData too; LogData has to be set before Edit or EditSingle for it to reach the
    /// unit of work.
    /// </summary>
    public class VacationTypeAppService : IVacationTypeAppService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// ميانات اللوج اللي هترسل 
        /// </summary>
        public LogData LogData { get; set; }

        public VacationTypeAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }
        public Models.Workflow.BasicData.Dto.VacationTypeDto GetById(byte id)
        {
            var vacationType = _unitOfWork.VacationTypeRepo.GetById(id);
            var model = _mapper.Map<Models.Workflow.BasicData.Dto.VacationTypeDto>(vacationType);
            // After mapping, WF_IsMultiSelect is set from WfIsMultiSelect and CanSplitVacation is
            // set directly. If the lookup yields null, these reads throw.
            model.WF_IsMultiSelect = vacationType.WfIsMultiSelect;
            model.CanSplitVacation = vacationType.CanSplitVacation;
            return model;
        }
        public Models.Workflow.BasicData.Dto.VacationTypeDto GetVacationTypeByCollectCode(byte vacationCollectCode)
        {
            // Takes the first type whose VacationCollectCode matches. There is no ordering, so
            // when several match, the store decides which one is returned. No match leaves null,
            // and the copies below then throw.
            var vacationType = _unitOfWork.VacationTypeRepo.GetAllQueryable().Where(x => x.VacationCollectCode == vacationCollectCode).FirstOrDefault();
            var model = _mapper.Map<Models.Workflow.BasicData.Dto.VacationTypeDto>(vacationType);
            model.WF_IsMultiSelect = vacationType.WfIsMultiSelect;
            model.CanSplitVacation = vacationType.CanSplitVacation;
            return model;
        }

        public Models.Workflow.BasicData.Dto.VacationTypeSettingDto GetDetailById(byte id)
        {
            var vacationType = _unitOfWork.VacationTypeRepo.GetById(id);
            var model = _mapper.Map<Models.Workflow.BasicData.Dto.VacationTypeSettingDto>(vacationType);
            // Only WF_IsMultiSelect is copied here by hand; CanSplitVacation is left to the
            // mapping.
            model.WF_IsMultiSelect = vacationType.WfIsMultiSelect;
            return model;
        }

        public IList<Models.Workflow.BasicData.Dto.VacationTypeSettingDto> GetAll()
        {


            // Rows come from the repository's GetAllVacationTypes rather than the plain listing,
            // and each is mapped whole to a setting DTO.
            var vacationTypes = _unitOfWork.VacationTypeRepo.GetAllVacationTypes();

            return _mapper.Map<IList<Models.Workflow.BasicData.Dto.VacationTypeSettingDto>>(vacationTypes);
        }

        public List<VacationTypeDto> GetVacationTypeSearch(bool notMandatory, bool requestSystem, bool showVacationTime)
        {
            // Each flag narrows the rows only when it is true. requestSystem true keeps
            // RequestSystem rows, showVacationTime true keeps ShowVacationTime rows, both true
            // keeps rows with both set, and both false returns every type. The projection comes
            // before ToList, so only the listed columns are filled.
            var result = _unitOfWork.VacationTypeRepo.GetAllQueryable().WhereIf(requestSystem, a => a.RequestSystem == true).WhereIf(showVacationTime, a => a.ShowVacationTime == true).
                Select(s => new VacationTypeDto
                {
                    VacationCode = s.VacationCode,
                    Name = s.Name,
                    Arabic_Name = s.Arabic_Name,
                    MandatoryComment = s.MandatoryComment,
                    AttachedFileMandatory = s.AttachedFileMandatory,
                    IncludeWorkingHour = s.IncludeWorkingHour,
                    VacationCollectCode = s.VacationCollectCode,
                    FixedNumberOfDays = s.FixedNumberOfDays,
                    IsMissionPlace = s.IsMissionPlace,

                }).ToList();

            return result;
        }

        /// <summary>
        /// Uses the same projection as the search, but without IsMissionPlace and without any
        /// filter, over GetAllList.
        /// </summary>
        public List<VacationTypeDto> GetAllVacationTypes() => _unitOfWork.VacationTypeRepo.GetAllList().Select(s => new VacationTypeDto
        {

            VacationCode = s.VacationCode,
            Name = s.Name,
            Arabic_Name = s.Arabic_Name,
            MandatoryComment = s.MandatoryComment,
            AttachedFileMandatory = s.AttachedFileMandatory,
            IncludeWorkingHour = s.IncludeWorkingHour,
            VacationCollectCode = s.VacationCollectCode,
            FixedNumberOfDays = s.FixedNumberOfDays,

        }).ToList();


        public void Edit(List<VacationTypeSettingDto> model, byte id = 0)
        {
            // LogData is copied onto the unit of work before any row is loaded or edited.
            _unitOfWork.LogData = LogData;
            _mapper.Map<List<VacationTypeSettingDto>, List<VacationType>>(model);

            // Each DTO is matched to its row by VacationCode. A code with no row gives null and
            // the first assignment throws before Commit runs.
            foreach (var vacationType in model)
            {
                var myVacationType = _unitOfWork.VacationTypeRepo.GetById(vacationType.VacationCode);
                // This copies fewer fields than EditSingle. MaxDaysPerMonth,
                // CantAddRequestForEmpHaveFingerPrint, DisplayInMovementVacations, IsMissionPlace
                // and Sequence keep their stored values, as do Name and Arabic_Name.
                myVacationType.WfIsMultiSelect = vacationType.WF_IsMultiSelect;
                myVacationType.InsideVacationPlan = vacationType.InsideVacationPlan;
                myVacationType.HaveDifferentTrack = vacationType.HaveDifferentTrack;
                myVacationType.EffectInAppraisal = vacationType.EffectInAppraisal;
                myVacationType.ShowVacationTime = vacationType.ShowVacationTime;
                myVacationType.ShowAirTicketRequired = vacationType.ShowAirTicketRequired;
                myVacationType.CanSplitVacation = vacationType.CanSplitVacation;
                myVacationType.ShowSalaryAdvanceRequired = vacationType.ShowSalaryAdvanceRequired;
                myVacationType.SubmitBeforRequestDate = vacationType.SubmitBeforRequestDate;
                myVacationType.SubmitAfterRequestDate = vacationType.SubmitAfterRequestDate;
                myVacationType.MustRequestBeforeDays = vacationType.MustRequestBeforeDays;
                myVacationType.HiringFromMonths = vacationType.HiringFromMonths;
                myVacationType.GenderTypeCode = vacationType.GenderTypeCode;
                myVacationType.RepeatVacationTypeCode = vacationType.RepeatVacationTypeCode;
                myVacationType.RepeatVacationYearlyCount = vacationType.RepeatVacationYearlyCount;
                myVacationType.CalcVacationYearlyFromTypeCode = vacationType.CalcVacationYearlyFromTypeCode;
                myVacationType.IncludeWorkingHour = vacationType.IncludeWorkingHour;
                myVacationType.ReplacementEmployeeRequired = vacationType.ReplacementEmployeeRequired;
                myVacationType.ShowVisaRequired = vacationType.ShowVisaRequired;
                myVacationType.VacationTillHolidayDate = vacationType.VacationTillHolidayDate;
                myVacationType.MaxDaysPerWeek = vacationType.MaxDaysPerWeek;
                myVacationType.DayStartOfWeekCode = vacationType.DayStartOfWeekCode;
                myVacationType.Description = vacationType.Description;
                myVacationType.CheckResidenceExpireDate = vacationType.CheckResidenceExpireDate;

                // Each entity is passed to Edit inside the loop; saving happens in the single
                // Commit after it.
                _unitOfWork.VacationTypeRepo.Edit(myVacationType);
            }

            // One Commit covers the whole list, and its result is not returned to the caller.
            _unitOfWork.Commit();
        }

        public void EditSingle(VacationTypeSettingDto model, byte id = 0)
        {
            _unitOfWork.LogData = LogData;
            _mapper.Map<VacationTypeSettingDto, VacationType>(model);

            // Loads the row by VacationCode. A missing code gives null, and the next line throws
            // before any commit.
            var myVacationType = _unitOfWork.VacationTypeRepo.GetById(model.VacationCode);
            myVacationType.WfIsMultiSelect = model.WF_IsMultiSelect;
            myVacationType.InsideVacationPlan = model.InsideVacationPlan;
            myVacationType.HaveDifferentTrack = model.HaveDifferentTrack;
            myVacationType.EffectInAppraisal = model.EffectInAppraisal;
            myVacationType.ShowVacationTime = model.ShowVacationTime;
            myVacationType.ShowAirTicketRequired = model.ShowAirTicketRequired;
            myVacationType.CanSplitVacation = model.CanSplitVacation;
            myVacationType.CheckResidenceExpireDate = model.CheckResidenceExpireDate;
            myVacationType.ShowSalaryAdvanceRequired = model.ShowSalaryAdvanceRequired;
            myVacationType.SubmitBeforRequestDate = model.SubmitBeforRequestDate;
            myVacationType.SubmitAfterRequestDate = model.SubmitAfterRequestDate;
            myVacationType.MustRequestBeforeDays = model.MustRequestBeforeDays;
            myVacationType.HiringFromMonths = model.HiringFromMonths;
            myVacationType.GenderTypeCode = model.GenderTypeCode;
            myVacationType.RepeatVacationTypeCode = model.RepeatVacationTypeCode;
            myVacationType.RepeatVacationYearlyCount = model.RepeatVacationYearlyCount;
            myVacationType.CalcVacationYearlyFromTypeCode = model.CalcVacationYearlyFromTypeCode;
            myVacationType.IncludeWorkingHour = model.IncludeWorkingHour;
            myVacationType.ReplacementEmployeeRequired = model.ReplacementEmployeeRequired;
            // These fields, together with Sequence below, are set here but not by the list Edit.
            myVacationType.MaxDaysPerMonth = model.MaxDaysPerMonth;
            myVacationType.CantAddRequestForEmpHaveFingerPrint = model.CantAddRequestForEmpHaveFingerPrint;
            myVacationType.DisplayInMovementVacations = model.DisplayInMovementVacations;
            myVacationType.IsMissionPlace = model.IsMissionPlace;
            myVacationType.ShowVisaRequired = model.ShowVisaRequired;
            myVacationType.Sequence = model.Sequence;
            myVacationType.VacationTillHolidayDate = model.VacationTillHolidayDate;
            myVacationType.MaxDaysPerWeek = model.MaxDaysPerWeek;
            myVacationType.DayStartOfWeekCode = model.DayStartOfWeekCode;
            myVacationType.Description = model.Description;

            _unitOfWork.VacationTypeRepo.Edit(myVacationType);


            // Commits the single edited row; the result is discarded, as in Edit.
            _unitOfWork.Commit();
        }

        public List<VacationTypeSettingDto> GetAllVacationTypesName()
        {
            // Projects five columns and orders them by Sequence ascending, the value that
            // EditSingle writes.
            return _unitOfWork.VacationTypeRepo.GetAllQueryable().Select(s => new VacationTypeSettingDto
            {
                VacationCode = s.VacationCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name,
                Sequence = s.Sequence,
                Description = s.Description,
            }).OrderBy(s => s.Sequence).ToList();
        }

        public List<VacationTypeDto> GetVacationTypesEffectInAppraisal()
        {
            // Keeps only types whose EffectInAppraisal is true, projected to code and both names.
            return _unitOfWork.VacationTypeRepo.GetAllQueryable().Where(a => a.EffectInAppraisal == true).Select(s => new VacationTypeDto
            {
                VacationCode = s.VacationCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();
        }
        public List<VacationTypeDto> GetVacationTypesNotMultiSelect()
        {
            // Keeps types with RequestSystem true and WfIsMultiSelect false, projected to code and
            // both names.
            return _unitOfWork.VacationTypeRepo.GetAllQueryable().Where(a => a.RequestSystem == true && a.WfIsMultiSelect == false).Select(s => new VacationTypeDto
            {
                VacationCode = s.VacationCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();
        }

        /// <summary>
        /// WhereIf checks only HasValue, so passing either true or false keeps only
        /// InsideVacationPlan rows, and null returns all of them. Abbreviation becomes the stored
        /// abbreviation, then " _ ", then the name in the current language: for example, "X" with
        /// Arabic active gives "X _ " followed by Arabic_Name.
        /// </summary>
        public List<VacationTypeDto> GetVacationTypesAttendance(bool? isInsideVacationPlan = null) => _unitOfWork.VacationTypeRepo.GetAllList().WhereIf(isInsideVacationPlan.HasValue, p => p.InsideVacationPlan).Select(s => new VacationTypeDto
        {

            VacationCode = s.VacationCode,
            Name = s.Name,
            Arabic_Name = s.Arabic_Name,
            Mycolor = s.Mycolor,
            Abbreviation = s.Abbreviation + " _ " + (ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic?  s.Arabic_Name : s.Name),
            ForShowOnlyInAttendanceSystem = s.ForShowOnlyInAttendanceSystem
        }).ToList();

        /// <summary>
        /// The same HasValue rule applies to InsideVacationPlan. In addition, only types that are
        /// not Closed and have DisplayInMovementVacations true are kept. Abbreviation stays as
        /// stored, without the name appended.
        /// </summary>
        public List<VacationTypeDto> GetVacationTypeNotClosedDisplayinMovements(bool? isInsideVacationPlan = null) => _unitOfWork.VacationTypeRepo.GetAllQueryable().WhereIf(isInsideVacationPlan.HasValue, p => p.InsideVacationPlan).Where(p => p.Closed == false && p.DisplayInMovementVacations == true).Select(s => new VacationTypeDto
        {

            VacationCode = s.VacationCode,
            Name = s.Name,
            Arabic_Name = s.Arabic_Name,
            Mycolor = s.Mycolor,
            Abbreviation = s.Abbreviation,
            ForShowOnlyInAttendanceSystem = s.ForShowOnlyInAttendanceSystem
        }).ToList();
    }
}
