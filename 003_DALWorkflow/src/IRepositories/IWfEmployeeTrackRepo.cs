/*
 * Extends the generic employee-track repository with a user's track list, a location lookup for a
 * user, and several ways to find an employee's track, track code or track check for a request
 * type.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.BasicData;
using DALTATO.ArchitectureBase.IRepositories;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories
{
    public interface IWfEmployeeTrackRepo : IGenericRepository<WfEmployeeTrack, int>
    {
        /// <summary>
        /// userId is nullable here and in UserNotHaveStoreTrack's track id, so callers may pass no
        /// value.
        /// </summary>
        List<WfEmployeeTrack> GetAllUserTrack(int? userId);
        bool UserNotHaveStoreTrack(int? employeeTrackId, int userId);
        SecurityUserLocation GetUserByLocationCode(int userId, byte locationCode);
        WfTrack GetEmployeeTrackReturnTrack(int employeeCode, int requestTypeId);
        WfTrack GetEmployeeTrackOrByLevel(int employeeCode, int requestTypeId);
        /// <summary>
        /// withTrack is an explicit bool with no default, so every caller chooses it.
        /// </summary>
        WfEmployeeTrack GetEmployeeTrack(int employeeCode, int requestTypeId, bool withTrack);
        List<WfEmployeeTrack> GetEmployeeTrackOverLoadBudget(int employeeCode, int requestTypeId);
        bool CheckIsValidTrack(int employeeCode, int requestTypeId, int trackCode);
        /// <summary>
        /// flowEmployeeSupervisor defaults to true and substituteRequestCode to 0, so a
        /// two-argument call uses those values.
        /// </summary>
        int GetEmployeeTrackCode(int employeeCode, int requestTypeId, bool flowEmployeeSupervisor = true, int substituteRequestCode = 0);
    }
}
