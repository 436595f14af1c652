/*
 * Copies finally approved workflow requests from a branch database into a payroll database.
 * Day-of-rest compensation requests become payroll transaction rows, vacation special balance
 * rows, or both; loan requests become LoansRequests rows. Each public method reads unsynced rows
 * through DapperDataLayer on the branch connection. For each row it opens a TransactionScope
 * around a payroll SqlConnection and calls private helpers, which take the next Serial as the
 * table's maximum plus one, skip rows that already exist, and insert. The ref id argument filters
 * the input when positive and, afterwards, holds the id of the last row the loop reached, even
 * when an exception escapes.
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
using DALTATO.Dapper;

namespace DAL.Workflow.Repositories
{
    public partial class SyncWithPayRollRepo : ISyncWithPayRollRepo, IDisposable
    {
        /// <summary>
        /// Syncs compensation requests that have final approval. The AllowanceType value picks what
        /// is written: 0 writes a money transaction, 1 writes a balance row, and 2 writes a money
        /// row, a balance row and an optional overtime row. A reduced-balance row can follow,
        /// depending on configuration.
        /// </summary>
        public void SyncCompensationFinalRequestWithPayRoll(string branchConnectionString,
            string payrollConnectionString, ref long compensationRequestForADayOfRestId)
        {
            // Selects requests that are finally approved, not synced, not closed and not
            // cancelled, and that have no signature row with Approved other than 1. Under SQL
            // comparison rules a signature whose Approved is NULL does not count against that
            // test. A request with no signature rows at all passes it.
            var sqlText = new StringBuilder();
            sqlText.Append("SELECT CompensationRequestForADayOfRestId, EmployeeCode, DepartmentApproval, ");
            sqlText.Append("HRApproval, HRApprovalUserId, HRApprovalDate, HRApprovalComment, ");
            sqlText.Append("RequesStatus, CancelRequestNumber, AddDateHijri, HRApprovalDateHijri, ");
            sqlText.Append("TrackCode, RequestDate, RequestDateHijri, RequestReason, AllowanceType, ");
            sqlText.Append("Factor, FactorTypeCode, RecordAddBy, RecordAddDate, RecordLastChangeBy, ");
            sqlText.Append("RecordChangeDate, Closed, MainType, ItemNumber, CompensationAllowanceTypeCode, ");
            sqlText.Append("FinalApproval, FinalApprovalTrackCode, FinalCompensationDayAfterFactor, ");
            sqlText.Append("FinalApprovalDate, FinalApprovalDateHijri, Period, PYear, CostCenter ");
            sqlText.Append("FROM dbo.WF_CompensationRequestForADayOfRest ");
            sqlText.Append("WHERE FinalApproval = 1  AND IsSynced=0  ");
            sqlText.Append("AND (Closed IS NULL OR Closed = 0) ");
            sqlText.Append("AND CancelRequestNumber IS NULL ");
            sqlText.Append("AND (SELECT COUNT(CompensationRequestForADayOfRestId) ");
            sqlText.Append("FROM WF_CompensationRequestFinalDayRestSignature ");
            sqlText.Append(
                "WHERE CompensationRequestForADayOfRestId = WF_CompensationRequestForADayOfRest.CompensationRequestForADayOfRestId ");
            sqlText.Append("AND Approved != 1) = 0");

            // A positive id narrows the run to that one request. Zero or a negative value
            // processes every pending request. The appended text starts with a space so it joins
            // the preceding "= 0" condition.
            if (compensationRequestForADayOfRestId > 0)
            {
                sqlText.AppendLine($" and CompensationRequestForADayOfRestId={compensationRequestForADayOfRestId} ");
            }

            var compensationRequests =
                DapperDataLayer.Query<CompensationRequestForADayOfRestModel>(branchConnectionString,
                    sqlText.ToString()).ToList();

            // With nothing to sync, the method returns before the configuration is read.
            if (compensationRequests.Count == 0)
                return;

            // All three settings come back in one query, with the keys array bound as the @keys
            // parameter of the IN list.
            var keys = new[] { "Wf_CompensationBalanceDeduction", "SyncUsedWebTransaction","WFCompensationReducedBalances" };
            var configParams = DapperDataLayer.Query<(string Key, string Value)>(
                branchConnectionString,
                @"SELECT ConfigKey, ConfigValue FROM ConfigParameter WHERE ConfigKey IN @keys",
                new Dictionary<string, object> { { "keys", keys } });

            // ToDictionary throws ArgumentException if ConfigParameter holds the same key twice.
            var configDict = configParams.ToDictionary(x => x.Key, x => x.Value);

            if (configDict.TryGetValue("Wf_CompensationBalanceDeduction", out var deductionVal))
                bool.Parse(deductionVal);
            // Reduced-balance rows are written only when the key exists and its value parses as
            // true. A missing key means false.
            var isReducedBalance = configDict.TryGetValue("WFCompensationReducedBalances", out var ReducedBalanceVal) && bool.Parse(ReducedBalanceVal);
            // Transactions go to dbo.WebTransactions when the key is missing or parses true. A
            // value of "False" sends them to dbo.Transactions. bool.Parse throws on any text other
            // than true or false.
            var isWebTransaction = !configDict.TryGetValue("SyncUsedWebTransaction", out var syncUsedWebTransactionVal) || bool.Parse(syncUsedWebTransactionVal);

            foreach (var item in compensationRequests)
            {
                // Written before any work on the item, so the caller's variable names the request
                // being processed if a later step throws.
                compensationRequestForADayOfRestId = item.CompensationRequestForADayOfRestId;
                var compensationRequest = new CompensationRequestForADayOfRestModel();
                var sqlCompensationAllowanceType = new StringBuilder();
                // The allowance type row supplies the band codes, calculation number, vacation
                // type and shift used below. The lines that follow read its members directly.
                sqlCompensationAllowanceType.Append(
                    "SELECT   OverTimeBandCode,CalculationNumber ,ItemNumber,VacationType , isnull( ShiftCode,0) ShiftCode from dbo.WF_CompensationAllowanceTypes ");
                sqlCompensationAllowanceType.Append(
                    $"where CompensationAllowanceTypeCode={item.CompensationAllowanceTypeCode}");
                var allowanceType = DapperDataLayer
                    .Query<CompensationAllowanceTypeResult>(branchConnectionString,
                        sqlCompensationAllowanceType.ToString()).FirstOrDefault();
                // isnull maps a missing shift to ShiftCode 0. If ShiftsTypes has no matching row,
                // FirstOrDefault yields 0 hours.
                var workingHours = DapperDataLayer.Query<double>(branchConnectionString,
                    $"SELECT  WorkingHours from dbo.ShiftsTypes where ShiftCode={allowanceType.ShiftCode}").FirstOrDefault();

                //  النواقص ساعات وتاخير وخروج مبكر
                if (item.AllowanceType == 2)
                {
                    // Takes the signature with the highest StepNumber, meaning the last step. Its
                    // after-factor money, balance and overtime figures feed the three writes of
                    // type 2. For the other allowance types, compensationRequest stays an empty
                    // model.
                    var sqlCompensationSignature =
                        "SELECT top 1 CompensationBalanceAfterFactor,CompensationMoneyAfterFactor,CompensationOverTimeAfterFactor,StepNumber from dbo.WF_CompensationRequestFinalDayRestSignature " +
                        $"where CompensationRequestForADayOfRestId={item.CompensationRequestForADayOfRestId} order by StepNumber desc ";

                    compensationRequest =
                        DapperDataLayer.Query<CompensationRequestForADayOfRestModel>(branchConnectionString,
                            sqlCompensationSignature).FirstOrDefault();
                }
                // Accumulates the number of rows inserted by every helper for this request. It
                // decides whether the payroll writes are committed.
                var result = 0;

                // Commands run on db inside this scope take part in its ambient transaction.
                // Leaving the block without Complete, including through an exception, rolls them
                // back.
                using (TransactionScope transactionScope =
                       new TransactionScope(TransactionScopeOption.Required))
                {
                    using (IDbConnection db = new SqlConnection(payrollConnectionString))
                    {
                        //  مبالغ العلاوات والبدلات والاجور المنقوصة
                        if (item.AllowanceType == 0)
                        {
                            result = HandleMoneyMode(db, item, allowanceType, isWebTransaction);
                        }
                        // رصيد العلاوات  والبدلات
                        else if (item.AllowanceType == 1)
                        {
                            result = HandleBalanceMode(db, item);
                        }
                        // النواقص ساعات وتاخير وخروج مبكر
                        else if (item.AllowanceType == 2)
                        {
                            // The helpers only read item.FinalCompensationDayAfterFactor. That
                            // field is therefore reloaded before each call, and each assignment
                            // must stay directly ahead of the call that uses it.
                            item.FinalCompensationDayAfterFactor = compensationRequest.CompensationMoneyAfterFactor;
                            result = HandleMoneyMode(db, item, allowanceType, isWebTransaction);
                            //  رصيد العلاوات  والبدلات
                            var Balance = 0d;
                            if (compensationRequest.CompensationBalanceAfterFactor != null)
                            {
                                // Divides the signature balance by the shift's WorkingHours. For
                                // example, 6 over 8 gives 0.75. The next line rounds to two
                                // places, so 10 over 3 is stored as 3.33.
                                Balance = compensationRequest.CompensationBalanceAfterFactor.Value / workingHours;
                            }

                            item.FinalCompensationDayAfterFactor = Math.Round(Balance, 2);
                            result = result + HandleBalanceMode(db, item);

                            //  اساعات الاصافية العائدة ي
                            item.FinalCompensationDayAfterFactor = compensationRequest.CompensationOverTimeAfterFactor;

                            // A zero or negative overtime figure writes no overtime row.
                            if (item.FinalCompensationDayAfterFactor > 0)
                            {
                                result = result + HandleOverTime(db, item, allowanceType, isWebTransaction);
                            }
                        }
                        // Applies to every allowance type when the setting is on. It uses the
                        // allowance type's VacationType to choose the collect code.
                        if (isReducedBalance)
                        {
                            result = result + ReducedBalance(db, item, allowanceType.VacationType);
                        }
                        // If every helper found an existing row and returned 0, nothing is
                        // committed.
                        if (result > 0)
                        {
                            transactionScope.Complete();
                        }

                    }
                }

                // Runs after the scope is disposed, so this update is not part of the payroll
                // transaction. It marks the request synced whether or not any payroll row was
                // inserted.
                DapperDataLayer.Execute(branchConnectionString,
                    $"update  WF_CompensationRequestForADayOfRest set  IsSynced =1 where CompensationRequestForADayOfRestId={item.CompensationRequestForADayOfRestId}");
            }
        }
        /// <summary>
        /// Builds a special balance of 1 with VacationEffectCode 1, taking year, period and date
        /// from the request. Its Serial is the current maximum in VacationSpecialBalance plus one,
        /// read on the same connection.
        /// </summary>
        private int ReducedBalance(IDbConnection db, CompensationRequestForADayOfRestModel item, int VacationType)
        {
            var serial = db.Query<int>(
                "SELECT  isnull(Max(Serial),0) from dbo.VacationSpecialBalance ").FirstOrDefault();

            var specialBalance = new VacationSpecialBalance()
            {
                Serial = serial + 1,
                EmployeeCode = item.EmployeeCode,
                VacationEffectCode = 1,
                Balance = 1,
                PYear = item.PYear,
                Period = item.Period,
                SpecialDate = item.RequestDate,
                WebRequestId = (int)item.CompensationRequestForADayOfRestId,
                AddBy = "Web Request",
                MDT = DateTime.Now
            };
            // VacationType 0 gives collect code 3. Any other value gives collect code 2.
            if (VacationType == 0)
            {
                specialBalance.VacationCollectCode = 3; // ايام العطلة الرسمية
                specialBalance.Reason = "This Day Is Holiday :" + item.RequestDate.ToString();
            }
            else
            {
                specialBalance.VacationCollectCode = 2;// يوم اجازة
                specialBalance.Reason = "This Day Is DayOff :" + item.RequestDate.ToString();

            }
          return SaveVacationSpecialBalance(db, specialBalance);



        }
        /// <summary>
        /// Inserts the row only when no VacationSpecialBalance row matches its WebRequestId,
        /// VacationCollectCode, VacationEffectCode and WebRequestType. It returns the affected row
        /// count, or 0 when a match exists. Because the effect codes differ (1 here against 2 from
        /// HandleBalanceMode), the reduced-balance row and the balance row for one request do not
        /// block each other.
        /// </summary>
        private int SaveVacationSpecialBalance(IDbConnection db, VacationSpecialBalance specialBalance)
        {
            var result = 0;
            if (db.ExecuteScalar<bool>(@"SELECT CASE WHEN EXISTS ( SELECT 1     FROM dbo.VacationSpecialBalance  WHERE WebRequestId = @requestId
                      AND VacationCollectCode = @vactionCollectcode
                                           AND VacationEffectCode = @VacationEffectCode
                  AND WebRequestType = @WebRequestType
                        ) THEN 1 ELSE 0 END",
                  new
                  {
                      requestId = specialBalance.WebRequestId,
                      vactionCollectcode = specialBalance.VacationCollectCode,
                      VacationEffectCode = specialBalance.VacationEffectCode,
                      WebRequestType = specialBalance.WebRequestType
                  }) == false)
            {
                var sqlInsert = new StringBuilder();
                sqlInsert = sqlInsert.AppendLine(" INSERT INTO dbo.VacationSpecialBalance     ");
                sqlInsert = sqlInsert.AppendLine(" (Serial,EmployeeCode,PYear,Period,Balance,VacationCollectCode,VacationEffectCode,SpecialDate,WebRequestId,Reason,AddBy,MDT,TType,WebRequestType) ");
                // TType is written as the constant 24. Every other value is bound by Dapper from
                // the VacationSpecialBalance property of the same name.
                sqlInsert = sqlInsert.AppendLine(" VALUES(@Serial,@EmployeeCode,@PYear,@Period,@Balance,@VacationCollectCode,@VacationEffectCode,@SpecialDate,@WebRequestId,@Reason,@AddBy,@MDT,24,@WebRequestType) ");

                result = db.Execute(sqlInsert.ToString(), specialBalance);

            }

            return result;

        }
        /// <summary>
        /// Writes FinalCompensationDayAfterFactor as the balance, with effect code 2, collect code
        /// 4 and WebRequestType 162. For allowance type 2 that value is the rounded day figure
        /// computed by the caller.
        /// </summary>
        private int HandleBalanceMode(IDbConnection db, CompensationRequestForADayOfRestModel item)
        {
            var serial = db.Query<int>(
                "SELECT  isnull(Max(Serial),0) from dbo.VacationSpecialBalance ").FirstOrDefault();

            var specialBalance = new VacationSpecialBalance()
            {
                Serial = serial + 1,
                EmployeeCode = item.EmployeeCode,
                VacationEffectCode = 2,
                Balance = item.FinalCompensationDayAfterFactor,
                PYear = item.PYear,
                Period = item.Period,
                SpecialDate = item.RequestDate,
                WebRequestId = item.CompensationRequestForADayOfRestId,
                VacationCollectCode = 4,
                Reason = "This Day Is Four Balance :" + item.RequestDate.ToString(),
                AddBy = "Web Request",
                MDT = DateTime.Now,
                WebRequestType = 162
            };
          return SaveVacationSpecialBalance(db, specialBalance);
           
        }
        /// <summary>
        /// Builds one payroll transaction for the request's current
        /// FinalCompensationDayAfterFactor. The Serial is read from the same table that
        /// SaveTransaction will write to. The allowance type supplies BandCode from ItemNumber and
        /// CalculateNumber from CalculationNumber, and FactorTypeCode fills both CalculateType and
        /// PayWay.
        /// </summary>
        private int HandleMoneyMode(IDbConnection db, CompensationRequestForADayOfRestModel compensationModel
            , CompensationAllowanceTypeResult allowanceType, bool IsWebTransaction)
        {
            var serial = 0;
            if (IsWebTransaction)
            {
                serial = db.Query<int>(
                    "SELECT  isnull(Max(Serial),0) from dbo.WebTransactions ").FirstOrDefault();
            }
            else
            {
                serial = db.Query<int>(
                    "SELECT  isnull(Max(Serial),0) from dbo.Transactions ").FirstOrDefault();
            }
            var trans = new TransactionsModel()
            {
                Serial = serial + 1,
                PYear = compensationModel.PYear,
                Period = compensationModel.Period,
                TransactionDate = compensationModel.RequestDate,
                EmployeeCode = compensationModel.EmployeeCode,
                Amount = compensationModel.FinalCompensationDayAfterFactor,
                CalculateType = compensationModel.FactorTypeCode,
                PayWay = compensationModel.FactorTypeCode,
                WebLinkSerial = compensationModel.CompensationRequestForADayOfRestId,
                Comment = "This Amount For :" + compensationModel.RequestDate.ToString(),
                AddBy = "Web Request",
                MDT = DateTime.Now,
                SpecialCostCenter = compensationModel.CostCenter,
                BandCode = allowanceType.ItemNumber,
                CalculateNumber = allowanceType.CalculationNumber
            };
            return SaveTransaction(db, IsWebTransaction, trans);
        }
        /// <summary>
        /// Returns 0 without writing when a matching row exists. Otherwise it returns the insert's
        /// affected row count, which callers add into their result.
        /// </summary>
        private int SaveTransaction(IDbConnection db, bool isWebTransaction ,TransactionsModel trans)
        {
            // Determine table name
            string tableName = isWebTransaction ? "dbo.WebTransactions" : "dbo.Transactions";

            // Check if the transaction already exists
            if (TransactionExists(db, tableName, trans))
            {
                return 0; // Transaction already exists
            }

            // Build SQL query
            string insertQuery = BuildInsertQuery(tableName, isWebTransaction);

            // Execute the query
            return db.Execute(insertQuery, trans);
        }
        /// <summary>
        /// A row counts as existing when WebLinkSerial, TransactionDate, EmployeeCode and BandCode
        /// all match. The money row and the overtime row of one request differ only by BandCode
        /// (ItemNumber against OverTimeBandCode), so equal codes would make the overtime row look
        /// like a duplicate.
        /// </summary>
        private bool TransactionExists(IDbConnection db, string tableName, TransactionsModel trans)
        {
            string existenceQuery = new StringBuilder()
                .Append("SELECT Serial FROM ").Append(tableName)
                .Append(" WHERE WebLinkSerial = @requestId ")
                .Append("AND TransactionDate = @TransactionDate ")
                .Append("AND EmployeeCode = @EmployeeCode ")
                .Append("AND BandCode = @BandCode")
                .ToString();

            // Check if the transaction exists
            return db.Query<int>(existenceQuery,
                new
                {
                    requestId = trans.WebLinkSerial,
                    TransactionDate = trans.TransactionDate,
                    EmployeeCode = trans.EmployeeCode,
                    BandCode = trans.BandCode
                }).Any();
        }
        /// <summary>
        /// The two tables take different column sets. The web table receives LinkSerial from the
        /// model and LinkType as the constant 162. The other table receives LinkSerial as the
        /// constant 0.
        /// </summary>
        private string BuildInsertQuery(string tableName, bool isWebTransaction)
        {
            var sqlBuilder = new StringBuilder();

            // INSERT INTO clause
            sqlBuilder.Append("INSERT INTO ").Append(tableName).Append(" (");
            sqlBuilder.Append("Serial, EmployeeCode, PYear, Period, Amount, BandCode, PayWay, ");

            // In each branch the column names must stay in the same order as the matching VALUES
            // list further down. A mismatch would put values into the wrong columns.
            if (isWebTransaction)
            {
                sqlBuilder.Append("LinkSerial, TransactionDate, Comment, AddBy, CalculateType, MDT, ");
                sqlBuilder.Append("WebLinkSerial, SpecialCostCenter, CalculateNumber, LinkType");
            }
            else
            {
                sqlBuilder.Append("WebLinkSerial, TransactionDate, Comment, AddBy, CalculateType, MDT, ");
                sqlBuilder.Append("SpecialCostCenter, LinkSerial, CalculateNumber");
            }

            sqlBuilder.Append(") VALUES (");
            sqlBuilder.Append("@Serial, @EmployeeCode, @PYear, @Period, @Amount, @BandCode, @PayWay, ");

            if (isWebTransaction)
            {
                sqlBuilder.Append("@LinkSerial, @TransactionDate, @Comment, @AddBy, @CalculateType, @MDT, ");
                sqlBuilder.Append("@WebLinkSerial, @SpecialCostCenter, @CalculateNumber, 162");
            }
            else
            {
                sqlBuilder.Append("@WebLinkSerial, @TransactionDate, @Comment, @AddBy, @CalculateType, @MDT, ");
                sqlBuilder.Append("@SpecialCostCenter, 0, @CalculateNumber");
            }
            sqlBuilder.Append(")");

            return sqlBuilder.ToString();
        }
        /// <summary>
        /// Mirrors HandleMoneyMode but uses OverTimeBandCode as the band and a comment marked as
        /// overtime. CalculateNumber is not assigned here, so the model's default value is
        /// inserted.
        /// </summary>
        private int HandleOverTime(IDbConnection db, CompensationRequestForADayOfRestModel compensationRequest
            , CompensationAllowanceTypeResult allowanceType, bool isWebTransaction)
        {
            var serial = 0;
            if (isWebTransaction)
            {
                 serial = db.Query<int>(
                     "SELECT  isnull(Max(Serial),0) from dbo.WebTransactions ").FirstOrDefault();
            }
            else
            {
                serial = db.Query<int>(
                    "SELECT  isnull(Max(Serial),0) from dbo.Transactions ").FirstOrDefault();
            }
            var trans = new TransactionsModel()
            {
                Serial = serial + 1,
                PYear = compensationRequest.PYear,
                Period = compensationRequest.Period,
                TransactionDate = compensationRequest.RequestDate,
                EmployeeCode = compensationRequest.EmployeeCode,
                Amount = compensationRequest.FinalCompensationDayAfterFactor,
                CalculateType = compensationRequest.FactorTypeCode,
                PayWay = compensationRequest.FactorTypeCode,
                WebLinkSerial = compensationRequest.CompensationRequestForADayOfRestId,
                Comment = "This OverTime For :" + compensationRequest.RequestDate.ToString(),
                AddBy = "Web Request",
                MDT = DateTime.Now,
                SpecialCostCenter = compensationRequest.CostCenter,
                BandCode = allowanceType.OverTimeBandCode
            };
            return SaveTransaction(db, isWebTransaction, trans);
        }
        /// <summary>
        /// Syncs loan requests that have department approval, MainType 0, and are not synced,
        /// closed or cancelled. The inner join drops requests whose LoanTypeCode has no WF_LoanType
        /// row. The column aliases map LoanRequestId to WebLinkSerial, EmployeeId to EmployeeCode
        /// and LoanBandCode to BandCode on LoanRequestModel.
        /// </summary>
        public void SyncLoanRequestWithPayRoll(string connectionString, string payrollConnectionString, ref long loanRequestId)
        {
            var sqlText = new StringBuilder();

            sqlText.AppendLine($" SELECT LoanRequestId as WebLinkSerial,EmployeeId EmployeeCode,DepartmentApproval,HRApproval,HRApprovalUserId,");
            sqlText.AppendLine($" HRApprovalDate,HRApprovalComment,RequesStatus RequestStatusCode,CancelRequestNumber,AddDateHijri,HRApprovalDateHijri,TrackCode,RequestDate,RequestDateHijri ");
            sqlText.AppendLine($",isnull(RequestReason,'')RequestReason,LoanAmount,NumberOfInstallments,LoanEnglishAmount,LoanArabicAmount,RecordAddBy,RecordAddDate, ");
            sqlText.AppendLine($" RecordLastChangeBy,RecordChangeDate,Closed,MainType,IsSplitLoan,WF_LoanRequest.LoanTypeCode,WF_LoanRequest.LoanBandCode BandCode ");
            sqlText.AppendLine($" FROM dbo.WF_LoanRequest inner join WF_LoanType on WF_LoanType.LoanTypeCode=WF_LoanRequest.LoanTypeCode   ");
            sqlText.AppendLine($"  where  DepartmentApproval=1  and MainType=0 and IsSynced=0 and  (Closed is null or Closed=0) and  (CancelRequestNumber is null or CancelRequestNumber=0)");
            // Same filter rule as the compensation sync: a positive id limits the run to one
            // request.
            if (loanRequestId > 0)
            {
                sqlText.AppendLine($" and LoanRequestId={loanRequestId} ");
            }
            var loanRequests = DapperDataLayer.Query<LoanRequestModel>(connectionString, sqlText.ToString())
                .ToList();
            if (loanRequests.Count == 0)
                return;
            foreach (var item in loanRequests)
            {
                // Keeps the caller's ref variable on the loan currently being processed.
                loanRequestId = item.WebLinkSerial.Value;
                var result = 0;
                // Split details are read from the branch database before the payroll transaction
                // opens. They are used only when IsSplitLoan is set.
                var sqlLoanRequestSplitDetailModel = "SELECT LoanPercentage,CalculateNumber,InstallmentsCount,Period,PYear " +
                    $"FROM dbo.WF_LoanRequestSplitDetail    where  LoanRequestId={item.WebLinkSerial} ";

                var loanSplit =
                    DapperDataLayer.Query<LoanRequestSplitDetailModel>(connectionString, sqlLoanRequestSplitDetailModel).ToList();

                using (TransactionScope transactionScope =
                       new TransactionScope(TransactionScopeOption.Required))
                {
                    using (IDbConnection db = new SqlConnection(payrollConnectionString))
                    {
                        // A loan already exists when LoansRequests has a row with the same
                        // employee, request date and InstallmentTypeCode 1. In that case nothing
                        // is inserted and result stays 0.
                        if (db.Query<int>(
                    "SELECT  Serial from dbo.LoansRequests where EmployeeCode=@EmployeeCode and RequestDate=@RequestDate and InstallmentTypeCode=1",
                    new { EmployeeCode = item.EmployeeCode, RequestDate = item.RequestDate }).Count() == 0)
                        {
                            item.LoanAmount = Math.Round(item.LoanAmount.GetValueOrDefault(), 3);
                            // The split path adds one before each insert, so its first row uses
                            // the maximum plus two. For example, a maximum of 40 gives Serial 41
                            // here, and two splits are saved as 42 and 43.
                            item.Serial = db.Query<int>("SELECT  isnull(Max(Serial),0) from dbo.LoansRequests ").FirstOrDefault() + 1;
                            item.RequestStatusCode = 2;
                            item.MDT = DateTime.Now;
                            if (item.IsSplitLoan)
                            {
                                // The total is taken after rounding, before the loop overwrites
                                // item.LoanAmount. For example, a total of 1000 and a split of 30
                                // percent yields 300.000.
                                var totalLoanAmount = item.LoanAmount.GetValueOrDefault();
                                foreach (var itemSplit in loanSplit)
                                {
                                    var LoanAmount = totalLoanAmount * itemSplit.LoanPercentage
                                        / 100;
                                    item.LoanAmount = Math.Round(LoanAmount, 3);
                                    item.CalculateNumber = itemSplit.CalculateNumber;
                                    item.StartPeriod = itemSplit.Period;
                                    item.PYear = itemSplit.PYear;
                                    // A split with an installment count of 0 is saved with one
                                    // installment.
                                    item.NumberOfInstallments = itemSplit.InstallmentsCount == 0 ? 1 : itemSplit.InstallmentsCount;

                                    // The item's fields are overwritten for each split. After the
                                    // loop it holds the last split's values.
                                    item.Serial = item.Serial + 1;
                                    result = result + SaveLoanRequest(item, db);

                                }
                            }
                            else
                            {
                                result = SaveLoanRequest(item, db);
                            }
                        }

                    }
                    // Leaving the scope without Complete rolls back any inserts. Because continue
                    // also skips the IsSynced update, a request that already existed in payroll,
                    // or produced no rows, is selected again on the next run.
                    if (result == 0)
                    {
                        continue;
                    }

                    transactionScope.Complete();
                }
                // Executes outside the payroll transaction, and only for loans whose inserts were
                // committed.
                DapperDataLayer.Execute(connectionString,
                  $"update WF_LoanRequest set  IsSynced =1 where LoanRequestId={item.WebLinkSerial}");
            }



        }
        /// <summary>
        /// Inserts one loan row from the model's properties, with InstallmentLinkSerial 0 and
        /// InstallmentTypeCode 1, which matches the existence check in the caller. MDT comes from
        /// the server's GETDATE(), not from the model.
        /// </summary>
        private static int SaveLoanRequest(LoanRequestModel loanReques, IDbConnection db)
        {
            var sqlInsert = new StringBuilder();
            sqlInsert.AppendLine($" INSERT INTO dbo.LoansRequests  (Serial,EmployeeCode,RequestDate,RequestDateHijri,RequestReason ");
            sqlInsert.AppendLine($" ,LoanAmount,NumberOfInstallments,RequestStatusCode,StepNumber,TrackCode,RecordAddBy,RecordAddDate,RecordLastChangeBy");
            sqlInsert.AppendLine($" ,RecordChangeDate,InstallmentLinkSerial,WebLinkSerial,MDT,BandCode,CalculateNumber,InstallmentTypeCode)  ");
            sqlInsert.AppendLine($" VALUES(@Serial,@EmployeeCode,@RequestDate,@RequestDateHijri,@RequestReason,@LoanAmount,");
            sqlInsert.AppendLine($" @NumberOfInstallments,@RequestStatusCode,@StepNumber,@TrackCode,@RecordAddBy,@RecordAddDate,");
            sqlInsert.AppendLine($"  @RecordLastChangeBy,@RecordChangeDate,0,@WebLinkSerial,GETDATE(),@BandCode,@CalculateNumber,1) ");
            var result = db.Execute(sqlInsert.ToString(), loanReques);
            return result;
        }
    }
}
