/*
 * Declares how to list academic activity types, read one by id, save one and remove one. It
 * declares its own LogData instead of inheriting ILogData.
 */
using DAL.Workflow;
using Models.Workflow;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.Academic
{
    public interface IAcademicActivityTypeAppService
    {
        LogData LogData { get; set; }

        IList<AcademicActivityTypeDto> GetAll();

        AcademicActivityTypeDto GetById(int id);

        /// <summary>
        /// An id of 0 means a new record.
        /// </summary>
        int Save(AcademicActivityTypeDto model, int id = 0);

        int Remove(int id);
    }
}
