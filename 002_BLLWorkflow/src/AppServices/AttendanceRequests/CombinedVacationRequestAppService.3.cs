/*
 * Supports combined vacation requests in three ways: it checks a new vacation against its type's
 * repeat rule and an above-balance allowance, saves requests through the unit of work with audit
 * data, and computes an employee's balance for a collect code. The balance path runs
 * GetEmployeeVacationBalanceSeperated, then GetcBalanceCalcPeriod and GetCalcVacationMonthYear
 * (which may call GetDayesCountDependsOnStartPeriod) to fix the base month, day count and balance
 * date. It then calls one of two balance readers, picked by configuration. All methods share the
 * partial class's _unitOfWork and _mapper, and configuration values are read afresh on each call.
 */
using AutoMapper;
using BLL.Workflow.Helper;
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.AttendanceRequests;
using DAL.Workflow;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Models.Workflow;
using Models.Workflow.AttendanceRequests.Dto;
using SharedKernel.Global;
using SST.Dapper;
using SST.ExtensionMethods.ConversionsExtensionMethods;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BLL.Workflow.AppServices.AttendanceRequests
{
    public partial class CombinedVacationRequestAppService :  WFCommonRequestFunctions, ICombinedVacationRequestAppService, ILogData, ISendMailData
    {
        /// <summary>
        /// Decides whether a new vacation of vacationCode would break the type's repeat rule, and
        /// returns true when it would. With no earlier matching vacation there is no repeat, so it
        /// returns false.
        /// </summary>
        public bool CheckEmployeeRepeatVacation(VacationType vacationType, CombinedVacationRequestDto model, int vacationCode, DateTime fromDate, int repeatVacationCount)
        {
            // The repository query takes the request id, the vacation code and the employee. The
            // first record it yields is treated as the previous vacation, so which record that is
            // depends on the repository's ordering.
            var query=_unitOfWork.CombinedVacationRequestRepo.GetVacationForCheckRepeat(model.VacationRequestId, vacationCode, model.EmployeeId);
            var lastVac = query.FirstOrDefault();

            if (lastVac == null)
                return false;

            // Repeat code 1 is a yearly rule. With a yearly count of 0 (a null count also reads as
            // 0), a second vacation in the same calendar year of FromDate counts as a repeat.
            if (vacationType.RepeatVacationTypeCode == 1)
            {
                var yearCount = vacationType.RepeatVacationYearlyCount.GetValueOrDefault();
                if (lastVac.FromDate.Year == fromDate.Year && yearCount == 0)
                    return true;

                // With a positive count and year-calculation code 1, the new start must be at
                // least yearCount years after the previous start. Example: previous start on 10
                // March of year N, yearCount 2, new start in December of year N+1. 10 March of N+2
                // is later than the new start, so the method returns true.
                if (yearCount > 0)
                {
                    if (vacationType.CalcVacationYearlyFromTypeCode==1)
                    {
                        if (lastVac.FromDate.AddYears(yearCount) > fromDate)
                            return true;
                    }
                }
            }
            else
            {
                // Code 2 allows no second vacation at all, so any earlier matching record is a
                // repeat.
                if (lastVac!=null)
                    if (vacationType.RepeatVacationTypeCode ==2)
                        return true;

                // Code 3 allows one earlier vacation, so two or more rows from the query make the
                // new one a repeat. Any other code falls through to false.
                if (query.Count() >= 2)
                    if (vacationType.RepeatVacationTypeCode == 3)
                        return true;
            }
            return false;
        }

        /// <summary>
        /// Tells whether a request of vacationDaysCount days fits within balance plus an allowance
        /// read from config category 2. Single throws if a needed key is missing or appears twice
        /// in that category.
        /// </summary>
        public bool CanTakeVacationAboveBalance(double vacationDaysCount, double balance, int vacationType)
        {
            var configCategoryValue = _unitOfWork.WfCommenRepo.GetConfigParameterByConfigCategory(2);
            var vacValue = configCategoryValue
                .Single(p => p.ConfigKey == "VacVacationAboveBalance");
            // This is an exact, case-sensitive string compare, so only "true" enables the
            // allowance. Any other value returns false.
            if (vacValue.ConfigValue == "true")
            {
                var vacConfig = new ConfigParameter();
                // vacationType 1, 2 and 3 select the annual, day-off and holiday allowance keys
                // respectively.
                if (vacationType == 1)
                {
                    vacConfig = configCategoryValue
                        .Single(p => p.ConfigKey == "VacAboveAnnualBalanceDaysCount");
                }
                else if (vacationType == 2)
                {
                    vacConfig = configCategoryValue
                        .Single(p => p.ConfigKey == "VacAboveDayoffBalanceDaysCount");
                }
                else if (vacationType == 3)
                {
                    vacConfig = configCategoryValue
                        .Single(p => p.ConfigKey == "VacAboveHolidayBalanceDaysCount");
                }
                // Example: a balance of 5 with an allowance of 3 accepts requests of up to 8 days,
                // and a 9-day request returns false.
                return vacationDaysCount <= Convert.ToDouble(vacConfig.ConfigValue) + balance;
            }
            else
                return false;
        }

        /// <summary>
        /// Projects each detail's Period and compares its Value with that of the first detail.
        /// First throws when the request has no details.
        /// </summary>
        public bool CheckDifferentMonth(CombinedVacationRequestDto model)
        {
            var methodValues = model.CombinedVacationsRequestDetails.Select(p => p.Period).ToList();
            var firstVal = methodValues.First().Value;
            return methodValues.All(x => x.Value != firstVal);
        }

        /// <summary>
        /// Maps the dto to a new entity, adds it and commits. The id is read from the entity after
        /// the commit, so it reflects the key assigned during the commit.
        /// </summary>
        long AddCommit(CombinedVacationRequestDto model)
        {
            var dataModel = _mapper.Map<CombinedVacationRequestDto, VacationRequest>(model);
            _unitOfWork.CombinedVacationRequestRepo.Add(dataModel);
            _unitOfWork.Commit();

            return dataModel.VacationRequestId;
        }
        /// <summary>
        /// Unlike AddCommit, this commits through CommitTransaction. That call returns the audit
        /// data, which goes back to the caller together with the unit number.
        /// </summary>
        CombinedVacationRequestIdAndAuditDto Add(CombinedVacationRequestDto model)
        {
            var dataModel = _mapper.Map<CombinedVacationRequestDto, VacationRequest>(model);
            _unitOfWork.CombinedVacationRequestRepo.Add(dataModel);
            var auditDataModels = _unitOfWork.CommitTransaction();
            // Writes the new id back onto the dto. SaveSignatures and SaveReplacementEmployee map
            // from the dto again, so Add must run before them for a new request to carry its id.
            model.VacationRequestId = dataModel.VacationRequestId;
            return
                new CombinedVacationRequestIdAndAuditDto
                {
                    AuditDataModel = auditDataModels,
                    UnitNumber = dataModel.UnitNumber
                };
        }
        /// <summary>
        /// Same as Add but updates the mapped entity instead. It relies on the id the dto already
        /// carries and does not write anything back to the dto.
        /// </summary>
        CombinedVacationRequestIdAndAuditDto Edit(CombinedVacationRequestDto model)
        {
            var dataModel = _mapper.Map<CombinedVacationRequestDto, VacationRequest>(model);
            _unitOfWork.CombinedVacationRequestRepo.Edit(dataModel);
            var auditDataModels = _unitOfWork.CommitTransaction();
            return new CombinedVacationRequestIdAndAuditDto
            {
                AuditDataModel = auditDataModels,
                UnitNumber = dataModel.UnitNumber
            };
        }
        /// <summary>
        /// Maps a fresh entity from the dto and hands it to the inherited signature helper. The
        /// notification codes are dropped and only the admin employees are returned.
        /// </summary>
        private List<EmployeeDto> SaveSignatures(CombinedVacationRequestDto model, bool isAdd)
        {
            var dataModel = _mapper.Map<CombinedVacationRequestDto, VacationRequest>(model);
            SaveVacationRequestSignatures(dataModel, isAdd, out List<EmployeeDto> adminEmployeeDtos, out List<int> notificationsCodes);
            return adminEmployeeDtos;
        }
        /// <summary>
        /// This dto-based overload forwards a newly mapped entity to the inherited
        /// SaveReplacementEmployee overload that takes a VacationRequest. It returns the ordered
        /// employees and discards the notification codes.
        /// </summary>
        private List<EmployeeDto> SaveReplacementEmployee(CombinedVacationRequestDto model, bool isAdd)
        {
            var dataModel = _mapper.Map<CombinedVacationRequestDto, VacationRequest>(model);
            SaveReplacementEmployee(dataModel, isAdd, out List<EmployeeDto> orderedEmployees, out List<int> notificationsCodes);
            return orderedEmployees;
        }

        /// <summary>
        /// Splits the request date into year and month, Hijri or Gregorian according to the app
        /// setting. GetCalcVacationMonthYear then moves year, month, day count and balance date
        /// according to the period configured for the collect code. Finally the balance is read
        /// from the source chosen in config.
        /// </summary>
        public double GetEmployeeVacationBalanceSeperated(int employeeCode, DateTime requestDate, string requestDateHijri, int vacationCollectCode,  DateTime vacationDateFrom,string vacationDateFromHijri, DateTime vacationDateTo,string vacationDateToHijri)
        {
            DateUtilities.GetYearMonthFromDate(ApplicationContext.AppConfiguration.IsHijri, requestDate, requestDateHijri, out int currentYear, out int currentMonth);
            // These defaults stay in effect when the period matches none of the switch cases: no
            // extra days, a default date and month 1.
            var days = 0;
            DateTime balanceDate = new DateTime();
            var currentMonthBalance = 1;
            var day = 0;


            // GetcBalanceCalcPeriod turns the collect code into its configured period. The ref
            // arguments carry the request-date values in and the adjusted values out.
            GetCalcVacationMonthYear(vacationDateFrom, vacationDateFromHijri, vacationDateTo, vacationDateToHijri,
                GetcBalanceCalcPeriod(vacationCollectCode) ,ref currentYear, ref currentMonth, ref days, ref balanceDate, ref currentMonthBalance);

            var balance = 0.0;
            var vacationBalanceSource =
                Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(WFConfigParameters.WFVacationBalanceSource)));

            // Only the two listed sources produce a figure, so any other configured source returns
            // 0.
            if (vacationBalanceSource == (int)WorkflowEnums.VacationBalanceSource.VacationsDue)
            {
                balance = GetBalanceByVacationDue(currentYear, employeeCode, vacationCollectCode, currentMonthBalance, days, balanceDate);
            }

            if (vacationBalanceSource == (int)WorkflowEnums.VacationBalanceSource.VacationsBalance)
            {
                balance = GetBalanceByVacationBalance(currentYear, employeeCode, vacationCollectCode, day, days, balanceDate);
            }

            return balance;
        }

        /// <summary>
        /// Resolves the reference point of a balance by writing through its ref parameters. These
        /// are year and month, the month whose closing balance is the base (currentMonth), the days
        /// into the next month to pro-rate (days) and the date they are counted to (balanceDate). A
        /// period that matches no case leaves all of them as passed in.
        /// </summary>
        public void GetCalcVacationMonthYear(
            DateTime vacationDateFrom,string vacationDateFromHijri,DateTime vacationDateTo,string vacationDateToHijri,
            int vacBalanceCalcPeriod,
            ref int year,ref int month, ref int days, ref DateTime balanceDate, ref int currentMonth)
        {
            // Read on every call but used only by the first-day and last-day cases.
            var displayVacationsBalanceDependsOnStartEndPeriod =
                Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(WFConfigParameters.Wf_DisplayVacationsBalanceDependsOnStartEndPeriod)));
            switch (vacBalanceCalcPeriod)
            {
                //اعتبارا من بداية السنة
                case (int)WorkflowEnums.VacationBalanceCalculationPeriod.VIAHRPAY_FromBeginningOfMonthPeriod:
                case (int)WorkflowEnums.VacationBalanceCalculationPeriod.Wf_DayOff_BalanceCalcPeriod_FromBeginningYear:
                case (int)WorkflowEnums.VacationBalanceCalculationPeriod.Wf_Holiday_BalanceCalcPeriod_FromBeginningYear:
                case (int)WorkflowEnums.VacationBalanceCalculationPeriod.WF_Other_BalanceCalcPeriod_FromBeginningYear:
                    // Year-start periods take the closing month that the repository reports for
                    // the year.
                    currentMonth = _unitOfWork.WfCommenRepo.GetClosingMonth(year);
                    break;
                // من بداية الشهر الحالى
                case (int)WorkflowEnums.VacationBalanceCalculationPeriod.CurrentMonthStartPeriod:
                    // Current-month-start periods ask the repository for the current closing month
                    // of the year instead.
                    currentMonth = _unitOfWork.WfCommenRepo.GetCurrentClosingMonth(year);
                    break;
                //الشهر االتالى لنهاية الشهر الحالى
                case (int)WorkflowEnums.VacationBalanceCalculationPeriod.VIAHRPAY_FromEndOfMonthPeriodForecast:
                case (int)WorkflowEnums.VacationBalanceCalculationPeriod.Wf_DayOff_BalanceCalcPeriod_FromEndOfCurentMonth:
                case (int)WorkflowEnums.VacationBalanceCalculationPeriod.Wf_Holiday_BalanceCalcPeriod_FromEndOfCurentMonth:
                case (int)WorkflowEnums.VacationBalanceCalculationPeriod.WF_Other_BalanceCalcPeriod_FromEndOfCurentMonth:
                    // The end-of-current-month forecast takes the month of the request date as
                    // passed in.
                    currentMonth = month;
                    break;
                // اخر الشهر االذى يسبق الشهر التالى 
                case (int)WorkflowEnums.VacationBalanceCalculationPeriod.VIAHRPAY_FromEndOfMonthPeriod:
                case (int)WorkflowEnums.VacationBalanceCalculationPeriod.Wf_DayOff_BalanceCalcPeriod_FromEndOfMonth:
                case (int)WorkflowEnums.VacationBalanceCalculationPeriod.Wf_Holiday_BalanceCalcPeriod_FromEndOfMonth:
                case (int)WorkflowEnums.VacationBalanceCalculationPeriod.WF_Other_BalanceCalcPeriod_FromEndOfMonth:
                    // End-of-month periods take the configured month that ends the year, not a
                    // month derived from the vacation dates.
                    var currentMonthFromYear =
                        Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(WFConfigParameters.WFMonthOfEndYear)));
                    currentMonth = currentMonthFromYear;
                    break;
                // اليوم الاول فى الاجازة
                case (int)WorkflowEnums.VacationBalanceCalculationPeriod.VIAHRPAY_FromVacationFirstDay:
                case (int)WorkflowEnums.VacationBalanceCalculationPeriod.Wf_DayOff_VacationFirstDayPeriod:
                case (int)WorkflowEnums.VacationBalanceCalculationPeriod.Wf_Holiday_VacationFirstDayPeriod:
                case (int)WorkflowEnums.VacationBalanceCalculationPeriod.WF_Other_VacationFirstDayPeriod:
                    // اول يوم فى طلب الاجازة 
                    DateUtilities.GetYearMonthFromDate(ApplicationContext.AppConfiguration.IsHijri,vacationDateFrom, vacationDateFromHijri, out year, out month);
                    // The base is the month before the vacation starts, and days counts the days
                    // before its first day. Example: a start on the 15th of month 6 gives
                    // currentMonth 5 and days 14. A start in month 1 gives currentMonth 0, which
                    // the due-based reader treats as the opening balance.
                    currentMonth = month -1 ;
                    days = vacationDateFrom.Day - 1;
                    balanceDate = vacationDateFrom;
                    // When this setting is on, days is instead counted from the configured payroll
                    // period start to balanceDate, inclusive.
                    if (displayVacationsBalanceDependsOnStartEndPeriod)
                    {
                        if (balanceDate != default(DateTime))
                        {
                            days = GetDayesCountDependsOnStartPeriod(balanceDate);
                        }
                    }
                    break;
                // اخر يوم فى الاجازة
                case (int) WorkflowEnums.VacationBalanceCalculationPeriod.VIAHRPAY_FromVacationLastDay:
                case (int) WorkflowEnums.VacationBalanceCalculationPeriod.Wf_DayOff_VacationLastDayPeriod:
                case (int) WorkflowEnums.VacationBalanceCalculationPeriod.Wf_Holiday_VacationLastDayPeriod:
                case (int) WorkflowEnums.VacationBalanceCalculationPeriod.WF_Other_VacationLastDayPeriod:
                    DateUtilities.GetYearMonthFromDate(ApplicationContext.AppConfiguration.IsHijri,vacationDateTo, vacationDateToHijri, out year,out month);
                    // For the last day, the vacation day itself is included. Example: an end on
                    // the 20th of month 6 gives currentMonth 5 and days 20.
                    currentMonth = month -1;
                    days = vacationDateTo.Day;
                    balanceDate = vacationDateTo;
                    if (displayVacationsBalanceDependsOnStartEndPeriod)
                    {
                        if (balanceDate != default(DateTime))
                        {
                            days = GetDayesCountDependsOnStartPeriod(balanceDate);
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Counts the days from the most recent occurrence of the configured start day up to
        /// balanceDate, inclusive. The start day must exist in the month it is applied to, or the
        /// DateTime constructor throws.
        /// </summary>
        private int GetDayesCountDependsOnStartPeriod(DateTime balanceDate)
        {
            var countDays = 0 ;
            var startPeriod = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(WFConfigParameters.WFStartPeriodTransaction)));
            DateTime fromDate = new DateTime();
            // Example with start day 21: a balance date on the 25th counts from the 21st of the
            // same month, giving 5 days. A date on the 10th counts from the 21st of the previous
            // month, giving 20 days if that month has 30. January wraps to December of the
            // previous year.
            if (balanceDate.Day>=startPeriod)
                fromDate = new DateTime(balanceDate.Year, balanceDate.Month, startPeriod);
            else
                fromDate = balanceDate.Month == 1 ? new DateTime(balanceDate.Year - 1, 12, startPeriod): new DateTime(balanceDate.Year, balanceDate.Month - 1, startPeriod);
            countDays = (balanceDate.Date - fromDate.Date).Days + 1;

            // With the ignore-placement setting on, any positive count is replaced by a full 30
            // days.
            if (Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(WFConfigParameters.VacIgnorePlacementVacationBalance))) && countDays > 0)
            {
                return countDays = 30;
            }

            return countDays;
        }
        /// <summary>
        /// Maps the collect code to the config key that holds its calculation period. Any other
        /// code returns 0.
        /// </summary>
        public int GetcBalanceCalcPeriod(int vacationCollectCode)
        {
            var vacBalanceCalcPeriod = 0;

            switch (vacationCollectCode)
            {
                case (int)WorkflowEnums.VacationCollectCode.Vacations:
                    vacBalanceCalcPeriod = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(WFConfigParameters.VacBalanceCalcPeriod)));
                    break;
                case (int)WorkflowEnums.VacationCollectCode.DayOff:
                    vacBalanceCalcPeriod = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(WFConfigParameters.VacDayoffBalanceCalcPeriod)));
                    break;
                case (int)WorkflowEnums.VacationCollectCode.Holidays:
                    vacBalanceCalcPeriod = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(WFConfigParameters.VacHolidayBalanceCalcPeriod)));
                    break;
                case (int)WorkflowEnums.VacationCollectCode.Missions:
                    vacBalanceCalcPeriod = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(WFConfigParameters.VacOtherBalanceCalcPeriod)));
                    break;
            }

            return vacBalanceCalcPeriod;
        }
        /// <summary>
        /// Builds the balance from the employee's VacationDue record for the year; no record gives
        /// 0. The base is the opening balance when currentMonth is 0, otherwise the balance at the
        /// end of currentMonth. When days is positive, the next month's due amount is pro-rated by
        /// days over BasicVacationData.MonthDays, and that month's consumption and discounts are
        /// subtracted.
        /// </summary>
        private double GetBalanceByVacationDue(int year, int employeeCode, int vacationType,   int currentMonth, int days, DateTime  balanceDate)
        {
             VacationDue vacationDue;
            vacationDue = _unitOfWork.WfCommenRepo.GetEmployeeVacationDue(year, employeeCode, 0);
            if (vacationDue == null)
                return 0;

            var balance = 0.0;
            switch (vacationType)
            {
                case (int)WorkflowEnums.VacationCollectCode.Vacations:
                    if (currentMonth == 0)
                        balance = vacationDue.Open_Balanc ?? 0;
                    else
                        balance = _unitOfWork.WfCommenRepo.GetAnnualBalanceByMonth(currentMonth, vacationDue);

                    if (days > 0)
                    {
                        // currentMonth + 1 selects the month after the base, which is the month
                        // that days falls in.
                        var due = _unitOfWork.WfCommenRepo.GetAnnualByMonth(currentMonth +1 ,vacationDue);
                        var consume =_unitOfWork.WfCommenRepo.GetConsumeAnnualByMonth(currentMonth +1 ,vacationDue);
                        var discount =_unitOfWork.WfCommenRepo.GetDiscountAnnualByMonth(currentMonth +1 ,vacationDue);
                        // Example: a base of 12, a next-month due of 2.5, days equal to half of
                        // MonthDays, and zero consumption and discount give 12 + 1.25 = 13.25.
                        var predaysBalanceBasedOnMonthes = (due / BasicVacationData.MonthDays) * days;

                        balance = balance + predaysBalanceBasedOnMonthes - consume - discount;
                    }
                    break;
                case (int)WorkflowEnums.VacationCollectCode.DayOff:
                    if (currentMonth == 0)
                        balance = vacationDue.PYB2 ?? 0;
                    else
                        balance = _unitOfWork.WfCommenRepo.GetDayoffBalanceByMonth(currentMonth, vacationDue);
                        // This block sits outside the else, so, as in the annual case, it also
                        // runs when currentMonth is 0.
                        if (days > 0)
                        {
                            var dayOff = _unitOfWork.WfCommenRepo.GetDayoffByMonth(currentMonth + 1, vacationDue);
                            var consume = _unitOfWork.WfCommenRepo.GetConsumeDayoffByMonth(currentMonth + 1, vacationDue);
                            var discount = _unitOfWork.WfCommenRepo.GetDiscountDayoffByMonth(currentMonth + 1, vacationDue);
                            var predaysBalanceBasedOnMonthes = (dayOff / BasicVacationData.MonthDays) * days;

                            balance = balance + predaysBalanceBasedOnMonthes - consume - discount;
                        }
                        break;
                case (int)WorkflowEnums.VacationCollectCode.Holidays:
                {
                    // Looks up the holiday type by collect code. When its VacationTillHolidayDate
                    // falls after balanceDate, the base month becomes that date's month.
                    var vacationType3 = _unitOfWork.WfCommenRepo.GetVacationTypeByVacationCollectCode((byte)WorkflowEnums.VacationCollectCode.Holidays);

                    if (currentMonth == 0)
                        balance = vacationDue.PYB3 ?? 0;
                    else
                    {
                        if (vacationType3 != null)
                        {
                            if (vacationType3.VacationTillHolidayDate != null && vacationType3.VacationTillHolidayDate > balanceDate)
                            {
                                currentMonth = vacationType3.VacationTillHolidayDate.GetValueOrDefault().Month;
                            }
                        }
                        balance =_unitOfWork.WfCommenRepo.GetHolidayBalanceByMonth(currentMonth, vacationDue);
                    }
                        // Holidays are not pro-rated: the fixed holiday count is added, with no
                        // consumption or discount subtracted. Yearly calculation counts by
                        // balanceDate alone; otherwise the month is passed as well.
                        if (days > 0)
                        {
                            var calculateAccordCode =_unitOfWork.WfCommenRepo.GetCalculateAccordCodeByEmpCode(employeeCode);
                            var holidaysFixedCount = 0.0;

                            if (calculateAccordCode == (int)WorkflowEnums.CalculateAccord.Yearly)
                                holidaysFixedCount =_unitOfWork.WfCommenRepo.GetHolidayByMonth(balanceDate);
                            else
                                holidaysFixedCount =_unitOfWork.WfCommenRepo.GetHolidayByMonth(balanceDate, currentMonth);

                            balance = balance + holidaysFixedCount;

                            var readTimeAttandancePayRoll =
                                Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(WFConfigParameters.ReadTimeAttandancePayRoll)));

                            // When this setting is on, special holiday balance entries from the
                            // payroll database are added for the month after (year, currentMonth).
                            // Example: currentMonth 12 reads month 1 of year + 1. The DateTime
                            // constructor needs currentMonth between 1 and 12 here.
                            if (readTimeAttandancePayRoll)
                            {
                                var date=new DateTime(year, currentMonth, 1);
                                var readDate=date.AddMonths(1);
                                StringBuilder sqlBuilder = new StringBuilder();
                                // Rows with effect codes 1 and 3 are subtracted and all others are
                                // added. With no matching rows SUM yields NULL, which becomes 0
                                // below.
                                sqlBuilder.AppendLine(" SELECT SUM( CASE " +
                                                      "  WHEN VacationEffectCode IN (1, " +
                                                      "3) THEN Balance * -1 " +
                                                      "ELSE Balance " +
                                                      "END " +
                                                      ") AS TotalBalance ");
                                sqlBuilder.AppendLine(" FROM [dbo].[VacationSpecialBalance]  ");
                                sqlBuilder.AppendLine($" WHERE VacationCollectCode = 3 " +
                                                      $"   AND PYear = {readDate.Year} " +
                                                      $"  AND [Period] = {readDate.Month} and EmployeeCode={employeeCode}");

                                // Runs through Dapper on the payroll connection string, not
                                // through the unit of work.
                                var specialBalance = SST.Dapper.DapperDataLayer.Query<double?>(ApplicationContext.ConnectionManager.PayrollConnectionString, sqlBuilder.ToString())
                                    .FirstOrDefault();
                                balance += specialBalance.GetValueOrDefault();
                            }
                        }
                        break;
                }
                // The fourth balance follows the same base and pro-rate pattern. Here the next
                // month's accrual amount is read with GetFourthBalanceByMonth, the same call used
                // for the base.
                case (int)WorkflowEnums.VacationCollectCode.Missions:
                    if (currentMonth == 0)
                        balance = vacationDue.PYB4 ?? 0;
                    else
                        balance = _unitOfWork.WfCommenRepo.GetFourthBalanceByMonth(currentMonth, vacationDue);
                    if (days > 0)
                    {
                        var other = _unitOfWork.WfCommenRepo.GetFourthBalanceByMonth(currentMonth + 1, vacationDue);
                        var consume = _unitOfWork.WfCommenRepo.GetConsumeFourthByMonth(currentMonth + 1, vacationDue);
                        var discount = _unitOfWork.WfCommenRepo.GetDiscountFourthByMonth(currentMonth + 1, vacationDue);
                        var predaysBalanceBasedOnMonthes = (other / BasicVacationData.MonthDays) * days;

                        balance = balance + predaysBalanceBasedOnMonthes - consume - discount;
                    }
                    break;
            }
            return balance;
        }
        /// <summary>
        /// Reads a single VacationsBalances row for monthBalance, year and employee; no row gives
        /// 0. Unlike the due-based reader, the base (the P fields) and the due, consumption and
        /// discount amounts all come from that one row, not from the next month.
        /// </summary>
        private double GetBalanceByVacationBalance(int year, int employeeCode, int vacationType, int monthBalance, int days, DateTime balanceDate)
        {
            VacationsBalances vacationBalance =
                _unitOfWork.CombinedVacationRequestRepo.GetVacationsBalances(monthBalance, year, employeeCode);
            if (vacationBalance == null)
                return 0;

            double balance = 0.0;
            switch (vacationType)
            {
                case (int)WorkflowEnums.VacationCollectCode.Vacations:
                    {
                        balance = vacationBalance.PAnnual ?? 0;
                        if (days > 0)
                        {
                            var due = vacationBalance.DueAnnual ?? 0;

                            var consume = vacationBalance.CAnnual ?? 0;
                            var discount = vacationBalance.DisAnnual ?? 0;
                            // Same pro-rating as the due-based reader: the due amount times days
                            // over MonthDays, minus consumption and discount.
                            var predaysBalanceBasedOnMonthes = (due / BasicVacationData.MonthDays) * days;

                            balance = balance + predaysBalanceBasedOnMonthes - consume - discount;
                        }
                        break;
                    }
                case (int)WorkflowEnums.VacationCollectCode.DayOff:
                    {
                        balance = vacationBalance.PDayOff ?? 0;
                        if (days > 0)
                        {
                            var dayOff = vacationBalance.DueDayOff ?? 0;
                            var consume =
                                vacationBalance.CDayOff ?? 0;
                            var discount =
                                vacationBalance.DisDayOff ?? 0;
                            var predaysBalanceBasedOnMonthes = (dayOff / BasicVacationData.MonthDays) * days;

                            balance = balance + predaysBalanceBasedOnMonthes - consume - discount;
                        }
                        break;
                    }
                case (int)WorkflowEnums.VacationCollectCode.Holidays:
                    {
                        balance = vacationBalance.PHolidays ?? 0;
                        if (days > 0)
                        {
                            // As in the due-based reader, holidays add the fixed holiday count for
                            // balanceDate without pro-rating.
                            var holidaysFixedCount =
                                _unitOfWork.WfCommenRepo.GetHolidayByMonth(balanceDate);
                            balance += holidaysFixedCount;
                        }
                        break;
                    }
                case (int)WorkflowEnums.VacationCollectCode.Missions:
                    {
                        balance = vacationBalance.POther ?? 0;
                        if (days > 0)
                        {
                            var other = vacationBalance.DueOther ?? 0;
                            var consume =
                                vacationBalance.COther ?? 0;
                            var discount =
                                vacationBalance.DisOther ?? 0;
                            var predaysBalanceBasedOnMonthes = (other / BasicVacationData.MonthDays) * days;

                            balance = balance + predaysBalanceBasedOnMonthes - consume - discount;
                        }
                        break;
                    }
            }
            return balance;
        }
    }
}
