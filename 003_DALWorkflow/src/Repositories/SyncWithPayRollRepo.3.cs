/*
 * Copies approved requests from a branch workflow database into a payroll database. Overtime
 * results become a payroll transaction (in Transactions or WebTransactions, chosen by config), a
 * vacation special balance row, or a one-day vacation request. Fingerprint requests become punch
 * rows in TimeCheckInOutPureData. Compensation-for-rest requests write a shift code into one day
 * column of TimeSheet. Inserts first run a lookup, so a repeated run does not add a second row,
 * and new serials are MAX(Serial)+1 read just before the insert. Each public sync method sets its
 * ref id to the request it is about to handle, so after the call the id holds the last request
 * reached.
 */
using AutoMapper;

using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;

using Dapper;

using DALTATO.Dapper;

using SharedKernel.Workflow;
using DALTATO.ArchitectureBase.Model;

using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace DAL.Workflow.Repositories
{
    public partial class SyncWithPayRollRepo : ISyncWithPayRollRepo, IDisposable
    {
        /// <summary>
        /// Returns 0 without writing when vacationDate is null or when a request for that exact
        /// date already exists for the employee. Otherwise it returns whatever
        /// InsertVacationRequest returns for a new single-day request.
        /// </summary>
        private int HandleVactionFromOverTimerequest(IDbConnection db, OvertimeRequestFinalModel item, DateTime? vacationDate, string payrollConnectionString)
        {
            int resultInt = 0;
            if (vacationDate == null)
            {
                return resultInt;
            }
            var sQlVacationRequest = "SELECT  Serial from dbo.VacationRequest where FromDate=@FromDate and ToDate=@ToDate and EmployeeCode=@EmployeeCode ";
            // The lookup matches only rows whose FromDate and ToDate both equal vacationDate, so
            // it detects an earlier single-day request for the same day. The date comes from the
            // vacationDate argument, while the model below takes its dates from item.VacationDate.
            var vactionRequestCount = db.Query<int>(sQlVacationRequest, new { FromDate = vacationDate, ToDate = vacationDate, EmployeeCode = item.EmployeeId }).Count();
            if (vactionRequestCount == 0)
            {
                VacationRequestModel vacationRequestModel = new VacationRequestModel
                {
                    Serial = item.OverTimeRequestId,
                    EmployeeCode = item.EmployeeId,
                    VacationCode = item.VacationCode,
                    FromDate = item.VacationDate,
                    ToDate = item.VacationDate,
                    DaysCount = 1,
                    MainType = 0,
                    Status = 0,
                    Approved1 = 1,
                    Approved2 = 0,
                    Canceled = false,
                    UnitNumber = 0,
                    Period = item.Period,
                    PYear = item.PYear,
                    AddDate = item.RecordAddDate.Date
                };

                // The next serial is read through db, but the insert uses payrollConnectionString.
                // For example, a highest serial of 41 gives 42, and an empty table gives isnull 0,
                // which becomes 1.
                var sqLMaxIdVacationRequest = @"SELECT  isnull(Max(Serial),0) from dbo.VacationRequest ";
                double maxSerial = db.Query<double>(sqLMaxIdVacationRequest).FirstOrDefault();
                maxSerial++;
                vacationRequestModel.Serial = maxSerial;
                resultInt = InsertVacationRequest(vacationRequestModel, payrollConnectionString);
            }
            return resultInt;
        }

        /// <summary>
        /// Returns the number of rows written, or 0 when the computed amount is zero or nothing
        /// needed writing. config.IsWebTransaction chooses the target table both here and inside
        /// FillTransactionProp, so the serial always comes from the same table that receives the
        /// row.
        /// </summary>
        private int AddTransaction(IDbConnection db, OvertimeRequestFinalModel overTimeRequest, OverTimeConfigParameters config)
        {
            var trans = FillTransactionProp(db, overTimeRequest, config);
            int result = 0;
            if (trans.Amount == 0)
            {
                return result;
            }
            if (config.IsWebTransaction && trans.Amount != 0)
            {
                var existingTransaction = GetExistingWebTransaction(db, trans, overTimeRequest);
                if (existingTransaction != null)
                {
                    // A matching web row already exists, so it is not inserted again. Its amount
                    // is filled in only when the stored amount is zero.
                    result = UpdateWebTransactionIfNeeded(db, trans, existingTransaction);
                }
                else
                {
                    result = InsertWebTransaction(db, trans);
                }
            }
            else
            {
                // For the plain Transactions table an existing match is left untouched. There is
                // no update path, only an insert when no match is found.
                if (!GetExistingTransaction(db, overTimeRequest, trans))
                {
                    var sql = new StringBuilder();
                    sql.AppendLine("INSERT INTO dbo.Transactions");
                    sql.AppendLine("    (Serial, EmployeeCode, PYear, Period, Amount, BandCode, PayWay, LinkSerial,");
                    sql.AppendLine("     TransactionDate, Comment, AddBy, CalculateType, MDT, WebLinkSerial,");
                    sql.AppendLine("     SpecialCostCenter, CalculateNumber)");
                    sql.AppendLine("VALUES");
                    sql.AppendLine("    (@Serial, @EmployeeCode, @PYear, @Period, @Amount, @BandCode, @PayWay, @LinkSerial,");
                    sql.AppendLine("     @TransactionDate, @Comment, @AddBy, @CalculateType, @MDT, @WebLinkSerial,");
                    sql.Append("     @SpecialCostCenter, @CalculateNumber)");

                    var insertSql = sql.ToString();
                    result = db.Execute(insertSql, trans);
                }
            }

            return result;
        }

        /// <summary>
        /// Treats a row as a duplicate when it has the same WebLinkSerial, transaction date,
        /// employee and band. The CASE EXISTS yields 1 or 0, which Dapper maps to true or false.
        /// </summary>
        private static bool GetExistingTransaction(
            IDbConnection db,
        OvertimeRequestFinalModel overTimeRequest,
        TransactionsModel trans)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT CASE WHEN EXISTS (");
            sql.AppendLine("    SELECT 1");
            sql.AppendLine("    FROM dbo.Transactions");
            sql.AppendLine("    WHERE WebLinkSerial = @RequestId");
            sql.AppendLine("        AND TransactionDate = @TransactionDate");
            sql.AppendLine("        AND EmployeeCode = @EmployeeCode");
            sql.AppendLine("        AND BandCode = @BandCode");
            sql.Append(") THEN 1 ELSE 0 END");

            // RequestDate here is the same value FillTransactionProp copied into
            // trans.TransactionDate, so the lookup and the insert agree on the date.
            return db.ExecuteScalar<bool>(
                sql.ToString(),
                new
                {
                    RequestId = trans.WebLinkSerial,
                    TransactionDate = overTimeRequest.RequestDate,
                    EmployeeCode = overTimeRequest.EmployeeId,
                    trans.BandCode
                }
            );
        }

        /// <summary>
        /// Uses the same column list as the Transactions insert plus LinkType, which is fixed at
        /// 161. That is the same constant AddVacationSpecialBalance stores as WebRequestType.
        /// </summary>
        private int InsertWebTransaction(IDbConnection db, TransactionsModel trans)
        {
            var sql = new StringBuilder();
            sql.AppendLine("INSERT INTO dbo.WebTransactions");
            sql.AppendLine("    (Serial, EmployeeCode, PYear, Period, Amount, BandCode, PayWay, LinkSerial,");
            sql.AppendLine("     TransactionDate, Comment, AddBy, CalculateType, MDT, WebLinkSerial,");
            sql.AppendLine("     SpecialCostCenter, CalculateNumber, LinkType)");
            sql.AppendLine("VALUES");
            sql.AppendLine("    (@Serial, @EmployeeCode, @PYear, @Period, @Amount, @BandCode, @PayWay, @LinkSerial,");
            sql.AppendLine("     @TransactionDate, @Comment, @AddBy, @CalculateType, @MDT, @WebLinkSerial,");
            sql.Append("     @SpecialCostCenter, @CalculateNumber, 161)");

            return db.Execute(sql.ToString(), trans);
        }

        /// <summary>
        /// Overwrites only a stored amount of zero. For example, an existing amount of 0 with a new
        /// amount of 90 updates the row and returns 1, while an existing amount of 45 returns 0 and
        /// keeps 45.
        /// </summary>
        private int UpdateWebTransactionIfNeeded(
        IDbConnection db,
        TransactionsModel trans,
        WebTransactionInfo existingTransaction)
        {
            if (existingTransaction.Amount != decimal.Zero)
                return 0;


            var sql = new StringBuilder();
            sql.AppendLine("UPDATE dbo.WebTransactions");
            sql.AppendLine("SET Amount = @Amount");
            sql.Append("WHERE Serial = @Serial");

            return db.Execute(
                sql.ToString(),
                new { Amount = trans.Amount,Serial = existingTransaction.Serial }
            );
        }

        /// <summary>
        /// Returns the first matching row's Serial and Amount, or null when there is none.
        /// AddTransaction uses that null to decide between insert and update.
        /// </summary>
        private WebTransactionInfo GetExistingWebTransaction(
        IDbConnection db,
        TransactionsModel trans,
        OvertimeRequestFinalModel overTimeRequest)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT Serial, Amount");
            sql.AppendLine("FROM dbo.WebTransactions");
            sql.AppendLine("WHERE WebLinkSerial = @RequestId");
            sql.AppendLine("    AND TransactionDate = @TransactionDate");
            sql.AppendLine("    AND EmployeeCode = @EmployeeCode");
            sql.Append("    AND BandCode = @BandCode");

            return db.QueryFirstOrDefault<WebTransactionInfo>(
                sql.ToString(),
                new
                {
                    RequestId = trans.WebLinkSerial,
                    TransactionDate = overTimeRequest.RequestDate,
                    EmployeeCode = overTimeRequest.EmployeeId,
                    trans.BandCode
                }
            );
        }
        /// <summary>
        /// Builds the row that AddTransaction inserts or compares. ActualMinutes must have a value,
        /// because .Value throws on a null nullable. The amount is the raw minute count, so 90
        /// overtime minutes give an Amount of 90.
        /// </summary>
        private TransactionsModel FillTransactionProp(IDbConnection db, OvertimeRequestFinalModel item, OverTimeConfigParameters config)
        {

            var trans = new TransactionsModel();
            var maxTransId = 0;
            if (config.IsWebTransaction)
            {
                var sQLmaxTransId = @"SELECT  isnull(Max(Serial),0) from dbo.WebTransactions ";
                maxTransId = db.Query<int>(sQLmaxTransId).FirstOrDefault();
            }
            else
            {
                var sQLmaxTransId = @"SELECT  isnull(Max(Serial),0) from dbo.Transactions ";
                maxTransId = db.Query<int>(sQLmaxTransId).FirstOrDefault();
            }
            // The serial is the current maximum plus one, read separately from the insert. Two
            // writers running at the same time could compute the same value.
            trans.Serial = maxTransId + 1;
            trans.PYear = item.PYear;
            trans.Period = item.Period;
            trans.TransactionDate = item.RequestDate;
            trans.EmployeeCode = item.EmployeeId;
            trans.Amount = item.ActualMinutes.Value;
            trans.CalculateType = 13;
            trans.PayWay = (byte)13;
            trans.LinkSerial = 0;
            trans.WebLinkSerial = item.OverTimeRequestId;
            // The comment text uses the current culture's default DateTime format, so its wording
            // depends on the machine's culture settings.
            trans.Comment = "This Amount For :" + item.RequestDate.ToString();
            trans.AddBy = "Web OvertTimeRequest";
            trans.MDT = DateTime.Now;
            trans.SpecialCostCenter = item.CostCenter;
            trans.CalculateNumber = config.OverTimeCalculateNumber;
            trans.BandCode = config.BandCode;

            return trans;
        }

        /// <summary>
        /// Converts overtime minutes into days of shift length. The cast to double keeps the
        /// division fractional. For example, 600 minutes with an 8-hour shift gives 600/60/8 =
        /// 1.25, stored as 1 by default. When PlacementOvertimeFinalHoursToShifthour is set, it is
        /// stored as 1.25, rounded to two places.
        /// </summary>
        private static VacationSpecialBalance FillVacationSpecialBalance(
        IDbConnection db,
        OvertimeRequestFinalModel item,
        OverTimeConfigParameters config)
        {
            var balance = new VacationSpecialBalance();

            var sqLMaximumId = @"SELECT  isnull(Max(Serial),0) from dbo.VacationSpecialBalance ";
            int maxId = db.Query<int>(sqLMaximumId).FirstOrDefault();

            // Because the division is done in double, a shift length of zero gives infinity rather
            // than throwing.
            double val = (double)item.ActualMinutes.Value / 60 / config.OverTimeNumberShiftHour;
            balance.Balance = Math.Floor(val);

            if (config.PlacementOvertimeFinalHoursToShifthour)
            {
                balance.Balance = Math.Round(val, 2);
            }

            // For effect code 2, a supplied BalanceDaysCount replaces the computed value entirely,
            // whichever rounding was chosen above.
            if (item.OvertimeEffectCode == 2 && item.BalanceDaysCount != null)
            {
                balance.Balance = item.BalanceDaysCount;
            }

            // Set other balance properties
            balance.Serial = maxId + 1;
            balance.EmployeeCode = item.EmployeeId;
            balance.VacationEffectCode = (byte)2;

            balance.PYear = item.PYear;
            balance.Period = item.Period;
            balance.SpecialDate = item.RequestDate;
            balance.WebRequestId = item.OverTimeRequestId;
            balance.VacationCollectCode = (byte)4;
            balance.Reason = "This Day Is Four Balance Over:" + item.RequestDate.ToString();
            balance.AddBy = "Web Request";
            balance.MDT = DateTime.Now;
            balance.WebRequestType = 161;

            return balance;
        }

        /// <summary>
        /// Returns 1 when a balance row is inserted and 0 when one already exists. The serial is
        /// still computed in both cases.
        /// </summary>
        private int AddVacationSpecialBalance(
       IDbConnection db,
       OvertimeRequestFinalModel overTimeRequest,
       OverTimeConfigParameters config)
        {
            int result = 0;
            var balance = FillVacationSpecialBalance(db, overTimeRequest, config);

            // The duplicate check keys on the web request id with collect code 4 and request type
            // 161. It ignores employee and date, so each overtime request can produce at most one
            // such balance row.
            var existingSQl = "SELECT  Serial from dbo.VacationSpecialBalance where WebRequestId=@requestId and VacationCollectCode=@vactionCollectcode and WebRequestType=@WebRequestType ";
            var requestExist = db.Query<int>(existingSQl, new { requestId = balance.WebRequestId, vactionCollectcode = balance.VacationCollectCode ,WebRequestType = balance.WebRequestType}).Count();

            if (requestExist == 0)
            {

                // TType is written as the literal 24 rather than taken from the model.
                var sql = "INSERT INTO dbo.VacationSpecialBalance           (Serial,EmployeeCode,PYear,Period,Balance,VacationCollectCode,VacationEffectCode,SpecialDate,TType,Reason,AddBy,MDT,WebRequestType,WebRequestId) VALUES(@Serial,@EmployeeCode,@PYear,@Period,@Balance,@VacationCollectCode,@VacationEffectCode,@SpecialDate,24,@Reason,@AddBy,@MDT,@WebRequestType,@WebRequestId)";
                result = db.Execute(sql, balance);
            }

            return result;
        }
        /// <summary>
        /// Copies department-approved, unsynced fingerprint requests into payroll punch data and
        /// marks each one as synced. A fingerprintRequestId above zero limits the run to that
        /// single request, while zero or a negative value processes every pending request.
        /// </summary>
        public void SyncFingerPrintRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, ref long fingerPrintRequestId)
        {
            var branchQuery = new StringBuilder();

            branchQuery.AppendLine(" SELECT FingerPrintRequestId,EmployeeId,RecordAddBy,RecordAddDate ");
            branchQuery.AppendLine(" ,DepartmentApproval,RequesStatus,CancelRequestNumber,AddDateHijri,TrackCode,RequestTime,RequestDate,Direction,RecordLastChangeBy");
            branchQuery.AppendLine(" ,RecordChangeDate,Closed,RequestDateHijri,MainType,Notes ");
            branchQuery.AppendLine(" FROM dbo.WF_FingerPrintRequest  ");
            branchQuery.AppendLine("  where  DepartmentApproval=1 and IsSynced=0 ");
            if (fingerPrintRequestId > 0)
            {
                branchQuery.AppendLine($" and FingerPrintRequestId={fingerPrintRequestId} ");
            }
            // Returns early when nothing is pending, so neither the payroll connection nor any
            // config lookup is opened.
            var requests = DapperDataLayer.Query<FingerPrintRequestModel>(branchConnectionString, branchQuery.ToString(), null).ToList();
            if (requests.Count == 0)
            {
                return;
            }


            // CHECKTIMEText is the date formatted yyyy-MM-dd, a space, then RequestTime's own
            // ToString. The punch is stored under machine number "0", which the lookups below
            // filter on. GetTimeValue runs once per request and opens a branch connection each
            // time.
            var recordsToinsert = requests.Select(s => new TimeCheckPureRequestModel
            {
                EmployeeCode = s.EmployeeId,
                MyDate = s.RequestDate,
                CHECKTIMEText = $"{s.RequestDate.ToString("yyyy-MM-dd")} {s.RequestTime.ToString()}",
                MyTime = s.RequestTime.ToString(),
                MyDateHijri = s.RequestDateHijri,
                MachineNumber = "0",
                InOut = GetTimeValue(s.Direction, branchConnectionString),
                CancelRequestNumber = s.CancelRequestNumber == null ? null : (double?)s.CancelRequestNumber,
                Ignored = s.Closed,
                WebLinkSerial = s.FingerPrintRequestId
            }).ToList();
            // One payroll connection serves every request in the loop. The branch updates use
            // separate calls through DapperDataLayer, so they are not part of any payroll
            // transaction.
            using (IDbConnection db = new SqlConnection(payrollConnectionString))
            {


                foreach (var item in recordsToinsert)
                {
                    fingerPrintRequestId = item.WebLinkSerial;

                    var sql = "SELECT  EmployeeCode from dbo.TimeCheckInOutPureData where EmployeeCode=@code and MachineNumber='0' and MyDate=@date and MyTime=@myTime";
                    // A punch counts as already present when it matches employee, machine 0, date
                    // and time text exactly.
                    var result = db.Query<int>(sql, new { code = item.EmployeeCode, date = item.MyDate, myTime = item.MyTime }).Any();
                    item.AddBy = "Web Request";
                    // For an existing punch on a request that carries a cancel number, the code
                    // only flags the row as Ignored. The AddBy filter limits this to rows that
                    // this sync wrote as "Web Request".
                    if (result && item.CancelRequestNumber != null)
                    {

                        var sqlIgnored = new StringBuilder();
                        sqlIgnored.AppendLine(" update   dbo.TimeCheckInOutPureData set Ignored=1 ");
                        sqlIgnored.AppendLine(" where EmployeeCode=@code and MachineNumber=0 and MyDate=@date  and MyTime=@time and AddBy=@AddBy ");

                        db.Execute(sqlIgnored.ToString(), new { code = item.EmployeeCode, date = item.MyDate, time = item.MyTime, item.AddBy });
                    }
                    // The insert writes only the listed columns. Ignored, CancelRequestNumber and
                    // WebLinkSerial from the model are not stored in the punch row.
                    if (!result)
                    {
                        item.MDT = DateTime.Now;
                        var insertquery = new StringBuilder();
                        insertquery.AppendLine(" INSERT INTO dbo.TimeCheckInOutPureData  ");
                        insertquery.AppendLine("  (EmployeeCode,MyDate,CHECKTIMEText,MyTime,MyDateHijri,MachineNumber,InOut,AddBy,MDT)  ");
                        insertquery.AppendLine("   VALUES(@EmployeeCode,@MyDate,@CHECKTIMEText,@MyTime,@MyDateHijri,@MachineNumber,@InOut,@AddBy,@MDT) ");
                        db.Execute(insertquery.ToString(), item);
                    }
                    // The branch row is marked synced after every processed request, whether the
                    // payroll side inserted, ignored or skipped it.
                    DapperDataLayer.Execute(branchConnectionString, $"update WF_FingerPrintRequest set  IsSynced =1 where FingerPrintRequestId={item.WebLinkSerial}");

                }
            }
        }

        /// <summary>
        /// Maps a direction byte to the branch's configured in or out value. A value of 0 reads
        /// WFTimInValue, and any other value reads WFTimOutValue. The result is null when the key
        /// is missing.
        /// </summary>
        private string GetTimeValue(byte inOut, string branchConnectionString)
        {
            string result;
            
            if (inOut == 0)
            {
                using (IDbConnection db = new SqlConnection(branchConnectionString))
                {
                    result = db.Query<string>("SELECT ConfigValue FROM dbo.ConfigParameter  where  ConfigKey=@key", new {key = "WFTimInValue" }).FirstOrDefault();
                }
            }
          
            else
            {
                using (IDbConnection db = new SqlConnection(branchConnectionString))
                {
                    result = db.Query<string>("SELECT ConfigValue FROM dbo.ConfigParameter  where  ConfigKey=@key", new { key = "WFTimOutValue" }).FirstOrDefault();
                }
            }

            return result;
        }

        /// <summary>
        /// Writes the shift code for approved compensation-for-rest requests into the employee's
        /// TimeSheet day cell. This method never updates the branch row, so a later run selects the
        /// same requests again and writes the same value again.
        /// </summary>
        public void SyncCompensationRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, ref long compensationRequestForADayOfRestId)
        {
            var branchQuery = new StringBuilder();

            branchQuery.AppendLine(" SELECT EmployeeCode,CompensationRequestForADayOfRestId,RequestDate,Period,PYear,CompensationAllowanceTypeCode,MainType,CancelRequestNumber ");
            branchQuery.AppendLine(" FROM dbo.WF_CompensationRequestForADayOfRest  ");
            branchQuery.AppendLine("  where  DepartmentApproval=1 and FinalApproval=0   ");
            if (compensationRequestForADayOfRestId > 0)
            {
                branchQuery.AppendLine($" and CompensationRequestForADayOfRestId={compensationRequestForADayOfRestId} ");
            }
            var requests = DapperDataLayer.Query<CompensationRequestForADayOfRestModel>(branchConnectionString, branchQuery.ToString(), null).ToList();
            if (requests.Count == 0)
            {
                return;
            }


            using (IDbConnection db = new SqlConnection(payrollConnectionString))
            {

                foreach (var item in requests)
                {
                    compensationRequestForADayOfRestId = item.CompensationRequestForADayOfRestId;

                    // Requests with MainType 1 are skipped. The ref id has already been advanced
                    // past them.
                    if (item.MainType != 1)
                    {

                        // The allowance type's shift code comes from the branch database. A null
                        // ShiftCode or a missing type both give 0, and 0 means nothing is written.
                        var getShiftCompensation = $" SELECT  isnull( ShiftCode,0) from dbo.WF_CompensationAllowanceTypes" +
                            $" where CompensationAllowanceTypeCode={item.CompensationAllowanceTypeCode}";
                        var shiftCodecompeation = DapperDataLayer.Query<int>(branchConnectionString, getShiftCompensation.ToString()).FirstOrDefault();

                        if (shiftCodecompeation != 0)
                        {

                            // The period start day is read from payroll parameters. A missing
                            // parameter gives 0 and is handled like a period starting on day 1.
                            var getPeriodSql = @"SELECT ParameterValue  from MainParameters where ParameterName=@name";

                            var startperiodDay = db.Query<int>(getPeriodSql, new { name = "Start Period Transaction" }).FirstOrDefault();

                            var reqDate = item.RequestDate;
 
                            int day, month, year;

                            // Case for standard period starting at 1
                            if (startperiodDay <= 1)
                            {
                                day = reqDate.Day;
                                month = reqDate.Month;
                                year = reqDate.Year;
                            }
                            //   When current day is on or after the start day,then start the period from the current day.
                            //   This counts the day toward the next period rather than the previous one
                            else if (reqDate.Day >= startperiodDay)
                            {
                                // For example, with a start day of 26 and a request on December
                                // 28, day is 28 - 26 + 1 = 3, the month becomes 1 and the year
                                // advances by one.
                                day = reqDate.Day - startperiodDay + 1;

                                month = reqDate.Month == 12 ? 1 : reqDate.Month + 1;
                            
                                year = reqDate.Month == 12 ? reqDate.Year + 1 : reqDate.Year;
                            }
                            // Handle case when day is before startDay (belongs to previous period)
                            // For example: if month=4, startDay=26, date=15, then:
                            // The customizable period starts on the 26th  & ends on the 25th 
                            // - The date April 15  belongs to the period that started on March 26
                            // 1. Calculate how many days are in the previous month
                            // e.g., if previous month is February 2024 is 29 days
                            // 2. Add those days minus the startDay to the current day
                            // e.g., 29 - 26 = 3 days in previous month
                            //       15 + 3 = 18 (my calculated "new day" within the custom period)
                            else
                            {
                                // Another worked case: with a start day of 26 and a March 10
                                // request after a 28-day February, day is 10 + (28 - 26) + 1 = 13,
                                // and the month stays 3.
                                month = reqDate.Month;
                                year = reqDate.Year;

                                // Save the original month to use for calculating days in its previous month
                                var startMonth = reqDate;

                                // Move back one month to calculate previous month details
                                startMonth = startMonth.AddMonths(-1);

                                // Calculate how many days are in that previous month
                                var daysInPreviousMonth = DateTime.DaysInMonth(
                                    startMonth.Year,    // Year of previous month
                                    startMonth.Month    // The month number
                                );

                                // Combine:
                                // 1. My original day (15)
                                // 2. Minus 26 to get how far into my period I am
                                // 3. Plus days from previous month (29)
                                // 4. Plus 1 to start counting from 1
                                day = reqDate.Day + (daysInPreviousMonth - startperiodDay) + 1;
                            }
                            var query = new StringBuilder();
                            // The day number, formatted as two digits, names the TimeSheet column
                            // to set, so 3 becomes column [03]. Only the shift code is passed as a
                            // parameter.
                            query.AppendLine($" update   dbo.TimeSheet set [{day.ToString("00")}]=@shiftCode ");
                            query.AppendLine(" where EmployeeCode=@code and Period=@period and PYear=@pYear  ");



                            // Period and PYear are the computed period month and year, not always
                            // the calendar month of the request. When no TimeSheet row matches,
                            // nothing is changed and no row is created.
                            db.Execute(query.ToString(), new { shiftCode = shiftCodecompeation, code = item.EmployeeCode, period = month, pYear = year });


                        }
                    }

                }


            }
        }
    }
}
