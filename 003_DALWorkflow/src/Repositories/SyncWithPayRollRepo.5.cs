/*
 * Copies approved, not-yet-synced penalty and promotion requests from a branch workflow database
 * into a payroll database. Each public method reads candidate rows from the branch through
 * DapperDataLayer. For each row it then opens a TransactionScope and a payroll SqlConnection,
 * writes the payroll rows, and commits only when at least one row was affected. After the scope is
 * disposed it marks the branch row IsSynced=1. Penalties go either to PenaltiesRequests or to
 * Penalties plus Transactions, depending on a config flag. Promotions insert into Promotions,
 * update Employees and upsert Salary_Details with history in Salary_DetailsOld.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Transactions;
using Dapper;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;

namespace DAL.Workflow.Repositories
{
    public partial class SyncWithPayRollRepo : ISyncWithPayRollRepo, IDisposable
    {
        #region SyncPenaltyRequestWithPayRoll

        /// <summary>
        /// Syncs pending penalty requests; a positive penaltyRequestId limits the run to that one
        /// request, while zero or less syncs every pending one. On return the ref argument holds
        /// the branch code of the last request processed.
        /// </summary>
        public void SyncPenaltyRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, ref long penaltyRequestId)
        {
            string qry1 = " Select ConfigValue from ConfigParameter where configkey='" + "WFSyncPenaltyRequestToPenaltyRequest" + "'";
            // A missing config row gives a null string, which Convert.ToBoolean turns into false,
            // so the Penalties/Transactions path is the default. Text other than a boolean literal
            // throws before anything is read.
            bool disableCopyToWorkDaySchedule = Convert.ToBoolean(DALTATO.Dapper.DapperDataLayer.Query<string>(branchConnectionString, qry1.ToString(), null).FirstOrDefault());



            StringBuilder planStr = new StringBuilder();
            planStr.AppendLine(" SELECT * ");
            planStr.AppendLine(" FROM dbo.WF_PenaltyRequest  ");
            planStr.AppendLine("  where  DepartmentApproval=1  and IsSynced=0 ");
            Dictionary<string, object> parameters = null;
            // The extra filter is appended after the WHERE clause, so it narrows rather than
            // replaces the DepartmentApproval and IsSynced conditions.
            if (penaltyRequestId > 0)
            {
                planStr.AppendLine(" and PenaltyRequestCode=@PenaltyRequestCode ");
                parameters = new Dictionary<string, object> { { "PenaltyRequestCode", penaltyRequestId } };
            }
            var toBeSync = DALTATO.Dapper.DapperDataLayer.Query<PenaltyRequestModel>(branchConnectionString, planStr.ToString(), parameters).ToList();

            // Nothing pending means no payroll connection is opened and the ref argument keeps the
            // caller's value.
            if (toBeSync.Count == 0)
            {
                return;
            }
            foreach (var item in toBeSync)
            {
                // Captured before item.PenaltyRequestCode is overwritten with a payroll serial
                // further down, so the IsSynced update after the scope still targets the branch
                // row.
                penaltyRequestId = item.PenaltyRequestCode;
                int totalRowAffected = 0;
                using (TransactionScope trans = new TransactionScope(TransactionScopeOption.Required))
                {
                    // MDT is bound as @MDT by every insert below, so it is set once per request
                    // before either path runs.
                    item.MDT = DateTime.Now;
                    if (disableCopyToWorkDaySchedule)
                    {
                        // This path writes a request row into PenaltiesRequests instead of posting
                        // the penalty directly.
                        totalRowAffected = SaveToPenaltyRequest(payrollConnectionString, item);
                    }
                    else
                    {
                        using (IDbConnection db = new SqlConnection(payrollConnectionString))
                        {
                            // A closed request removes the payroll penalty for the same employee
                            // and date, together with its linked transactions.
                            if (item.Closed is true)
                            {
                                // Serial is read before the delete because Transactions rows are
                                // matched through LinkSerial, and the Penalties row no longer
                                // exists afterwards; with no match FirstOrDefault yields 0.
                                var serial = db.Query<int>("SELECT  Serial from dbo.Penalties where  Date=@PenaltyDate and EmployeeCode=@EmployeeCode ",
                                    new { PenaltyDate = item.PenaltyDate, EmployeeCode = item.EmployeeCode })
                                    .FirstOrDefault();

                                var cmd = "delete from  dbo.Penalties where    Date=@PenaltyDate and EmployeeCode=@EmployeeCode ";
                                db.Execute(cmd, new { PenaltyDate = item.PenaltyDate, EmployeeCode = item.EmployeeCode });

                                cmd = "delete from  dbo.Transactions where    LinkSerial=@Serial  and EmployeeCode=@EmployeeCode ";

                                db.Execute(cmd, new { Serial = serial, EmployeeCode = item.EmployeeCode });

                            }
                            else
                            {
                                // An existing penalty for the same employee and date makes this
                                // request a no-op, so totalRowAffected stays 0 and nothing is
                                // committed.
                                var exist = db.Query<int>("SELECT  Count(*) from dbo.Penalties where EmployeeCode=@code and Date=@PenaltyDate"
                                 , new { code = item.EmployeeCode, PenaltyDate = item.PenaltyDate }
                                 ).FirstOrDefault();
                                if (exist == 0)
                                {
                                    int MaxSerialPenalties = db.Query<int>("SELECT  max(Serial) from dbo.Penalties")
                                    .FirstOrDefault();
                                    // PenaltyRequestCode is reused as the payroll serial:
                                    // InsertPenalties binds it as Serial and
                                    // CreateTransactionParams binds it as LinkSerial, which ties
                                    // the two rows together.
                                    item.PenaltyRequestCode = MaxSerialPenalties + 1;
                                    // Day-based deductions take precedence; the value-based amount
                                    // is used only when DiscountByDay is null, which also decides
                                    // CalculateType later.
                                    item.Amount = item.DiscountByDay ?? item.DiscountByValue;

                                    // The tuple elements are named type and year, but the first
                                    // one carries the payroll month.
                                    var (enDate, hiDate) = CalculatePenaltyPeriod(db, item.PenaltyDate);

                                    item.Month = enDate;
                                    item.Year = hiDate;


                                    // For a split penalty the stored Penalties amount includes the
                                    // next month's days, e.g. 3 + 2 = 5, and InsertTransactions
                                    // writes a second transaction for the following period.
                                    if (item.MovePenaltyToNextMonth == true)
                                    {
                                        item.Comment = item.Comment + "  Split into two month";
                                        item.Amount = item.Amount + item.DiscountByDayNextMonth;

                                    }
                                    totalRowAffected = InsertPenalties(item, db);
                                    totalRowAffected += InsertTransactions(item, db);
                                }
                            }
                        }
                    }
                    // Without Complete the scope rolls back on dispose, so a request that wrote no
                    // rows leaves payroll unchanged.
                    if (totalRowAffected > 0)
                        trans.Complete();
                }

                // Runs outside the scope, so the branch row is flagged once the loop reaches it,
                // whether or not the payroll work was committed.
                DALTATO.Dapper.DapperDataLayer.Execute(branchConnectionString, string.Format("update WF_PenaltyRequest set  IsSynced =1 where PenaltyRequestCode={0}", penaltyRequestId));
            }
        }



        /// <summary>
        /// Writes one Transactions row for the penalty's Month/Year and, for a split penalty, a
        /// second row for the following period with the same Amount. Returns the summed row count.
        /// </summary>
        private int InsertTransactions(PenaltyRequestModel penaltyRequest, IDbConnection db)
        {
            int totalRowAffected = 0;
            var salCmd = new StringBuilder()
              .AppendLine("INSERT INTO dbo.Transactions (Serial, EmployeeCode, BandCode, Period, PYear,")
              .AppendLine("    Amount, LinkSerial, LinkType, CalculateType, Comment, MDT)")
              .AppendLine("VALUES (@Ser, @EmpCode, @BandCode, @Period, @PYear, @Amount,")
              .AppendLine("    @LinkSerial, @LinkType, @CalculateType, @Comment, @MDT)");
            // GetValueOrDefault turns a null Month or Year into 0 for the Period and PYear
            // columns.
            totalRowAffected = db.Execute(salCmd.ToString(), CreateTransactionParams(db, penaltyRequest, penaltyRequest.Month.GetValueOrDefault(), penaltyRequest.Year.GetValueOrDefault()));
            if (penaltyRequest.MovePenaltyToNextMonth == true)
            {

                // December rolls to January of the next year, e.g. Month 12, Year Y gives (1,
                // Y+1); any other month just advances by one.
                var (m, y) = penaltyRequest.Month == 12
                ? (1, penaltyRequest.Year + 1)
                : (penaltyRequest.Month + 1, penaltyRequest.Year);

                // CreateTransactionParams is called again, so Ser is recomputed after the first
                // insert and the second row gets the next serial.
                totalRowAffected += db.Execute(salCmd.ToString(), CreateTransactionParams(db, penaltyRequest, m.GetValueOrDefault(), y.GetValueOrDefault()));

            }

            return totalRowAffected;
        }

        private static int InsertPenalties(PenaltyRequestModel penaltyRequest, IDbConnection db)
        {
            var salCmd = new StringBuilder()
              .AppendLine("INSERT INTO dbo.Penalties (Serial, EmployeeCode, PenaltyCode, Date, DateHijri,")
              .AppendLine("    Amount, EventDescription, Closed, Once, Period, PYear, MDT)")
              .AppendLine("VALUES (@PenaltyRequestCode, @EmployeeCode, @PenaltyCode, @PenaltyDate,")
              .AppendLine("    @PenaltyDateHijri, @Amount, @Comment, 1, @PenaltyRepeat, @Month, @Year, @MDT)");
            var totalRowAffected = db.Execute(salCmd.ToString(), penaltyRequest);
            return totalRowAffected;
        }

        /// <summary>
        /// Maps a penalty date to its payroll month and year using the "Start Period Transaction"
        /// parameter, which is the day a new period begins. A missing parameter reads as 0.
        /// </summary>
        private (int type, int year) CalculatePenaltyPeriod(IDbConnection db, DateTime penaltyDate)
        {
            const string query = @"
        SELECT ParameterValue
        FROM MainParameters
        WHERE ParameterName = @name";

            var periodStart = db.QueryFirstOrDefault<int>(query, new { name = "Start Period Transaction" });

            var month = penaltyDate.Month;
            var year = penaltyDate.Year;

            // Handle month rollover
            if (penaltyDate.Day >= periodStart && periodStart > 1)
            {
                return GetNextPeriod(month, year);
            }

            return (month, year);
        }

        /// <summary>
        /// Returns the month after the given one, wrapping December to January and incrementing the
        /// year.
        /// </summary>
        private (int type, int year) GetNextPeriod(int month, int year)
        {
            return month == 12 ? (1, year + 1) : (month + 1, year);
        }

        /// <summary>
        /// Builds the Dapper parameter object for one Transactions row; both the serial and the
        /// band are read from payroll at call time.
        /// </summary>
        private object CreateTransactionParams(IDbConnection db, PenaltyRequestModel penaltyRequest,
                                                      int period, int year)
        {
            // BandCode is taken from the Penalties column of the first BasisFixed row; with no row
            // FirstOrDefault yields 0.
            var maxType = db.Query<int>("SELECT  Penalties from dbo.BasisFixed ").FirstOrDefault();

            // Ser is MAX(Serial)+1, or 1 on an empty table thanks to ISNULL. LinkType is always
            // 13. CalculateType is 10 for value-based penalties (DiscountByDay null) and 11 for
            // day-based ones.
            return new
            {
                Ser = db.QueryFirstOrDefault<int>("SELECT ISNULL(MAX(Serial), 0) + 1 FROM dbo.Transactions"),
                EmpCode = (int)penaltyRequest.EmployeeCode,
                BandCode = maxType,
                Period = period,
                PYear = year,
                Amount = penaltyRequest.Amount,
                LinkSerial = (int)penaltyRequest.PenaltyRequestCode,
                LinkType = 13,
                CalculateType = (byte)((penaltyRequest.DiscountByDay == null) ? 10 : 11),
                Comment = penaltyRequest.Comment,
                MDT = DateTime.Now
            };
        }





        /// <summary>
        /// Inserts the request into PenaltiesRequests unless one already exists for the same
        /// employee and event date, and returns 0 in that case. The connection is opened inside the
        /// caller's TransactionScope, so it enlists in it and is committed or rolled back with it.
        /// </summary>
        private int SaveToPenaltyRequest(string payrollConnectionString, PenaltyRequestModel penaltyRequest)
        {
            int totalRowAffected = 0;
            using (IDbConnection db = new SqlConnection(payrollConnectionString))
            {
                var exist = db.Query<int>("SELECT  Count(*) from dbo.PenaltiesRequests where EmployeeCode=@code and EventDate=@PenaltyDate"
                 , new { code = penaltyRequest.EmployeeCode, PenaltyDate = penaltyRequest.PenaltyDate }).FirstOrDefault();
                if (exist == 0)
                {
                    // ISNULL makes the first row on an empty table get serial 1.
                    int MaxSerialPenalties = db.Query<int>("SELECT  isnull(max(Serial),0) from dbo.PenaltiesRequests")
                    .FirstOrDefault();
                    penaltyRequest.PenaltyRequestCode = MaxSerialPenalties + 1;
                    // DeductionDays and DeductionAmount receive both discount fields as they
                    // stand, Approved1 takes DepartmentApproval, and RequestStatusCode is always
                    // 2.
                    var salCmd = new StringBuilder()
           .AppendLine("INSERT INTO dbo.PenaltiesRequests (Serial, EmployeeCode, PenaltyCode, EventDate,")
           .AppendLine("    EventDescription, RepeatNumber, DeductionDays, DeductionAmount, TrackCode,")
           .AppendLine("    Approved1, MDT, RequestStatusCode)")
           .AppendLine("VALUES (@PenaltyRequestCode, @EmployeeCode, @PenaltyCode, @PenaltyDate,")
           .AppendLine("    @Comment, @PenaltyRepeat, @DiscountByDay, @DiscountByValue, @TrackCode,")
           .AppendLine("    @DepartmentApproval, @MDT, 2)");
                    totalRowAffected = db.Execute(salCmd.ToString(), penaltyRequest);
                }
            }
            return totalRowAffected;
        }
        #endregion SyncPenaltyRequestWithPayRoll

        /// <summary>
        /// Syncs pending promotion requests. The ref argument follows the same rules as in the
        /// penalty sync: a positive value selects one request, and on return it holds the code of
        /// the last request processed.
        /// </summary>
        public void SyncPromotionRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, ref long promotionRequestId)
        {
            // When this flag reads true, only requests that also carry HRApproval=1 are selected;
            // a missing row reads as false.
            string qry1 = " Select ConfigValue from ConfigParameter where configkey='" + "WFPromotionShowConfirmedApproval" + "'";
            bool disableSyncWhereNotConfirmedSync = Convert.ToBoolean(DALTATO.Dapper.DapperDataLayer.Query<string>(branchConnectionString, qry1.ToString(), null).FirstOrDefault());


            StringBuilder planStr = new StringBuilder();
            // The aliases rename branch columns such as EffectDate and LocationCode to the
            // PromotionRequestModel property names, so Dapper maps them and the later inserts can
            // bind them by name.
            planStr.Append("SELECT PromotionRequestCode,EmployeeCode,EffectDate as PromotionDate,EffectDateHijri as PromotionDateHijri");
            planStr.Append(",PromotionReasonCode as PromotionReasonCode,LocationCode as NewLocation,SectionCode as NewSection,CurrentPositionCode as OldPosition,");
            planStr.Append("LevelCode as NewLevel,DivisionCode as NewDivision,DepartmentCode as NewDepartment,OldLocationCode as OldLocation,OldSectionCode as OldSection");
            planStr.Append(",PositionCode as NewPosition,OldLevelCode as OldLevel,OldDivisionCode as OldDivision,OldDepartmentCode as OldDepartment");
            planStr.Append(",OldGeneralTypeCode,GeneralTypeCode as NewGeneralTypeCode");
            planStr.Append(" FROM dbo.WF_PromotionRequest");
            // Closed or cancelled requests are excluded even if approved.
            planStr.Append(" WHERE DepartmentApproval=1  and IsSynced=0 AND (Closed IS NULL OR Closed=0) AND CancelRequestNumber IS NULL");// Show only Department Manager Approval Promotion requests 
            if (disableSyncWhereNotConfirmedSync)//Show only HR Approval Promotion requests 
            {
                planStr.AppendLine(" AND HRApproval=1 ");
            }
            Dictionary<string, object> parameters = null;
            if (promotionRequestId > 0)
            {
                planStr.AppendLine(" and PromotionRequestCode=@PromotionRequestCode ");
                parameters = new Dictionary<string, object> { { "PromotionRequestCode", promotionRequestId } };
            }
            var toBeSync = DALTATO.Dapper.DapperDataLayer.Query<PromotionRequestModel>(branchConnectionString, planStr.ToString(), parameters).ToList();

            if (toBeSync.Count == 0)
            {
                return;
            }
            foreach (var item in toBeSync)
            {
                promotionRequestId = item.PromotionRequestCode;
                // Salary band details are loaded per request from the branch before the payroll
                // scope opens.
                var detailParameters = new Dictionary<string, object> { { "PromotionRequestCode", item.PromotionRequestCode } };
                item.WF_PromotionRequestDetail = DALTATO.Dapper.DapperDataLayer.Query<PromotionDetailsModel>(branchConnectionString, "SELECT BandCode,OldAmount,NewAmount,CurrencyCode,NewAmountCurrency,OldAmountCurrency FROM dbo.WF_PromotionRequestDetail where  PromotionRequestCode=@PromotionRequestCode ", detailParameters).ToList();
                int totalRowAffected = 0;
                using (TransactionScope trans = new TransactionScope(TransactionScopeOption.Required))
                {
                    item.MDT = DateTime.Now;

                    using (IDbConnection db = new SqlConnection(payrollConnectionString))
                    {
                        // A promotion already recorded for the same employee and PromotionDate
                        // skips all payroll writes, so nothing commits, though the branch row is
                        // still flagged.
                        var exist = db.Query<int>("SELECT  Count(*) from dbo.Promotions where EmployeeCode=@code and PromotionDate=@PromotionDate"
                                             , new { code = item.EmployeeCode, PromotionDate = item.PromotionDate }).FirstOrDefault();
                        if (exist == 0)
                        {
                            AddWebLinkSerialToPromotions(db);
                            UpdatePromotionSalary(item, db);
                            int MaxSerialPromotions = db.Query<int>("SELECT ISNULL(MAX(Serial), 0) FROM dbo.Promotions")
                                .FirstOrDefault();
                            // Serial must be set before PrepareSalaryItem copies it into each
                            // detail, because the salary history rows link to it.
                            item.Serial = MaxSerialPromotions + 1;
                            // WebLinkSerial is the text "10" followed by the request code, parsed
                            // as a number; e.g. code 57 gives "1057" and so 1057.
                            decimal WeblinkSerial = Convert.ToDecimal(10.ToString("00") + item.PromotionRequestCode.ToString());
                            item.WebLinkSerial = WeblinkSerial;
                            totalRowAffected = SavePromotionAndUpdateEmployee(item, db);
                            // Each band is updated in place when the employee already has it, with
                            // a history row, or inserted as new; row counts are added to the total
                            // that decides the commit.
                            foreach (var slaryItem in item.WF_PromotionRequestDetail)
                            {
                                PrepareSalaryItem(item, slaryItem);
                                bool salaryCodeExist = BandCodeExists(db, slaryItem.EmployeeCode, slaryItem.BandCode);
                                totalRowAffected += ProcessStandardCurrencySalary(db, slaryItem, salaryCodeExist, item.Serial);

                            }
                        }
                    }
                    if (totalRowAffected > 0)
                        trans.Complete();
                }
                // Uses the item's own request code and runs after the scope, like the penalty
                // sync.
                DALTATO.Dapper.DapperDataLayer.Execute(branchConnectionString, string.Format("update WF_PromotionRequest set  IsSynced =1 where PromotionRequestCode={0}", item.PromotionRequestCode));

            }
        }

        #region Utility

        /// <summary>
        /// A band the employee lacks is only inserted, with no history row. An existing band is
        /// overwritten and its old and new amounts are kept in Salary_DetailsOld.
        /// </summary>
        private int ProcessStandardCurrencySalary(IDbConnection db, PromotionDetailsModel salaryItem, bool bandExists,
            double serial)
        {
            if (!bandExists)
            {
                return InsertSalaryDetail(db, salaryItem);
            }

            var rowsAffected = 0;
            rowsAffected += UpdateSalaryDetail(db, salaryItem);
            rowsAffected += InsertSalaryHistoryIfNeeded(db, salaryItem, serial);

            return rowsAffected;
        }

        /// <summary>
        /// Dapper binds EmployeeCode, MDT and the new amounts from the detail model, so
        /// PrepareSalaryItem must have run first.
        /// </summary>
        private int InsertSalaryDetail(IDbConnection db, PromotionDetailsModel salaryItem)
        {
            const string query = @"
        INSERT INTO Salary_Details
            (EmployeeCode, BandCode, Amount,CurrencyAmount, CurrencyCode, MDT)
        VALUES
            (@EmployeeCode, @BandCode, @NewAmount,@NewAmountCurrency, @CurrencyCode, @MDT)";

            return db.Execute(query, salaryItem);
        }

        /// <summary>
        /// Only Amount, CurrencyAmount and MDT change; CurrencyCode on the existing row is left as
        /// it was.
        /// </summary>
        private int UpdateSalaryDetail(IDbConnection db, PromotionDetailsModel salaryItem)
        {
            const string query = @"
        UPDATE Salary_Details
        SET Amount = @NewAmount,CurrencyAmount = @NewAmountCurrency,
            MDT = @MDT
        WHERE EmployeeCode = @EmployeeCode
          AND BandCode = @BandCode";

            return db.Execute(query, salaryItem);
        }

        /// <summary>
        /// Keeps at most one history row per employee, band and promotion serial, so a repeated run
        /// does not duplicate it.
        /// </summary>
        private int InsertSalaryHistoryIfNeeded(IDbConnection db, PromotionDetailsModel salaryItem, double serial)
        {
            // Check if history record already exists
            if (HistoryRecordExists(db, salaryItem.EmployeeCode, salaryItem.BandCode, serial))
            {
                return 0;
            }

            const string query = @"
        INSERT INTO dbo.Salary_DetailsOld
            (EmployeeCode, BandCode, Amount,NewAmount,CurrencyAmount,NewCurrencyAmount, LinkSerial, CurrencyCode, MDT)
        VALUES
            (@EmployeeCode, @BandCode, @OldAmount, @NewAmount,@OldAmountCurrency, @NewAmountCurrency, @Serial, @CurrencyCode, @MDT)";

            // @Serial is bound from salaryItem.Serial, which PrepareSalaryItem set to the same
            // promotion serial passed in as serial.
            return db.Execute(query, salaryItem);
        }

        /// <summary>
        /// COUNT(1) is always returned as a single row, so ExecuteScalar never sees an empty result
        /// here.
        /// </summary>
        private bool HistoryRecordExists(IDbConnection db, int employeeCode, int bandCode, double linkSerial)
        {
            const string query = @"
        SELECT COUNT(1)
        FROM dbo.Salary_DetailsOld
        WHERE EmployeeCode = @EmployeeCode
          AND BandCode = @BandCode
          AND LinkSerial = @LinkSerial";

            return db.ExecuteScalar<int>(query, new
            {
                EmployeeCode = employeeCode,
                BandCode = bandCode,
                LinkSerial = linkSerial
            }) > 0;
        }

        /// <summary>
        /// Reads the currency of one salary band; no matching row yields 0.
        /// </summary>
        private int GetCurrencyCode(IDbConnection db, int employeeCode, int bandCode)
        {
            const string query = @"
        SELECT CurrencyCode
        FROM dbo.Salary_Details
        WHERE EmployeeCode = @EmployeeCode
          AND BandCode = @BandCode";

            return db.QueryFirstOrDefault<int>(query, new { EmployeeCode = employeeCode, BandCode = bandCode });
        }
        /// <summary>
        /// Reads the employee's default currency from Employees; an unknown employee yields 0.
        /// </summary>
        private int GetCurrencyCode(IDbConnection db, int employeeCode)
        {
            const string query = @"
        SELECT CurrencyCode
        FROM dbo.Employees
        WHERE EmployeeCode = @EmployeeCode";

            return db.QueryFirstOrDefault<int>(query, new { EmployeeCode = employeeCode });
        }
        /// <summary>
        /// Decides between insert and update in ProcessStandardCurrencySalary.
        /// </summary>
        private bool BandCodeExists(IDbConnection db, int employeeCode, int bandCode)
        {
            const string query = @"
        SELECT COUNT(1)
        FROM dbo.Salary_Details
        WHERE EmployeeCode = @EmployeeCode
          AND BandCode = @BandCode";

            return db.ExecuteScalar<int>(query, new
            {
                EmployeeCode = employeeCode,
                BandCode = bandCode
            }) > 0;
        }
        /// <summary>
        /// Copies the promotion's payroll Serial and EmployeeCode onto the detail so the salary
        /// queries can bind them, and stamps MDT.
        /// </summary>
        private static void PrepareSalaryItem(PromotionRequestModel promotionRequest, PromotionDetailsModel slaryItem)
        {
            slaryItem.Serial = promotionRequest.Serial;
            slaryItem.EmployeeCode = promotionRequest.EmployeeCode;
            slaryItem.MDT = DateTime.Now;
        }
        /// <summary>
        /// Inserts the Promotions row with Closed fixed at 0, then moves the employee to the new
        /// location, division, department, section, position, level and general type. TotalSalary
        /// is set to NewSalary. Both statements bind by property name from the model, and the
        /// returned count is the sum of the two.
        /// </summary>
        private static int SavePromotionAndUpdateEmployee(PromotionRequestModel promotionRequest, IDbConnection db)
        {
            string serCmd = new StringBuilder()
            .Append("INSERT INTO dbo.Promotions ")
            .Append("(Serial,EmployeeCode,PromotionReasonCode,PromotionDate,OldSalary,NewSalary,")
            .Append("OldSection,OldPosition,OldLevel,NewSection,NewPosition,NewLevel,Closed,OldGeneralTypeCode,NewGeneralTypeCode,")
            .Append("OldLocation,NewLocation,OldBasicSalary,NewBasicSalary,IncreasesAmount,PromotionDateHijri,MDT,WebLinkSerial, ")
            .Append("OldExSalary,NewExSalary,CurrencyCode,IncreasesCurrencyAmount,OldBasicCurrency,NewBasicCurrency)")
            .Append("VALUES(@Serial,@EmployeeCode,@PromotionReasonCode,@PromotionDate,@OldSalary,@NewSalary,")
            .Append("@OldSection,@OldPosition,@OldLevel,@NewSection,@NewPosition,@NewLevel,0,@OldGeneralTypeCode,@NewGeneralTypeCode,")
            .Append("@OldLocation,@NewLocation,@OldBasicSalary,@NewBasicSalary,@IncreasesAmount,@PromotionDateHijri,@MDT,@WebLinkSerial,")
            .Append("@OldExSalary,@NewExSalary,@CurrencyCode,@IncreasesCurrencyAmount,@OldBasicCurrency,@NewBasicCurrency)")
            .ToString();
            int totalRowAffected = db.Execute(serCmd, promotionRequest);

            string updateCmd = new StringBuilder()
            .Append("UPDATE Employees SET ")
            .Append("LocationCode=@NewLocation,DivisionCode=@NewDivision,DepartmentCode=@NewDepartment,")
            .Append("SectionCode=@NewSection,PositionCode=@NewPosition,LevelCode=@NewLevel,GeneralTypeCode=@NewGeneralTypeCode,")
            .Append("TotalSalary=@NewSalary,MDT=@MDT ")
            .Append("WHERE EmployeeCode=@EmployeeCode")
            .ToString();
            return totalRowAffected + db.Execute(updateCmd.ToString(), promotionRequest);
        }
        #endregion
    }
}
