/*
 * Declares the overtime request operations. These read a request with or without signatures,
 * prepare a new or existing one for a user and client time, save and remove requests, check an
 * hour count against a track change, read employee data and upload an employee file.
 */
using Models.Workflow.AdministrativeRequests.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.AdministrativeRequests
{
    public interface IOverTimeRequestAppService : ILogData, ISendMailData
    {
        Task<OverTimeRequestDto> GetDetails(long id, int actionBy);
        Task<OverTimeRequestDto> GetById(long id);
        OverTimeRequestDto GetWithOutSigById(long id);
        int Remove(long id, int actionBy);
        Task SaveOverTimeRequest(OverTimeRequestDto overTimeRequest, long id = 0);
        bool CheckOverTimeHoursForChangeTrack(double? hourCount);
        OverTimeRequestDto PrepareOverTimeRequest(long? id, int currentUserCode, DateTime clientDateTime);
        Task<OverTimeRequestDto> GetCustomDetailsForSign(long id);
        EmployeeInfoDataDto GetEmployeeInfo(int employeeCode);
        EmployeeInfoDataDto GetEmployeeTrackOverTimeHoursCount(int employeeCode);
        /// <summary>
        /// The upload result is a dictionary keyed by string, and each entry holds an employee
        /// error DTO.
        /// </summary>
        Task<Dictionary<string, OverTimeRequestEmployeeErrorDto>> UploadFile(string fileName, int actionBy);
    }
}
