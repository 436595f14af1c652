/*
 * Declares three track lookups for an employee and request type, each narrowed by a type code.
 */
using DAL.Workflow.Entities;

namespace DAL.Workflow.IRepositories
{
    public interface IOtherEmployeeTrackRepo
    {
        /// <summary>
        /// Returns int?, while GetVacationEmployeeTrackCode returns a plain int, so only this one
        /// can report no value.
        /// </summary>
        int? GetOtherEmployeeTrack(int employeeCode, int requestTypeId, int typeCode);
        WfOtherEmployeeTrack GetTrack(int employeeCode, byte requestTypeId, byte typeCode, bool onlyTypeTrack);
        int GetVacationEmployeeTrackCode(int employeeCode, byte requestTypeId, byte vacationTypeId);
    }
}
