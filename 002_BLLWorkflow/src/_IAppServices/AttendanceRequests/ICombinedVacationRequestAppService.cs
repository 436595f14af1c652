using Models.Workflow.AttendanceRequests.Dto;
using System;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.AttendanceRequests
{
    /// <summary>
    /// Contract for combined vacation requests: one request of several vacation parts, saved for one
    /// or many employees, read with the requester's balances.
    /// </summary>
    public interface ICombinedVacationRequestAppService : ILogData, ISendMailData
    {
        Task<CombinedVacationRequestDto> GetDetails(long id, int actionBy, bool isMobile = false);

        Task<CombinedVacationRequestDto> GetById(long id);

        Task<CombinedVacationRequestDto> GetByIdForCancel(long id);

        CombinedVacationRequestDto GetWithOutSigById(long id);

        Task SaveVacationRequestFromMission(MissionRequestDto model);

        /// <summary>
        /// UnitNumber 0 adds a request; any other edits that request. Returns the unit number.
        /// </summary>
        Task<double> SaveVacationRequest(CombinedVacationRequestDto combinedVacationRequest);

        double GetEmployeeVacationBalanceSeperated(int employeeCode, DateTime requestDate, string requestDateHijri, int vacationCollectCode, DateTime vacationDateFrom, string vacationDateFromHijri, DateTime vacationDateTo, string vacationDateToHijri);

        bool CanTakeVacationAboveBalance(double vacationDaysCount, double balance, int vacationType);
    }
}
