/*
 * Contract for maintenance types, whose DTO comes from the administrative requests namespace: read
 * by id, list, search, save and remove.
 */
using SharedKernel.Global.Dto;
using Models.Workflow.AdministrativeRequests.Dto;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.BasicData
{
    public interface IMaintenanceTypeAppService : ILogData
    {
        MaintenanceTypeDto GetById(int id);

        IList<MaintenanceTypeDto> GetAll();

        List<MaintenanceTypeDto> GetAllSearch(QuickSearchDto search);

        int Save(MaintenanceTypeDto model, int id = 0);

        int Remove(int id);
    }
}
