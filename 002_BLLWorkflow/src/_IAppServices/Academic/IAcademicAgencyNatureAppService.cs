/*
 * Declares how to list academic agency natures, read one by id, save one and remove one. It
 * declares its own LogData instead of inheriting ILogData.
 */
using DAL.Workflow;
using Models.Workflow;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.Academic
{
    public interface IAcademicAgencyNatureAppService
    {
        LogData LogData { get; set; }

        IList<AcademicAgencyNatureDto> GetAll();

        AcademicAgencyNatureDto GetById(int id);

        /// <summary>
        /// An id of 0 means a new record.
        /// </summary>
        int Save(AcademicAgencyNatureDto model, int id = 0);

        int Remove(int id);
    }
}
