/*
 * Declares how to list academic author orders, read one by id, save one and remove one. It
 * declares its own LogData instead of inheriting ILogData.
 */
using DAL.Workflow;
using Models.Workflow;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.Academic
{
    public interface IAcademicAuthorOrderAppService
    {
        LogData LogData { get; set; }

        IList<AcademicAuthorOrderDto> GetAll();

        AcademicAuthorOrderDto GetById(int id);

        /// <summary>
        /// An id of 0 means a new record.
        /// </summary>
        int Save(AcademicAuthorOrderDto model, int id = 0);

        int Remove(int id);
    }
}
