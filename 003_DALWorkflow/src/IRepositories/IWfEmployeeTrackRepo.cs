using DAL.Workflow.Entities;
using DAL.Workflow.Entities.BasicData;
using DALTATO.ArchitectureBase.IRepositories;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories
{
    public interface IWfEmployeeTrackRepo : IGenericRepository<WfEmployeeTrack, int>
    {
        List<WfEmployeeTrack> GetAllUserTrack(int? userId);
        bool UserNotHaveStoreTrack(int? employeeTrackId, int userId);
        SecurityUserLocation GetUserByLocationCode(int userId, byte locationCode);
        bool CheckIsValidTrack(int employeeCode, int requestTypeId, int trackCode);
        WfTrack GetEmployeeTrackReturnTrack(int employeeCode, int requestTypeId);
    }
}
