/*
 * Copies approved overtime requests from the branch workflow database into the payroll database.
 * There are two entry points. SyncOverTimeRequestWithPayRoll handles the path without final
 * approval: it splits each request into one row per day, then either posts money or balance
 * transactions for the callout type or inserts a payroll overtime request.
 * SyncOverTimeFinalRequestWithPayRoll handles requests that carry a final signature and posts
 * their transactions. Both read settings from ConfigParameter, write each request's payroll rows
 * inside a TransactionScope that commits only when rows were affected, and then mark the branch
 * request IsSynced=1 so later runs skip it.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using DAL.Workflow.Models;
using DAL.Workflow.IRepositories;
using System.Data;
using System.Transactions;
using SST.Dapper;


namespace DAL.Workflow.Repositories
{
    public partial class SyncWithPayRollRepo : ISyncWithPayRollRepo, IDisposable
    {
        #region OverTime
        /// <summary>
        /// Fills the caller's transaction with period, date, employee and bookkeeping fields and
        /// inserts it into WebTransactions or Transactions, as chosen by isWebTransaction. Amount
        /// and BandCode are not set here, so the caller must set them first. The insert is skipped
        /// when a row already exists for the same WebLinkSerial, TransactionDate, EmployeeCode and
        /// BandCode, which keeps a repeated sync from posting twice.
        /// </summary>
        private void AddMissionAmountToTransaction(VacationRequestModel item, string payrollConnectionString,
                                           TransactionsModel trans, bool isWebTransaction)
        {
            using (IDbConnection db = new SqlConnection(payrollConnectionString))
            {
                // The next serial is the current maximum plus one. For example, a maximum of 41
                // gives 42, and an empty table gives isnull(...,0) + 1 = 1.
                var serial = 0;
                if (isWebTransaction)
                {
                    serial = db.Query<int>("SELECT  isnull(Max(Serial),0) from dbo.WebTransactions ").FirstOrDefault();
                }
                else
                {
                    serial = db.Query<int>("SELECT  isnull(Max(Serial),0) from dbo.Transactions ").FirstOrDefault();
                }
                trans.Serial = serial + 1;
                trans.PYear = item.PYear;
                trans.Period = item.Period;
                // AddDate and EmployeeCode are read through .Value, so a null in either throws
                // InvalidOperationException before anything is written.
                trans.TransactionDate = item.AddDate.Value.Date;
                trans.EmployeeCode = item.EmployeeCode.Value;
                trans.CalculateType = 10;
                trans.PayWay = 10;
                trans.LinkSerial = 0;
                trans.WebLinkSerial = item.WebLinkSerial;
                trans.Comment = "This Amount For :" + item.AddDate.ToString();
                trans.AddBy = "Web VacationRequest";
                trans.MDT = DateTime.Now;
                // The existence check and the insert both use the same table that the serial was
                // read from.
                if (isWebTransaction)
                {
                    if (db.Query<int>(
                    @"SELECT  Serial from dbo.WebTransactions  where WebLinkSerial=@requestId and TransactionDate=@TransactionDate and EmployeeCode=@EmployeeCode and  BandCode=@BandCode",
                     new { requestId = trans.WebLinkSerial, TransactionDate = trans.TransactionDate, EmployeeCode = item.EmployeeCode, BandCode = trans.BandCode }).Count() == 0)
                    {
                        // The web table also takes SpecialCostCenter and CalculateNumber from the
                        // caller's transaction, and LinkType is the fixed literal 165 in the SQL
                        // rather than a property.
                        string sql = @"INSERT INTO dbo.WebTransactions        (Serial,EmployeeCode,PYear,Period,Amount,BandCode,PayWay,LinkSerial,TransactionDate,Comment,AddBy,CalculateType,MDT,WebLinkSerial,SpecialCostCenter,CalculateNumber,LinkType) VALUES(@Serial,@EmployeeCode,@PYear,@Period,@Amount,@BandCode,@PayWay,@LinkSerial,@TransactionDate,@Comment,@AddBy,@CalculateType,@MDT,@WebLinkSerial,@SpecialCostCenter,@CalculateNumber,165)";
                        db.Execute(sql, trans);
                    }
                }
                else
                {
                    // This duplicate check binds the date straight from item.AddDate. It is the
                    // same value already copied into trans.TransactionDate.
                    if (
                     db.Query<int>(
                      @"SELECT  Serial from dbo.Transactions where WebLinkSerial=@requestId and TransactionDate=@TransactionDate and EmployeeCode=@EmployeeCode and  BandCode=@BandCode",
                       new { requestId = trans.WebLinkSerial, TransactionDate = item.AddDate.Value.Date, EmployeeCode = item.EmployeeCode, BandCode = trans.BandCode }).Count() == 0)
                    {
                        var sql = @"INSERT INTO dbo.Transactions           (Serial,EmployeeCode,PYear,Period,Amount,BandCode,PayWay,LinkSerial,TransactionDate,Comment,AddBy,CalculateType,MDT,WebLinkSerial) VALUES(@Serial,@EmployeeCode,@PYear,@Period,@Amount,@BandCode,@PayWay,@LinkSerial,@TransactionDate,@Comment,@AddBy,@CalculateType,@MDT,@WebLinkSerial)";
                        db.Execute(sql, trans);
                    }
                }
            }
        }

        /// <summary>
        /// Used only when final approval is turned off. It loads department-approved, unsynced,
        /// open and uncancelled requests with MainType 0, expands multi-day requests into one row
        /// per day, and posts each day to payroll. A positive overTimeRequestId limits the run to
        /// that request. The ref parameter is overwritten with each processed row's
        /// OverTimeRequestId.
        /// </summary>
        public void SyncOverTimeRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, byte mainType, ref long overTimeRequestId)
        {

            string sqlOverTimeFin = " Select ConfigValue from ConfigParameter where configkey='" + Convert.ToString("WFOverTimeFinalRequired") + "'";
            bool useFinalApproval = Convert.ToBoolean(DapperDataLayer.Query<string>(branchConnectionString, sqlOverTimeFin.ToString()).FirstOrDefault());
            // Returns early when the caller asks for MainType 1 or when WFOverTimeFinalRequired is
            // true, because those requests are left to SyncOverTimeFinalRequestWithPayRoll.
            // Convert.ToBoolean of a missing (null) value gives false, so the sync continues.
            if (mainType == 1 | useFinalApproval)
            {
                return;
            }
            string sqlMail = " Select ConfigValue from ConfigParameter where configkey='" + Convert.ToString("WFCalloutOverTimeTypeCode") + "'";
            // The overtime type code that marks a callout. A missing value converts to 0.
            int overtimeCallOutCode = Convert.ToInt32(DapperDataLayer.Query<string>(branchConnectionString, sqlMail.ToString()).FirstOrDefault());

            StringBuilder strSubmit = new StringBuilder();
            strSubmit.AppendLine(" SELECT OverTimeRequestId,RequestDateTo,EmployeeId as EmployeeCode,RecordAddBy, ");
            strSubmit.AppendLine(" RecordAddDate,DepartmentApproval,HRApproval,HRApprovalUserId,HRApprovalDate,HRApprovalComment,RequesStatus, ");
            strSubmit.AppendLine(" CancelRequestNumber,AddDateHijri,HRApprovalDateHijri,TrackCode,RequestReason,RequestDate,RecordLastChangeBy");
            strSubmit.AppendLine(" ,PYear,Period,MainType,TimeFrom TimeSpanFrom,TimeTo TimeSpanTo,OvertimeTypeCode,MinutesCount,MinutesCountAfterFactor,Cost ");
            strSubmit.AppendLine(" ,RecordChangeDate,Closed,RequestDateHijri");
            strSubmit.Append(",OvertimeEffectCode,VacationDate,VacationCode,SecondVacationDate,TimeCheckOutPureDataId,TimeCheckInPureDataId ");
            strSubmit.AppendLine(" FROM dbo.WF_OverTimeRequest  ");
            strSubmit.AppendLine("  where  DepartmentApproval=1 and MainType=0 and IsSynced=0 and  (Closed is null or Closed=0) and  (CancelRequestNumber is null or CancelRequestNumber=0)");
            // Without this filter, every matching pending request is processed in one run.
            if (overTimeRequestId > 0)
            {
                strSubmit.AppendLine(string.Format(" and OverTimeRequestId={0} ", overTimeRequestId));
            }
            var overTimeLisType = DapperDataLayer.Query<OverTimeRequestModel>(branchConnectionString, strSubmit.ToString()).ToList();

            if (overTimeLisType.Count == 0)
            {
                return;
            }
            // From here on the loop works on the per-day copies, not on the loaded rows.
            var transFromToList = TransformOverTimeRequests(overTimeLisType);
            foreach (var overTimeRequest in transFromToList)
            {
                overTimeRequestId = overTimeRequest.OverTimeRequestId;
                // Callout days become money or balance transactions in the payroll tables. Every
                // other type becomes a row in dbo.OverTimeRequests.
                if (overTimeRequest.OvertimeTypeCode == overtimeCallOutCode)
                {
                    var config = GetOverTimeConfigration(branchConnectionString);
                    // Callout postings always go to WebTransactions, whatever
                    // SyncUsedWebTransaction says.
                    config.IsWebTransaction = true;
                    using (IDbConnection db = new SqlConnection(payrollConnectionString))
                    {
                        // The overtime type supplies the payroll BandCode. FirstOrDefault returns
                        // null when the code is not in WF_OvertimeType, and the next line then
                        // throws NullReferenceException.
                        var overtimeType = DapperDataLayer.Query<OvertimeTypeModel>(branchConnectionString, string.Format(@"SELECT  * from dbo.WF_OvertimeType where OvertimeTypeCode={0} ", (int)overTimeRequest.OvertimeTypeCode)).FirstOrDefault();
                        config.BandCode = overtimeType.BandCode;
                        // Codes 4, 5, 6 and 7 skip the money or balance step. Code 11 goes to the
                        // morning/evening split. All other codes use
                        // SaveMonyAndBalanceTransaction.
                        int[] transInOverTimeTypes = { 4, 5, 6, 7, 11 };
                        int rowsEffects = 0;
                        // ActualMinutes and FinalMinutesAfterFactor are raised to at least 120.
                        // For example, 90 minutes becomes 120, while 150 stays 150.
                        OvertimeRequestFinalModel model = new OvertimeRequestFinalModel()
                        {
                            OverTimeRequestId = overTimeRequest.OverTimeRequestId,
                            EmployeeId = overTimeRequest.EmployeeCode,
                            PYear = overTimeRequest.PYear,
                            Period = overTimeRequest.Period,
                            RequestDate = overTimeRequest.RequestDate,
                            MinutesCount = overTimeRequest.MinutesCount,
                            RequesStatus = overTimeRequest.RequesStatus,
                            RequestDateHijri = overTimeRequest.RequestDateHijri,
                            OvertimeEffectCode = overTimeRequest.OvertimeEffectCode,
                            RecordChangeDate = overTimeRequest.RecordChangeDate,
                            RecordAddDate = overTimeRequest.RecordAddDate,
                            RequestReason = !string.IsNullOrEmpty(overTimeRequest.RequestReason) ? overTimeRequest.RequestReason.Replace("'", "`") : string.Empty,
                            OvertimeTypeCode = overTimeRequest.OvertimeTypeCode,
                            MinutesCountAfterFactor = overTimeRequest.MinutesCountAfterFactor,
                            Cost = overTimeRequest.Cost,
                            ActualMinutes = overTimeRequest.MinutesCount < 120 ? 120 : overTimeRequest.MinutesCount,
                            FinalMinutesAfterFactor = overTimeRequest.MinutesCountAfterFactor < 120 ? (double?)120 : overTimeRequest.MinutesCountAfterFactor
                        };
                        // Disposing the scope without Complete rolls back every write made inside
                        // it, so the payroll rows for this day are kept only if at least one of
                        // them was written.
                        using (var transactionScope = new TransactionScope(TransactionScopeOption.Required))
                        {
                            if (!transInOverTimeTypes.Contains((int)overTimeRequest.OvertimeTypeCode))
                            {
                                rowsEffects = SaveMonyAndBalanceTransaction(config, db, model, overtimeType, rowsEffects);
                            }
                            else if (overTimeRequest.OvertimeTypeCode == 11)
                            {
                                rowsEffects = SaveMonyAndBalanceTransactionByMorningAndEveningType(config, db, model);
                            }
                            // Vacation handling runs only for a non-zero effect code when
                            // WFOvertimeRelatedIsToVacation is on. It is called once for each
                            // vacation date, and either date may be null.
                            if (overTimeRequest.OvertimeEffectCode != 0 && config.OvertimeIsRelatedToVacation)
                            {
                                if (overTimeRequest.VacationDate != null || overTimeRequest.SecondVacationDate != null)
                                {
                                    rowsEffects += HandleVactionFromOverTimerequest(db, model, overTimeRequest.VacationDate, payrollConnectionString);
                                    rowsEffects += HandleVactionFromOverTimerequest(db, model, overTimeRequest.SecondVacationDate, payrollConnectionString);
                                }
                            }
                            // The linked clock-in and clock-out records are flagged Ignored only
                            // together with a successful posting, inside the same scope.
                            if (rowsEffects > 0)
                            {
                                rowsEffects += DapperDataLayer.Execute(payrollConnectionString, string.Format("update TimeCheckInOutPureData set Ignored=1,LastChangeBy ='Web' where SerialAuto={0}", overTimeRequest.TimeCheckOutPureDataId));
                                rowsEffects += DapperDataLayer.Execute(payrollConnectionString, string.Format("update TimeCheckInOutPureData set  Ignored=1,LastChangeBy ='Web' where SerialAuto={0}", overTimeRequest.TimeCheckInPureDataId));
                                transactionScope.Complete();
                            }
                        }
                    }
                }
                else
                {
                    // Non-callout branch: one payroll overtime request per employee per day.
                    using (IDbConnection db = new SqlConnection(payrollConnectionString))
                    {
                        // ADD OvertimeRequest

                        int serial = 0;
                        // Skips the insert when the employee already has a payroll request on this
                        // RequestDate, so each date is inserted at most once.
                        if (db.Query<int>(@"SELECT  Serial from dbo.OverTimeRequests where RequestDate=@RequestDate and EmployeeCode=@EmployeeCode", new { RequestDate = overTimeRequest.RequestDate, EmployeeCode = overTimeRequest.EmployeeCode }).Any() == false)
                        {
                            // Same max-plus-one numbering as the transaction tables, applied to
                            // dbo.OverTimeRequests.
                            serial = db.Query<int>("SELECT  isnull(Max(Serial),0) from dbo.OverTimeRequests ").FirstOrDefault();

                            overTimeRequest.Serial = serial + 1;
                            var insertStatment = new StringBuilder();
                            insertStatment.AppendLine(" INSERT INTO dbo.OverTimeRequests  (Serial,EmployeeCode,RequestDate,RequestDateHijri,RequestReason,MinutesCount, ");
                            insertStatment.AppendLine(" RequesStatus,TrackCode,RecordAddBy,RecordAddDate,RecordLastChangeBy,RecordChangeDate,AddDateHijri,Approved1,  ");
                            insertStatment.AppendLine(" TimeFrom,TimeTo,OvertimeTypeCode,MinutesCountAfterFactor,Cost,MDT) ");
                            insertStatment.AppendLine("VALUES");
                            insertStatment.AppendLine(" (@Serial,@EmployeeCode,@RequestDate,@RequestDateHijri,@RequestReason,@MinutesCount,@RequesStatus,@TrackCode, ");
                            insertStatment.Append("    @RecordAddBy,@RecordAddDate,@RecordLastChangeBy,@RecordChangeDate,@AddDateHijri,@Approved1, ");
                            insertStatment.Append("   @TimeFrom,@TimeTo,@OvertimeTypeCode,@MinutesCountAfterFactor,@Cost,@MDT)  ");
                            db.Execute(insertStatment.ToString(), overTimeRequest);
                        }
                    }
                }

                // WebLinkSerial holds the source request id. This update runs after either branch
                // for every expanded day, including when the scope was not completed or the insert
                // was skipped.
                var result = DapperDataLayer.Execute(branchConnectionString, string.Format("update WF_OverTimeRequest set  IsSynced =1 where OverTimeRequestId={0}", overTimeRequest.WebLinkSerial));

            }
        }
        /// <summary>
        /// Expands each request into consecutive single-day copies that start at RequestDate. For
        /// example, a request from the 1st to the 3rd gives three copies, dated the 1st, 2nd and
        /// 3rd.
        /// </summary>
        private List<OverTimeRequestModel> TransformOverTimeRequests(List<OverTimeRequestModel> requests)
        {
            List<OverTimeRequestModel> transFromToList = new List<OverTimeRequestModel>();
            DateTime currentDate = DateTime.Now;

            foreach (var request in requests)
            {
                // The day count decides how many copies are made. A count of zero or less adds
                // nothing for that request.
                int daysCount = CalculateDaysCount(request.RequestDate, request.RequestDateTo);

                for (int dayOffset = 0; dayOffset < daysCount; dayOffset++)
                {
                    transFromToList.Add(CreateTransformedRequest(request, dayOffset, currentDate));
                }
            }

            return transFromToList;
        }

        /// <summary>
        /// Counts the days inclusively. A null end date counts as one day. Fractional days are cut
        /// off by the int cast, so a span of 1.5 days gives 1 + 1 = 2. An end date exactly one day
        /// before the start gives -1 + 1 = 0.
        /// </summary>
        private int CalculateDaysCount(DateTime requestDate, DateTime? requestDateTo)
        {
            if (requestDateTo == null) return 1;

            return (int)(requestDateTo.Value - requestDate).TotalDays + 1;
        }

        /// <summary>
        /// Builds one per-day copy. The source id goes into WebLinkSerial (cast to int), the date
        /// is shifted by dayOffset, DepartmentApproval becomes Approved1, Approved2 is reset to 0,
        /// and apostrophes in the reason are turned into backticks.
        /// </summary>
        private OverTimeRequestModel CreateTransformedRequest(OverTimeRequestModel source, int dayOffset, DateTime currentDate)
        {
            return new OverTimeRequestModel
            {
                WebLinkSerial = (int)source.OverTimeRequestId,
                EmployeeCode = source.EmployeeCode,
                RequestDate = source.RequestDate.AddDays(dayOffset),
                MinutesCount = source.MinutesCount,
                RequesStatus = source.RequesStatus,
                RequestDateHijri = source.RequestDateHijri,
                Approved1 = source.DepartmentApproval,
                Approved2 = 0,
                Approved2Comment = source.HRApprovalComment,
                Approved2Date = source.HRApprovalDate,
                RecordChangeDate = source.RecordChangeDate,
                RecordAddDate = source.RecordAddDate,
                RequestReason = !string.IsNullOrEmpty(source.RequestReason) ? source.RequestReason.Replace("'", "`") : string.Empty,
                TimeFrom = FormatTimeSpan(source.TimeSpanFrom),
                TimeTo = FormatTimeSpan(source.TimeSpanTo),
                OvertimeTypeCode = source.OvertimeTypeCode,
                MinutesCountAfterFactor = source.MinutesCountAfterFactor,
                Cost = source.Cost,
                TimeCheckOutPureDataId = source.TimeCheckOutPureDataId,
                TimeCheckInPureDataId = source.TimeCheckInPureDataId,
                OvertimeEffectCode = source.OvertimeEffectCode
            };
        }

        private string FormatTimeSpan(TimeSpan? timeSpan)
        {
            // Formats times as hours and minutes, so 08:30:45 becomes "08:30". The day part of a
            // longer span is dropped, and null gives an empty string.
            return timeSpan?.ToString("hh\\:mm") ?? string.Empty;
        }

        /// <summary>
        /// Used only when final approval is required. It loads finally approved, unsynced, open
        /// requests with no cancel number, joined to their newest final signature, and posts each
        /// one's transactions to payroll. Requests are not split into days here. All requests share
        /// one payroll connection.
        /// </summary>
        public void SyncOverTimeFinalRequestWithPayRoll(string branchConnectionString, string payrollConnectionString,
                                                        byte mainType, ref long overTimeRequestId)
        {
            var config = GetOverTimeConfigration(branchConnectionString);
            // Final approval is read through GetOverTimeConfigration here, while the other entry
            // point reads the same key with a separate query.
            if (mainType == 1 || !config.IsHaveFinalApproval)
            {
                return;
            }
            StringBuilder strSubmit = new StringBuilder();
            strSubmit.Append("SELECT WF_OverTimeRequest.OverTimeRequestId,EmployeeId,RecordAddBy,RecordAddDate ");
            strSubmit.Append(",DepartmentApproval,HRApproval,HRApprovalUserId,HRApprovalDate,HRApprovalComment,RequesStatus,CancelRequestNumber,AddDateHijri ");
            strSubmit.Append(",HRApprovalDateHijri,TrackCode,RequestReason,RequestDate,FinalMinutes,RecordLastChangeBy,RecordChangeDate,Closed ");
            strSubmit.Append(",RequestDateHijri,PYear,Period,MainType,TimeFrom,TimeTo,OvertimeTypeCode,FinalMinutesAfterFactor,FinalCost ");
            strSubmit.Append(",RequestDateTo,isnull( WF_OverTimeRequestFinalSignature.ActualMinutes,0) ActualMinutes,isnull(WF_OverTimeRequestFinalSignature.ActualMinutesEvening,0) ActualMinutesEvening ");
            strSubmit.Append(",isnull(WF_OverTimeRequestFinalSignature.ActualMinutesMorning,0) ActualMinutesMorning,CostCenter ");
            strSubmit.Append(",OvertimeEffectCode,VacationDate,VacationCode,SecondVacationDate,BalanceDaysCount ");
            // The subquery picks the highest OverTimeRequestFinalSignatureId for each request, so
            // only the latest signature's actual minutes are used. Missing minute values become 0
            // through isnull.
            strSubmit.Append("FROM dbo.WF_OverTimeRequest inner join WF_OverTimeRequestFinalSignature ");
            strSubmit.Append("on WF_OverTimeRequest.OverTimeRequestId=WF_OverTimeRequestFinalSignature.OverTimeRequestId ");
            strSubmit.Append("and WF_OverTimeRequestFinalSignature.OverTimeRequestFinalSignatureId ");
            strSubmit.Append("in(select top 1 OverTimeRequestFinalSignatureId from WF_OverTimeRequestFinalSignature ");
            strSubmit.Append("where OverTimeRequestId= WF_OverTimeRequest.OverTimeRequestId order by OverTimeRequestFinalSignatureId desc) ");
            strSubmit.Append("where FinalApproval=1 and (Closed is null or Closed=0) and CancelRequestNumber is null and IsSynced=0");
            if (overTimeRequestId > 0)
            {
                strSubmit.AppendLine(string.Format(" and WF_OverTimeRequest.OverTimeRequestId={0} ", overTimeRequestId));
            }
            // Dapper maps the columns by name onto OvertimeRequestFinalModel, including
            // ActualMinutesMorning and ActualMinutesEvening used for type 11.
            var overTimeLisType = DapperDataLayer.Query<OvertimeRequestFinalModel>(branchConnectionString, strSubmit.ToString()).ToList();

            if (overTimeLisType.Count == 0)
            {
                return;
            }
            using (IDbConnection db = new SqlConnection(payrollConnectionString))
            {
                foreach (OvertimeRequestFinalModel overTimeRequest in overTimeLisType)
                {
                    overTimeRequestId = overTimeRequest.OverTimeRequestId;
                    var overtimeType = DapperDataLayer.Query<OvertimeTypeModel>(branchConnectionString,
                                                                                string.Format(@"SELECT  * from dbo.WF_OvertimeType where OvertimeTypeCode={0} ",
                                                                                    (int)overTimeRequest.OvertimeTypeCode)).FirstOrDefault();
                    config.BandCode = overtimeType.BandCode;
                    // Here the list holds the included codes, the reverse of the other entry
                    // point. Codes 1, 2, 3, 8, 9 and 10 use SaveMonyAndBalanceTransaction, 11 uses
                    // the split, and any other code posts nothing before vacation handling.
                    int[] transInOverTimeTypes = { 1, 2, 3, 8, 9, 10 };
                    int rowsEffects = 0;
                    // Each request commits or rolls back on its own. A request with no affected
                    // rows leaves nothing in payroll.
                    using (var transactionScope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        if (transInOverTimeTypes.Contains((int)overTimeRequest.OvertimeTypeCode))
                        {
                            rowsEffects = SaveMonyAndBalanceTransaction(config, db, overTimeRequest, overtimeType, rowsEffects);
                        }
                        else if (overTimeRequest.OvertimeTypeCode == 11)
                        {
                            rowsEffects = SaveMonyAndBalanceTransactionByMorningAndEveningType(config, db, overTimeRequest);
                        }
                        if (overTimeRequest.OvertimeEffectCode != 0 && config.OvertimeIsRelatedToVacation)
                        {
                            if (overTimeRequest.VacationDate != null || overTimeRequest.SecondVacationDate != null)
                            {
                                rowsEffects += HandleVactionFromOverTimerequest(db, overTimeRequest, overTimeRequest.VacationDate, payrollConnectionString);
                                rowsEffects += HandleVactionFromOverTimerequest(db, overTimeRequest, overTimeRequest.SecondVacationDate, payrollConnectionString);
                            }
                        }

                        if (rowsEffects > 0)
                        {
                            transactionScope.Complete();
                        }
                    }
                    // Runs outside the scope, so the request is marked synced even when its
                    // payroll writes were rolled back.
                    var result = DapperDataLayer.Execute(branchConnectionString,
                                                         string.Format("update WF_OverTimeRequest set  IsSynced =1 where OverTimeRequestId={0}",
                                                                       overTimeRequest.OverTimeRequestId));
                }
            }
        }

        /// <summary>
        /// Type 11 posting. With effect code 1, the factored minutes become a vacation special
        /// balance. Otherwise it writes two transactions, one for the morning minutes under code 8
        /// and one for the evening minutes under code 9, and returns their combined row count. The
        /// caller's model is left holding code 9 and the evening minutes.
        /// </summary>
        private int SaveMonyAndBalanceTransactionByMorningAndEveningType(OverTimeConfigParameters config, IDbConnection db,
                                                                   OvertimeRequestFinalModel overTimeRequest)
        {
            int rowsEffects;
            if (overTimeRequest.OvertimeEffectCode == 1)
            {
                overTimeRequest.ActualMinutes = overTimeRequest.FinalMinutesAfterFactor;
                rowsEffects = AddVacationSpecialBalance(db, overTimeRequest, config);
            }
            else
            {
                //morning
                overTimeRequest.OvertimeTypeCode = 8;
                // The model is changed in place before each AddTransaction call, so the order of
                // these two steps decides which minutes go with which code.
                overTimeRequest.ActualMinutes = overTimeRequest.ActualMinutesMorning;
                rowsEffects = AddTransaction(db, overTimeRequest, config);
                //evening
                overTimeRequest.OvertimeTypeCode = 9;
                overTimeRequest.ActualMinutes = overTimeRequest.ActualMinutesEvening;
                rowsEffects += AddTransaction(db, overTimeRequest, config);
            }
            return rowsEffects;
        }
        /// <summary>
        /// Handles the three effect codes. 1 adds only a balance, 0 adds only a money transaction,
        /// and 2 adds a balance and then a transaction for the leftover minutes. The incoming
        /// rowsEffects is the start value for effect 0 and is replaced by the balance result for
        /// effects 1 and 2.
        /// </summary>
        private int SaveMonyAndBalanceTransaction(OverTimeConfigParameters config, IDbConnection db, OvertimeRequestFinalModel overTimeRequest, OvertimeTypeModel overtimeType, int rowsEffects)
        {
            // With effect 1, factored minutes are used only when the overtime type has a positive
            // BalanceFactor. Otherwise ActualMinutes stays as it was.
            if (overTimeRequest.OvertimeEffectCode == 1)
            {
                if (overtimeType.BalanceFactor > 0)
                {
                    overTimeRequest.ActualMinutes = overTimeRequest.FinalMinutesAfterFactor;
                }
            }
            // The assignment discards the incoming count rather than adding to it.
            if (overTimeRequest.OvertimeEffectCode == 1 || overTimeRequest.OvertimeEffectCode == 2)
            {
                rowsEffects = AddVacationSpecialBalance(db, overTimeRequest, config);
            }
            // no effect (0) --use actual minutes
            // note:we must move balance from days to hours because hours in overtime 
            if (overTimeRequest.OvertimeEffectCode == 2 && overTimeRequest.ActualMinutes > 0)
            {
                if (overTimeRequest.BalanceDaysCount != null && overTimeRequest.BalanceDaysCount > 0)
                {
                    // Removes the hours already given as balance days. For example, 8 shift hours
                    // and 2 days take 8*2*60 = 960 off 1000 minutes, leaving 40. With no day
                    // count, one shift (480 minutes) is taken off.
                    overTimeRequest.ActualMinutes = overTimeRequest.ActualMinutes - (config.OverTimeNumberShiftHour * (int)overTimeRequest.BalanceDaysCount * 60);
                }
                else
                {
                    overTimeRequest.ActualMinutes = overTimeRequest.ActualMinutes - (config.OverTimeNumberShiftHour * 60);
                }
            }
            // Effect 2 reaches here with the reduced minutes. A reduction that goes to zero or
            // below is still posted as it stands.
            if (overTimeRequest.OvertimeEffectCode == 0 || overTimeRequest.OvertimeEffectCode == 2)
            {
                rowsEffects += AddTransaction(db, overTimeRequest, config);
            }
            return rowsEffects;
        }
        /// <summary>
        /// Reads all overtime settings in one query and fills OverTimeConfigParameters. A missing
        /// key gets its default: false, 0, or true for IsWebTransaction.
        /// </summary>
        private static OverTimeConfigParameters GetOverTimeConfigration(string branchConnectionString)
    {
        string[] configKeys = { "WFOverTimeFinalRequired", "WFOverTimeNumberShiftHours", "WFOvertimeRelatedIsToVacation",
                                 "WFPlacementOvertimeFinalHoursToShifthours", "SyncUsedWebTransaction",
                                 "SyncOverTimeCalculateNumber", "WFOvertimeRelatedToVacationCode" };

        // Dapper expands the array into an IN list. ToDictionary throws if ConfigKey has duplicate
        // rows for any of these keys.
        var configValues = DapperDataLayer.Query<(string ConfigKey, string ConfigValue)>(
            branchConnectionString,
            "SELECT ConfigKey, ConfigValue FROM ConfigParameter WHERE ConfigKey IN @keys",
            new Dictionary<string, object> { { "keys", configKeys } }).ToDictionary(x => x.ConfigKey, x => x.ConfigValue);

        // bool.Parse, double.Parse, int.Parse and byte.Parse throw FormatException when a stored
        // value cannot be parsed, so a malformed value stops the whole sync instead of falling
        // back to the default.
        return new OverTimeConfigParameters
        {
            IsHaveFinalApproval = configValues.TryGetValue("WFOverTimeFinalRequired", out var finalRequired) ? bool.Parse(finalRequired) : false,
            OvertimeIsRelatedToVacation = configValues.TryGetValue("WFOvertimeRelatedIsToVacation", out var relatedToVacation) ? bool.Parse(relatedToVacation) : false,
            OverTimeNumberShiftHour = configValues.TryGetValue("WFOverTimeNumberShiftHours", out var shiftHours) ? double.Parse(shiftHours) : 0,
            OvertimeRelatedToVacationCode = configValues.TryGetValue("WFOvertimeRelatedToVacationCode", out var vacationCode) ? int.Parse(vacationCode) : 0,
            PlacementOvertimeFinalHoursToShifthour = configValues.TryGetValue("WFPlacementOvertimeFinalHoursToShifthours", out var placementHours) ? bool.Parse(placementHours) : false,
            OverTimeCalculateNumber = configValues.TryGetValue("SyncOverTimeCalculateNumber", out var calcNumber) ? byte.Parse(calcNumber) : (byte)0,
            IsWebTransaction = configValues.TryGetValue("SyncUsedWebTransaction", out var useWebTransaction) ? bool.Parse(useWebTransaction) : true
        };
    }


        #endregion
    }



}
