/*
 * Copies approved, uncancelled and unsynced workflow requests for bonuses, appraisal bonuses,
 * monthly effects and time sheet edits from the workflow database into payroll tables, then marks
 * each one as synced. Each Save*Request method reads its requests, sets the payroll period from
 * the configured start day, maps the request to a TransactionsModel and writes it through
 * SaveFixedTransaction or SaveVariableTransaction. SaveVariableTransaction then writes to
 * WebTransactions or Transactions, depending on a config flag. Writes run inside a
 * TransactionScope, and a save that returns false leaves the scope uncompleted, so the request
 * stays unsynced for a later run. The ref requestId limits the query to one request when positive
 * and reports back the code last handled.
 */
using Dapper;
using DAL.Workflow.Models;
using SharedKernel.Workflow.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Transactions;
using DAL.Workflow.IRepositories;
using SharedKernel.Global;
using DALTATO.Dapper;
using DALTATO.ExtensionMethods;


namespace DAL.Workflow.Repositories
{
    public partial class SyncWithPayRollRepo : ISyncWithPayRollRepo, IDisposable
    {

        /// <summary>
        /// Syncs bonus requests that do not come from an appraisal (IsFromAppraisal=0), writing one
        /// variable transaction per request.
        /// </summary>
        void SaveBonusRequestRequest(string connectionString, string payrollConnectionString, byte mainType, ref long requestId)
        {
            // Only main type 0 is handled; any other value returns before touching either
            // database.
            if (mainType != 0)
                return;

            var sqlString = new StringBuilder();

            sqlString.Append(
                "SELECT WF_BonusesRequest.MasterRequestCode,EmployeeCode,RequestDate,RequestDateHijri,BandCode,");
            sqlString.Append("BonusAmount as Amount,IsFromAppraisal FROM dbo.WF_MasterRequests ");
            sqlString.Append("inner join WF_BonusesRequest on WF_BonusesRequest.MasterRequestCode=WF_MasterRequests.MasterRequestCode ");
            sqlString.Append("inner join WF_BonusType on WF_BonusType.BonusTypeCode=WF_BonusesRequest.BonusTypeCode ");
            sqlString.Append("where DepartmentApproval=1 and WF_MasterRequests.IsSynced=0 and (Canceled is null or Canceled=0) and CancelRequestNumber is null ");
            sqlString.Append($"and WF_MasterRequests.RequestTypeCode={(byte)RequestTypeEnum.BonusRequest} and IsFromAppraisal=0");
            // A positive requestId narrows the run to that single master request; zero or negative
            // syncs every pending bonus request.
            if (requestId > 0)
                sqlString.AppendLine($" and WF_MasterRequests.MasterRequestCode={requestId} ");


            var bonusRequest = DapperDataLayer.Query<MonthlyEffectsRequestModel>(connectionString, sqlString.ToString()).ToList();
            // An empty result returns early, so neither config value is read and the payroll
            // connection is never created.
            if(bonusRequest.Count==0)
                return;

            // Both settings are read once per run and reused for every request in the loop.
            var isWebTransaction = GetIsWebTransaction(connectionString);
            var startDay = GetStartDay(payrollConnectionString);

            using (IDbConnection db = new SqlConnection(payrollConnectionString))
            {
                foreach (var p in bonusRequest)
                {
                    // requestId is overwritten per request, so if a later step throws, the
                    // caller's variable holds the code of the request that failed.
                    requestId = p.MasterRequestCode;
                    // Each request gets its own scope, so one request's failure or rollback does
                    // not undo requests already completed.
                    using (var scope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        p.MDT = DateTime.Now;
                        // This value flows into CalculateType; for bonus requests
                        // PrepareMonthlyEffectTransactions sets PayWay to 0 regardless.
                        p.CalculatedByCode = 32;
                        PrepareTransactionPeriod(p, db, startDay);
                        var trans = PrepareMonthlyEffectTransactions(p, (byte)RequestTypeEnum.BonusRequest);
                        // On a false return, continue leaves the using block without Complete, so
                        // the scope rolls back and the sync flag below is skipped; the request is
                        // retried on the next run.
                        if (!SaveVariableTransaction(db, p, trans, isWebTransaction)) continue;

                        scope.Complete();
                    }
                    
                    // The flag is set on the workflow database after the payroll scope has been
                    // disposed.
                    UpdateMasterRequestIsSync(connectionString,p.MasterRequestCode);
                }
            }
           
        }
        /// <summary>
        /// Syncs appraisal bonuses (IsFromAppraisal=1) as bonus batches: one BonusHead row per
        /// group plus one BonusDetails row per request, instead of individual transactions.
        /// </summary>
        void SaveBonusRequestRequestFromAppraisal(string connectionString, string payrollConnectionString, byte mainType, ref long requestId)
        {
            if (mainType != 0)
                return;

            var sqlString = new StringBuilder().Append("SELECT WF_BonusesRequest.MasterRequestCode,EmployeeCode,RequestDate,RequestDateHijri,BandCode")
                .Append(",BonusAmount as Amount,IsFromAppraisal,BonusYear [PYear],BonusMonth [Period] ")
                .Append("FROM dbo.WF_MasterRequests ")
                .Append("INNER JOIN WF_BonusesRequest ON WF_BonusesRequest.MasterRequestCode=WF_MasterRequests.MasterRequestCode ")
                .Append("INNER JOIN WF_BonusType ON WF_BonusType.BonusTypeCode=WF_BonusesRequest.BonusTypeCode ")
                .Append("WHERE DepartmentApproval=1 and WF_MasterRequests.IsSynced=0  AND (Canceled IS NULL OR Canceled=0) ")

                .Append($"AND CancelRequestNumber IS NULL AND WF_MasterRequests.RequestTypeCode={(byte)RequestTypeEnum.BonusRequest} AND IsFromAppraisal=1");
            if (requestId > 0)
                sqlString.AppendLine($" and WF_MasterRequests.MasterRequestCode={requestId} ");


            var bonusRequest = DapperDataLayer.Query<MonthlyEffectsRequestModel>(connectionString, sqlString.ToString()).ToList();
            if (bonusRequest.Count == 0)
                return;
            // Requests are batched by calendar day of the request together with BonusYear and
            // BonusMonth, read as PYear and Period. For example, three requests on the same day
            // for the same year and month form one group.
            var groupedByDate = bonusRequest.GroupBy(p => new
            {
                Date = p.RequestDate.Date,
                p.PYear,
                p.Period
            }).ToList();


            var masterRequestCodes = new List<int>();
            using (IDbConnection db = new SqlConnection(payrollConnectionString))
            {

                foreach (var monthlyRequest in groupedByDate)
                {
                    var selectSqlString =
                        "SELECT  BonusNumber from dbo.BonusHead  where Period=@Period and PYear=@PYear and Date=@RequestDate  ";

                    // Counts BonusHead rows matching the group's period, year and date; only a
                    // count of zero leads to new rows.
                    var exsits = db.Query<int>(selectSqlString, new
                    {
                        monthlyRequest.Key.Period,
                        monthlyRequest.Key.PYear,
                        RequestDate = monthlyRequest.Key.Date
                    }).Count();
                    // When a matching head already exists, nothing is inserted for this group and
                    // its requests add no codes to the list.
                    if (exsits == 0)
                    {
                        var result = 0;
                        using (var scope = new TransactionScope(TransactionScopeOption.Required))
                        {

                            // The next bonus number is MAX+1; on an empty table MAX is NULL,
                            // GetValueOrDefault gives 0, and the first number is 1.
                            var serial = db.Query<int?>("SELECT MAX(BonusNumber) FROM dbo.BonusHead").FirstOrDefault().GetValueOrDefault() + 1;
                            var name = "Yearly Bonus";
                            var arabicName = "الحافز السنوي";
                            var mdt = DateTime.Now;
                            var sqlString2 = new StringBuilder()
                                .Append("INSERT INTO dbo.BonusHead (BonusNumber, Period, PYear, Name, Arabic_Name, MDT) ")
                                .Append("VALUES (@Serial, @Period, @PYear, @Name, @ArabicName, @Mdt)").ToString();


                            result = db.Execute(sqlString2, new { Serial = serial, monthlyRequest.Key.Period, monthlyRequest.Key.PYear, Name = name, ArabicName = arabicName, Mdt = mdt });

                            var bonusDetails = new List<object>();
                            foreach (var request in monthlyRequest)
                            {
                                // As in the other methods, requestId tracks the request currently
                                // being added so the caller sees it if the insert throws.
                                requestId = request.MasterRequestCode;
                                var bonusDetail =
                                    new
                                    {
                                        BonusNumber = serial,
                                        EmployeeCode = request.EmployeeCode,
                                        Amount = request.Amount,
                                        Notes = request.Notes
                                    };
                                bonusDetails.Add(bonusDetail);
                                masterRequestCodes.Add(request.MasterRequestCode);
                            }

                            var sqlString3 = @"
                                                  INSERT INTO dbo.BonusDetails (BonusNumber, EmployeeCode, Amount)
                                                  VALUES (@BonusNumber, @EmployeeCode, @Amount)";

                            // Dapper runs the insert once per element of the list, so a group of
                            // three requests adds three detail rows sharing the new bonus number.
                            result += db.Execute(sqlString3, bonusDetails);
                            scope.Complete();

                        }
                    }

                    // The list is shared across all groups, so every code collected so far is
                    // flagged as synced after each group.
                    foreach (var masterRequestCode in masterRequestCodes)
                        UpdateMasterRequestIsSync(connectionString, masterRequestCode);
                }
            }
        }


        /// <summary>
        /// Syncs monthly effect requests, writing each either as a fixed transaction or a variable
        /// one depending on the request's IsFixed flag.
        /// </summary>
        void SaveMonthlyEffectsRequest(string connectionString, string payrollConnectionString, byte mainType, ref long requestId)
        {
            if (mainType != 0)
                return;

            var sqlString = new StringBuilder();

            sqlString.Append(
                "SELECT WF_MonthlyEffectsRequest.MasterRequestCode,EmployeeCode,RequestDate,RequestDateHijri,");
            sqlString.Append("BandCode,CalculatedByCode,Amount,CostCenter,IsFixed as IsFixedType,ClosingNumber,");
            // Null Period and PYear come back as 0, which tells PrepareTransactionPeriod to derive
            // them from the request date.
            sqlString.Append("isnull(Period,0) Period,isnull(PYear,0) PYear,CurrencyCode ");

            sqlString.Append("FROM dbo.WF_MasterRequests ");
            sqlString.Append(
                "INNER JOIN WF_MonthlyEffectsRequest ON WF_MonthlyEffectsRequest.MasterRequestCode= WF_MasterRequests.MasterRequestCode ");

            sqlString.Append(
                "WHERE DepartmentApproval=1 AND (Canceled IS NULL OR Canceled=0) and WF_MasterRequests.IsSynced=0 ");
            sqlString.Append(
                $"AND CancelRequestNumber IS NULL AND WF_MasterRequests.RequestTypeCode={(byte)RequestTypeEnum.MonthlyEffectsRequest} ");
            if (requestId > 0)
                sqlString.AppendLine($" and WF_MasterRequests.MasterRequestCode={requestId} ");

            var monthlyEffects = DapperDataLayer.Query<MonthlyEffectsRequestModel>(connectionString, sqlString.ToString()).ToList() ;
            if (monthlyEffects.Count == 0)
                return;

            var isWebTransaction = GetIsWebTransaction(connectionString);
            var startDay = GetStartDay(payrollConnectionString);


            using (IDbConnection db = new SqlConnection(payrollConnectionString))
            {

                foreach (var p in monthlyEffects)
                {
                    requestId = p.MasterRequestCode;


                    using (var scope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        p.MDT = DateTime.Now;
                        PrepareTransactionPeriod(p, db, startDay);
                        var trans = PrepareMonthlyEffectTransactions(p, (byte)RequestTypeEnum.MonthlyEffectsRequest);
                        // Fixed requests go to FixedTransaction and all others to the variable
                        // path; a false from either rolls back the scope and skips the sync flag.
                        if ((!(p.IsFixedType ? SaveFixedTransaction(db, p, trans) : SaveVariableTransaction(db, p, trans, isWebTransaction))))
                            continue;

                        scope.Complete();
                    }
                    
                    UpdateMasterRequestIsSync(connectionString,p.MasterRequestCode);

                }
            }

        }



        /// <summary>
        /// Syncs work-time edit requests from WF_TimeSheetRequestDetail with the same fixed or
        /// variable split as monthly effects.
        /// </summary>
        void SaveTimeSheetRequest(string connectionString, string payrollConnectionString, byte mainType, ref long requestId)
        {
            if (mainType != 0)
                return;

            var sqlString = new StringBuilder();


            sqlString.AppendLine(" SELECT WF_TimeSheetRequestDetail.MasterRequestCode,EmployeeCode,RequestDate ,RequestDateHijri,");
            sqlString.AppendLine(" BandCode,CalculatedByCode,Amount,IsFixed as IsFixedType,ClosingNumber,CurrencyCode");
            sqlString.AppendLine(" FROM dbo.WF_MasterRequests  ");
            sqlString.AppendLine(" inner join WF_TimeSheetRequestDetail on WF_TimeSheetRequestDetail.MasterRequestCode=WF_MasterRequests.MasterRequestCode  ");
            // Unlike the other queries, this one also filters on MainType=0 in SQL, in addition to
            // the mainType parameter check above.
            sqlString.AppendLine("  where  DepartmentApproval=1  and MainType=0  and WF_MasterRequests.IsSynced=0 and  (Canceled is null or Canceled=0)");
            sqlString.AppendLine($"  and CancelRequestNumber is null and WF_MasterRequests.RequestTypeCode={(byte)RequestTypeEnum.WorkTimeEditRequest} ");

            if (requestId > 0)
                sqlString.AppendLine($" and WF_MasterRequests.MasterRequestCode={requestId} ");

            var timeSheetRequests = DapperDataLayer.Query<MonthlyEffectsRequestModel>(connectionString, sqlString.ToString()).ToList();
            if (timeSheetRequests.Count == 0)
                return;

            var isWebTransaction = GetIsWebTransaction(connectionString);
            var startDay = GetStartDay(payrollConnectionString);


            foreach (var p in timeSheetRequests)
            {
                requestId = p.MasterRequestCode;

                // Here the payroll connection is created inside each request's scope rather than
                // once for the whole run.
                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    using (IDbConnection db = new SqlConnection(payrollConnectionString))
                    {
                        p.MDT = DateTime.Now;
                        PrepareTransactionPeriod(p, db, startDay);
                        var trans = PrepareMonthlyEffectTransactions(p, (byte)RequestTypeEnum.WorkTimeEditRequest);
                        if ((!(p.IsFixedType
                                ? SaveFixedTransaction(db, p, trans)
                                : SaveVariableTransaction(db, p, trans, isWebTransaction))))
                            continue;

                        scope.Complete();
                    }
                }

                UpdateMasterRequestIsSync(connectionString,p.MasterRequestCode);

            }

        }



        /// <summary>
        /// Reads the SyncUsedWebTransaction config value to choose between the WebTransactions and
        /// Transactions tables.
        /// </summary>
        private static bool GetIsWebTransaction(string connectionString)
        {
            // Defaults to true; the catch below swallows any error, so a failed query or an
            // unparsable value such as "yes" leaves it true.
            var val = true;
            try
            {
                const string selectSqlString = " Select ConfigValue from ConfigParameter where configkey='" +
                                         nameof(ParameterKeyEnum.SyncUsedWebTransaction) + "'";
                // When no row exists, FirstOrDefault returns null and Convert.ToBoolean(null)
                // returns false, so a missing key selects the standard Transactions table. "True"
                // and "false" are parsed case-insensitively.
                val = Convert.ToBoolean(DapperDataLayer.Query<string>(connectionString, selectSqlString.ToString()).FirstOrDefault());
            }
            catch (Exception)
            {

            }

            return val;
        }
        /// <summary>
        /// Writes a fixed (recurring) payroll transaction; an employee can hold at most one fixed
        /// row per band.
        /// </summary>
        bool SaveFixedTransaction(IDbConnection db, MonthlyEffectsRequestModel request, TransactionsModel trans)
        {
            var exists = db.QuerySingle<int>(@"
        SELECT COUNT(1)
        FROM dbo.FixedTransaction
        WHERE BandCode = @BandCode AND EmployeeCode = @EmployeeCode",
                new { request.BandCode, request.EmployeeCode }) > 0;

            // An existing row for the same band and employee returns false, which makes the caller
            // roll back and leave the request unsynced.
            if (exists) return false;

            // The serial is read and used inside the caller's scope, right before the insert.
            trans.Serial = GetNextSerial(db, "FixedTransaction");

            var rowsAffected = db.Execute(@"
        INSERT INTO dbo.FixedTransaction
        (Serial, EmployeeCode, Amount, BandCode, PayWay, Comment, AddBy,
         CalculateType, SpecialCostCenter, MDT, CurrencyCode)
        VALUES
        (@Serial, @EmployeeCode, @Amount, @BandCode, @PayWay, @Comment, @AddBy,
         @CalculateType, @SpecialCostCenter, @MDT, @CurrencyCode)",
                trans);

            return rowsAffected > 0;
        }
        /// <summary>
        /// Entry point for non-fixed transactions; chooses the target table from the
        /// web-transaction flag read at the start of the run.
        /// </summary>
        bool SaveVariableTransaction(IDbConnection db, MonthlyEffectsRequestModel request, TransactionsModel trans, bool isWebTransaction)
        {
            // A foreign-currency request leaves Amount null (see
            // PrepareMonthlyEffectTransactions), so it is stored as 0 with the real value in
            // CurrencyAmount.
            trans.Amount ??= 0;

            return isWebTransaction
                ? SaveWebTransaction(db, request, trans)
                : SaveStandardTransaction(db, request, trans);
        }
        /// <summary>
        /// Writes the transaction into WebTransactions, including LinkType and SpecialCostCenter.
        /// </summary>
        bool SaveWebTransaction(IDbConnection db, MonthlyEffectsRequestModel request, TransactionsModel trans)
        {
            // The duplicate key is the master request code, transaction date, employee and band,
            // so re-running the sync does not insert the same request twice.
            var exists = db.QuerySingle<int>(@"
        SELECT COUNT(1)
        FROM dbo.WebTransactions
        WHERE WebLinkSerial = @WebLinkSerial
            AND TransactionDate = @TransactionDate
            AND EmployeeCode = @EmployeeCode
            AND BandCode = @BandCode",
                new
                {
                    trans.WebLinkSerial,
                    trans.TransactionDate,
                    request.EmployeeCode,
                    trans.BandCode
                }) > 0;

            if (exists) return false;

            trans.Serial = GetNextSerial(db, "WebTransactions");

            var rowsAffected = db.Execute(@"
        INSERT INTO dbo.WebTransactions
        (Serial, EmployeeCode, PYear, Period, Amount, BandCode, PayWay, LinkSerial,
         TransactionDate, Comment, AddBy, CalculateType, MDT, WebLinkSerial,
         SpecialCostCenter, CalculateNumber, LinkType, CurrencyCode, CurrencyAmount)
        VALUES
        (@Serial, @EmployeeCode, @PYear, @Period, @Amount, @BandCode, @PayWay, @LinkSerial,
         @TransactionDate, @Comment, @AddBy, @CalculateType, @MDT, @WebLinkSerial,
         @SpecialCostCenter, @CalculateNumber, @LinkType, @CurrencyCode, @CurrencyAmount)",
                trans);

            return rowsAffected > 0;
        }


        /// <summary>
        /// Writes the transaction into the standard Transactions table. LinkSerial is fixed to 0,
        /// and LinkType and SpecialCostCenter are not stored.
        /// </summary>
        bool SaveStandardTransaction(IDbConnection db, MonthlyEffectsRequestModel request, TransactionsModel trans)
        {
            // The check reads the request directly, but these values equal trans.WebLinkSerial and
            // TransactionDate as set in PrepareMonthlyEffectTransactions.
            var exists = db.QuerySingle<int>(@"
        SELECT COUNT(1)
        FROM dbo.Transactions
        WHERE WebLinkSerial = @WebLinkSerial
            AND TransactionDate = @TransactionDate
            AND EmployeeCode = @EmployeeCode
            AND BandCode = @BandCode",
                new
                {
                    WebLinkSerial = request.MasterRequestCode,
                    TransactionDate = request.RequestDate,
                    request.EmployeeCode,
                    request.BandCode
                }) > 0;

            if (exists) return false;

            trans.Serial = GetNextSerial(db, "Transactions");

            var rowsAffected = db.Execute(@"
        INSERT INTO dbo.Transactions
        (Serial, EmployeeCode, PYear, Period, Amount, BandCode, PayWay, WebLinkSerial,
         TransactionDate, Comment, AddBy, CalculateType, MDT, CalculateNumber,
         LinkSerial, CurrencyCode, CurrencyAmount)
        VALUES
        (@Serial, @EmployeeCode, @PYear, @Period, @Amount, @BandCode, @PayWay, @WebLinkSerial,
         @TransactionDate, @Comment, @AddBy, @CalculateType, @MDT, @CalculateNumber,
         0, @CurrencyCode, @CurrencyAmount)",
                trans);

            return rowsAffected > 0;
        }


        /// <summary>
        /// Returns MAX(Serial)+1 for the given table, or 1 when the table is empty; the name is
        /// inserted into the SQL text and is always a literal here.
        /// </summary>
        int GetNextSerial(IDbConnection db, string tableName)
        {
            var sql = $"SELECT ISNULL(MAX(Serial), 0) FROM dbo.{tableName}";
            return db.QuerySingle<int>(sql) + 1;


        }

        /// <summary>
        /// Fills Period and PYear when the request left them at 0; any nonzero Period is kept as
        /// is.
        /// </summary>
        static void PrepareTransactionPeriod(MonthlyEffectsRequestModel monthlyEffectsRequest, IDbConnection db, int startDay)
        {

            var requestDate = monthlyEffectsRequest.RequestDate;
            if (monthlyEffectsRequest.Period == 0)
            {


                // Days on or after the start day belong to the next month's payroll. With start
                // day 25, a request on day 26 of March gives Period 4, and one in late December
                // rolls into January of the next year. A start day of 0 sends every request to the
                // next month.
                if (requestDate.Day >= startDay)
                {
                    requestDate = requestDate.AddMonths(1);
                    monthlyEffectsRequest.Period = (byte)requestDate.Month;
                    monthlyEffectsRequest.PYear = (short)requestDate.Year;
                    return;



                }


                // Days before the start day stay in the request's own month: with start day 25,
                // day 10 of March gives Period 3.
                monthlyEffectsRequest.Period = (byte)requestDate.Month;
                monthlyEffectsRequest.PYear = (short)requestDate.Year;

                return;

            }
        }

        /// <summary>
        /// Reads the day of the month on which the payroll period starts, from the payroll
        /// database's MainParameters.
        /// </summary>
        static int GetStartDay(string connectionString)
        {
            const string selectSqlString = "SELECT ParameterValue  from MainParameters where ParameterName='Start Period Transaction'";
            // A missing parameter makes FirstOrDefault return 0, which PrepareTransactionPeriod
            // treats as every day being past the start.
            return DapperDataLayer.Query<int>(connectionString, selectSqlString.ToString()).FirstOrDefault();

        }
        /// <summary>
        /// Builds the payroll transaction for a request, so PrepareTransactionPeriod must already
        /// have set Period and PYear.
        /// </summary>
        static TransactionsModel PrepareMonthlyEffectTransactions(MonthlyEffectsRequestModel monthlyEffectsRequest, int reqType)
        {
            // CurrencyCode 0 puts the amount in Amount; any other code puts it in CurrencyAmount
            // and leaves Amount null. Bonus requests get PayWay 0 and the Bonus link type, while
            // the other two types get PayWay from CalculatedByCode and the WorkTimeEdit link type.
            return new TransactionsModel()
            {


                PYear = monthlyEffectsRequest.PYear,
                Period = monthlyEffectsRequest.Period,
                TransactionDate = monthlyEffectsRequest.RequestDate,
                EmployeeCode = monthlyEffectsRequest.EmployeeCode,
                Amount = monthlyEffectsRequest.CurrencyCode == 0 ? (double?)monthlyEffectsRequest.Amount : null,
                CurrencyAmount = monthlyEffectsRequest.CurrencyCode != 0 ? (double?)monthlyEffectsRequest.Amount : null,
                BandCode = monthlyEffectsRequest.BandCode,
                SpecialCostCenter = monthlyEffectsRequest.CostCenter,
                CalculateType = monthlyEffectsRequest.CalculatedByCode,
                PayWay = reqType == (byte)RequestTypeEnum.BonusRequest ? (byte)0 : (byte)monthlyEffectsRequest.CalculatedByCode,
                LinkType = reqType == (byte)RequestTypeEnum.BonusRequest ? (byte)LinkTransactionTypeEnum.Bonus : (byte)LinkTransactionTypeEnum.WorkTimeEdit,
                AddBy = reqType == (byte)RequestTypeEnum.BonusRequest ? "Web BonusRequest" : reqType == (byte)RequestTypeEnum.MonthlyEffectsRequest ? "Web MonthlyEffects" : "Web TimeSheet",
                WebLinkSerial = monthlyEffectsRequest.MasterRequestCode,
                LinkSerial = 0,
                Comment = $"This Amount For :{monthlyEffectsRequest.RequestDate.Date}",
                MDT = DateTime.Now,
                CalculateNumber = monthlyEffectsRequest.ClosingNumber,
                CurrencyCode = monthlyEffectsRequest.CurrencyCode
            };
        }



    }
}
