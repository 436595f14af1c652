/*
 * Declares reads of vacation types by id, by collect code and by flag filters, and edits of their
 * settings one at a time or as a list.
 */
using Models.Workflow.BasicData.Dto;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.BasicData
{
    /// <summary>
    /// Contract for leave types and their request rules.
    /// </summary>
    public interface IVacationTypeAppService : ILogData
    {
        /// <summary>
        /// Type ids and collect codes are bytes, so every code fits in 0 to 255.
        /// </summary>
        VacationTypeDto GetById(byte id);

        VacationTypeDto GetVacationTypeByCollectCode(byte vacationCollectCode);

        VacationTypeSettingDto GetDetailById(byte id);

        IList<VacationTypeSettingDto> GetAll();

        List<VacationTypeDto> GetVacationTypeSearch(bool notMandatory, bool requestSystem, bool showVacationTime);

        List<VacationTypeDto> GetAllVacationTypes();

        /// <summary>
        /// Edit takes a list of settings and EditSingle takes one. In both, id defaults to 0.
        /// </summary>
        void Edit(List<VacationTypeSettingDto> model, byte id = 0);

        void EditSingle(VacationTypeSettingDto model, byte id = 0);

        List<VacationTypeSettingDto> GetAllVacationTypesName();

        List<VacationTypeDto> GetVacationTypesEffectInAppraisal();

        List<VacationTypeDto> GetVacationTypesNotMultiSelect();

        /// <summary>
        /// These two filters take a nullable flag that defaults to null, so callers may leave it
        /// out.
        /// </summary>
        List<VacationTypeDto> GetVacationTypesAttendance(bool? isInsideVacationPlan = null);

        List<VacationTypeDto> GetVacationTypeNotClosedDisplayinMovements(bool? isInsideVacationPlan = null);
    }
}
