/*
 * Copies approved workflow requests from a branch database into a payroll database using Dapper.
 * New permission requests become TimePermissions rows, and permission cancel requests delete the
 * payroll rows they point at. Vacation requests become VacationRequest rows with copies of their
 * signature rows, plus mission or cancellation changes to the payroll transaction tables. For new
 * permissions and for vacations, the code reads pending branch rows, checks the payroll side for a
 * match, writes inside a TransactionScope and then sets IsSynced=1 on the branch row. Each ref
 * argument narrows the query when positive and is overwritten with the key of each row as it is
 * processed.
 */
using AutoMapper;
using Dapper;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using Microsoft.Extensions.Caching.Memory;
using DALTATO.ArchitectureBase.DTOS;
using DALTATO.Dapper;
using DALTATO.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Transactions;


namespace DAL.Workflow.Repositories
{
    public partial class SyncWithPayRollRepo : ISyncWithPayRollRepo, IDisposable
    {
        private WorkflowContext _context;

        /// <summary>
        /// Entry point for permission sync; mainType picks between inserting new permissions and
        /// removing cancelled ones.
        /// </summary>
        public void SyncPermissionRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, byte mainType, ref long permissionRequestId )
        {

            string sqlselect = " Select ConfigValue from ConfigParameter where configkey='" + System.Convert.ToString("SyncPermissionNeedApprove") + "'";

            // The flag is read before the branch because both paths receive it. With no config
            // row, FirstOrDefault gives null and Convert.ToBoolean(null) is false, so inserted
            // permissions are then auto-approved at HR level.
            bool syncPermissionNeedApprove = Convert.ToBoolean(DapperDataLayer.Query<string>(branchConnectionString, sqlselect.ToString(), null).FirstOrDefault());

            // MainType 1 marks a cancel request, which uses its own query and never reaches the
            // insert loop below.
            if (mainType == 1)
            {
                SyncCancelPermissionRequestWithPayRoll(branchConnectionString, payrollConnectionString, syncPermissionNeedApprove, ref permissionRequestId);
                return;
            }

            StringBuilder sql = new StringBuilder();
            sql.AppendLine(" SELECT PermissionRequestId ,EmployeeId ,AddBy ,AddDate ,DepartmentApproval ,HRApproval ,HRApprovalUserId ,HRApprovalDate ");
            sql.AppendLine(" ,HRApprovalComment ,MainType ,Status ,CancelRequestNumber ,AddDateHijri ,HRApprovalDateHijri ,TrackCode ");
            sql.AppendLine(" ,isnull(Reason,'') Reason ,PermissionsDate ,TimeFrom ,TimeTo ,TotalMinutes ,TotalMinutesActual ,LastChangeBy ");
            sql.AppendLine(" ,ChangeDate ,ComeLateOrOutEarly ,TimePermissionCode ,Closed ,EquivalentDate ,CurrentBalance ,NewBalance ,PermissionsDateHijri ");
            sql.AppendLine(" ,PYear ,Period,InsteadTimeSignCode,PartShiftNo  ");
            sql.AppendLine(" FROM dbo.WF_PermissionRequest  ");
            // Selects only department-approved new requests that are not yet synced, not closed
            // and not tied to a cancel request.
            sql.AppendLine("  where  DepartmentApproval=1  and MainType=0 and IsSynced=0 and  (Closed is null or Closed=0) and  (CancelRequestNumber is null or CancelRequestNumber=0)");
            // A value of 0 or less syncs every pending request; a positive id restricts the run to
            // that one request.
            if (permissionRequestId > 0)
            {
                sql.AppendLine(string.Format(" and PermissionRequestId={0} ", permissionRequestId));
            }
            List<PermissionRequestModel> permissionRequest = DapperDataLayer.Query<PermissionRequestModel>(branchConnectionString, sql.ToString(), null).ToList();
            if (permissionRequest.Count == 0)
            {
                return;
            }

            // WebLinkSerial carries the branch PermissionRequestId into payroll, where it is the
            // key for duplicate checks, cancel deletes and the IsSynced update. Times keep their
            // first five characters, so 08:30:00 becomes 08:30. Reason is null-safe because of the
            // isnull in the query, and its apostrophes become backticks.
            List<TimePermissionsModel> timePermissionsMode = permissionRequest.Select(s => new TimePermissionsModel
            {
                WebLinkSerial = (int)s.PermissionRequestId,
                EmployeeCode = s.EmployeeId,
                PermissionsDate = s.PermissionsDate,
                TimeFrom = s.TimeFrom.ToString().Substring(0, 5),
                TimeTo = s.TimeTo.ToString().Substring(0, 5),
                TotalMinutes = s.TotalMinutes,
                MainType = s.MainType,
                Status = s.Status,
                TotalMinutesActual = s.TotalMinutesActual,
                CurrentBalance = s.CurrentBalance,
                NewBalance = s.NewBalance,
                PermissionsDateHijri = s.PermissionsDateHijri,
                Approved1 = s.DepartmentApproval,
                Approved2 = s.HRApproval,
                Approved2Comment = s.HRApprovalComment,
                Approved2Date = s.HRApprovalDate,
                Closed = s.Closed,
                ComeLateOrOutEarly = s.ComeLateOrOutEarly,
                TimePermissionCode = s.TimePermissionCode,
                Period = s.Period,
                PYear = s.PYear,
                ChangeDate = s.ChangeDate,
                AddDate = s.AddDate,
                Reason = s.Reason.Replace("'", "`"),
                InsteadOfTimeSignCode = (byte?)s.InsteadTimeSignCode,
                PartCode = s.PartShiftNo
            }).ToList();


            foreach (TimePermissionsModel itemTimePermissionsMode in timePermissionsMode)
            {
                // The ref parameter is updated before any payroll work, so on return or on an
                // exception the caller holds the id of the last request reached.
                permissionRequestId = itemTimePermissionsMode.WebLinkSerial.GetValueOrDefault() ;
                var transactionCount = 0;
                var countTimePermissionID = 0;
                // The scope spans the existence check, the serial lookup and the insert on the
                // payroll connection opened inside it.
                using (var trans = new TransactionScope(TransactionScopeOption.Required))
            {
                using (IDbConnection dbsource = new SqlConnection(payrollConnectionString))
                {
                    
                        // If payroll already holds a row with this WebLinkSerial, nothing is
                        // inserted. The scope still completes and the branch row is flagged, so
                        // re-running does not duplicate it.
                        countTimePermissionID = dbsource.Query<int>("SELECT  MySerial from dbo.TimePermissions where WebLinkSerial=@WebLinkSerial ", new { WebLinkSerial = itemTimePermissionsMode.WebLinkSerial }).Count();
                        if (countTimePermissionID == 0)
                        {
                            // With approval not required, HR approval is filled in here, dated
                            // with today's UTC date.
                            if (!syncPermissionNeedApprove)
                            {
                                itemTimePermissionsMode.Approved2 = 1;
                                itemTimePermissionsMode.Approved2Comment = "Permission dont need to approve";
                                itemTimePermissionsMode.Approved2Date = DateTime.UtcNow.Date;
                            }
                            // The next MySerial is the table maximum plus one; an empty table
                            // gives 0 + 1 = 1.
                            int MaxMySerial = dbsource.Query<int>(" SELECT  isnull(Max(MySerial),0) from dbo.TimePermissions ").FirstOrDefault();
                            itemTimePermissionsMode.MySerial = MaxMySerial + 1;
                            itemTimePermissionsMode.MDT = DateTime.Now;

                        var insertPermissionRequestStrb = new StringBuilder();

                        insertPermissionRequestStrb.AppendLine(" INSERT INTO dbo.TimePermissions ");
                        insertPermissionRequestStrb.AppendLine("  (MySerial ,EmployeeCode ,Reason ,PermissionsDate ,TimeFrom ,TimeTo ,TotalMinutes ,TotalMinutesActual ");
                        insertPermissionRequestStrb.AppendLine("       ,AddDate  ,ChangeDate ,MainType ,ComeLateOrOutEarly ,TimePermissionCode ,Closed ,EquivalentDate ");
                        insertPermissionRequestStrb.AppendLine("   ,Approved1 ,Approved1Date ,Approved1Comment ,Approved2 ,Approved2Date ,Approved2Comment ,Status");
                        insertPermissionRequestStrb.AppendLine("  ,CurrentBalance ,NewBalance ,PermissionsDateHijri ,PYear ,Period,InsteadOfTimeSignCode,PartCode,MDT,WebLinkSerial) ");
                        insertPermissionRequestStrb.AppendLine("VALUES");
                        insertPermissionRequestStrb.AppendLine("          (@MySerial, @EmployeeCode, @Reason, @PermissionsDate, @TimeFrom, @TimeTo, @TotalMinutes, @TotalMinutesActual,");
                        insertPermissionRequestStrb.Append("    @AddDate,  @ChangeDate, @MainType, @ComeLateOrOutEarly, @TimePermissionCode, @Closed, @EquivalentDate,  ");
                        insertPermissionRequestStrb.Append("     @Approved1,  @Approved1Date, @Approved1Comment, @Approved2,  @Approved2Date, @Approved2Comment, @Status, @CurrentBalance, ");
                        insertPermissionRequestStrb.Append("    @NewBalance, @PermissionsDateHijri, @PYear, @Period,@InsteadOfTimeSignCode,@PartCode,@MDT,@WebLinkSerial )  ");


                            // Execute returns the number of affected rows, normally 1, which
                            // decides below whether the branch row is flagged.
                            transactionCount = dbsource.Execute(insertPermissionRequestStrb.ToString(), itemTimePermissionsMode);

                        }
                    }

                // The only skipped case is when no row existed and the insert affected none. The
                // scope is then disposed without Complete, and the branch row keeps IsSynced=0 for
                // a later run.
                if (transactionCount == 0 && countTimePermissionID == 0)
                    {
                        continue;
                    }
                    trans.Complete();
                }
                // This runs after the scope is closed and against the branch database, so it is
                // not part of the payroll transaction.
                DapperDataLayer.Execute(branchConnectionString, string.Format("update  WF_PermissionRequest set  IsSynced =1 where PermissionRequestId={0}", itemTimePermissionsMode.WebLinkSerial));

            }


        }


        /// <summary>
        /// Handles department-approved cancel requests by deleting the payroll permission they
        /// refer to. Unlike the insert path, it has no Closed or CancelRequestNumber filter.
        /// </summary>
        private void SyncCancelPermissionRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, bool permissionNeedApprove, ref long permissionRequestId)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine(" SELECT PermissionRequestId ,EmployeeId ,CancelRequestNumber ");
            sql.AppendLine(" FROM dbo.WF_PermissionRequest  ");
            sql.AppendLine("  where  DepartmentApproval=1  and IsSynced=0  and MainType=1 ");
            if (permissionRequestId > 0)
            {
                sql.AppendLine(string.Format(" and PermissionRequestId={0} ", permissionRequestId));
            }
            List<PermissionRequestModel> permissionRequest = DapperDataLayer.Query<PermissionRequestModel>(branchConnectionString, sql.ToString(), null).ToList();
            if (permissionRequest.Count == 0)
            {
                return;
            }
            foreach (PermissionRequestModel itemPermissionRequest in permissionRequest)
            {
                // As in the insert loop, the caller's id tracks the request currently being
                // processed.
                permissionRequestId = itemPermissionRequest.PermissionRequestId;
                using (IDbConnection dbsource = new SqlConnection(payrollConnectionString))
                {
                    // CancelRequestNumber is matched against WebLinkSerial, which the insert path
                    // fills with the branch PermissionRequestId of the original request.
                    if (dbsource.Query<int>("SELECT  MySerial from dbo.TimePermissions where WebLinkSerial=@WebLinkSerial ", new { WebLinkSerial = itemPermissionRequest.CancelRequestNumber }).Count() > 0)
                    {

                        dbsource.Execute(" Delete  dbo.TimePermissions  where WebLinkSerial=@WebLinkSerial", new { WebLinkSerial = itemPermissionRequest.CancelRequestNumber });


                    }
                }

            }
        }

        /// <summary>
        /// Syncs vacation and vacation-cancel requests. unitNumber narrows the query when positive
        /// and is set to each request's UnitNumber, or 0 when null, as the loop runs.
        /// </summary>
        public void SyncVacationRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, byte mainType, ref long unitNumber)
        {

          

            StringBuilder sql = new StringBuilder();
            // Aliases rename branch columns to the payroll model's property names, so Dapper fills
            // VacationRequestModel directly. AddBy is taken as the user name through the
            // SecurityUser join.
            sql.AppendLine(" SELECT VacationRequestId as WebLinkSerial,VacationTypeId VacationCode, EmployeeId as EmployeeCode, FromDate, ToDate, DaysCount, ");
            sql.AppendLine("isnull(Comment,'') Comment , AddBy, AddDate, DepartmentApproval as Approved1, HRApproval as Approved2, HRApprovalUserId, HRApprovalDate as Approved2Date, HRApprovalComment as Approved2Comment, ");
            sql.AppendLine(" MainType, Status, CalcelLink, CancelRequestNumber, CurrentBalance, NewBalance, FromDateHijri, ToDateHijri, AddDateHijri, ");
            sql.AppendLine(" HRApprovalDateHijri as Approved2DateHijri, ReplacementEmployeeCode, RequesStatus, TrackCode, StepNumber, SalaryAdvanceRequired, AirTicketRequired,  ");
            sql.AppendLine(" Canceled,UnitNumber,ShowVacationTime,MissionPlaceCode,PYear,Period,EffectDaysCount as DaysCount,SecurityUser.UserName as AddBy");
            sql.AppendLine(" FROM dbo.WF_VacationRequest inner join SecurityUser on SecurityUser.SecurityUserCode=WF_VacationRequest.AddBy  ");
            // Only department-approved, unsynced requests whose HR approval is 0 or null are
            // picked up.
            sql.AppendLine("   where  DepartmentApproval=1 and IsSynced=0  and (HRApproval=0 or HRApproval is null)  ");
            if (unitNumber > 0)
            {
                sql.AppendLine(string.Format(" and UnitNumber={0} ", unitNumber));
            }
            List<VacationRequestModel> vacationRequests = DapperDataLayer.Query<VacationRequestModel>(branchConnectionString, sql.ToString(), null).ToList();

            if (vacationRequests.Count == 0)
            {
                return;
            }

            // True remains only if the config read throws. A missing row yields null, which
            // Convert.ToBoolean turns into false.
            bool isWebTransaction = true;
            try
            {

                string sqlselect = " Select ConfigValue from ConfigParameter where configkey='" + System.Convert.ToString("SyncUsedWebTransaction") + "'";

                isWebTransaction = Convert.ToBoolean(DapperDataLayer.Query<string>(branchConnectionString, sqlselect.ToString(), null).FirstOrDefault());
            }
            catch (Exception)
            {

              
            }
            
            foreach (VacationRequestModel itemVacationRequests in vacationRequests)
            {
                unitNumber = itemVacationRequests.UnitNumber.GetValueOrDefault();

                // Duplicates are detected by employee, date range and UnitNumber rather than by
                // WebLinkSerial. When a match exists, nothing is written to payroll, but the
                // branch row is still flagged below.
                if (!DapperDataLayer.Query<bool>(payrollConnectionString, "SELECT Serial from dbo.VacationRequest where FromDate = @FromDate and ToDate = @ToDate and EmployeeCode = @EmployeeCode and UnitNumber=@UnitNumber", new Dictionary<string, object> { { "UnitNumber", itemVacationRequests.UnitNumber }, { "FromDate", itemVacationRequests.FromDate }, { "ToDate", itemVacationRequests.ToDate }, { "EmployeeCode", itemVacationRequests.EmployeeCode } }).Any())
                {
                    TransactionsModel itemTranstModel = new TransactionsModel();
                    bool  addMissionTransaction = false;

                    StringBuilder strbSign = new StringBuilder();
                    strbSign.AppendLine(" SELECT VacationRequestId as LinkSerial,StepNumber as SignerNumber,SecurityUser.UserName as UserName, ");
                   strbSign.AppendLine(" SecurityUser.Name as UserFullName,SecurityUser.Arabic_Name as UserArabic_Name,Approved,SignatureDate as SignDate, ");
                    strbSign.AppendLine(" SignatureTime as SignTime,SignatureComment as SignComment,Turn,SignatureDateHijri as SignDatehijri  ");
                    strbSign.AppendLine(" FROM dbo.WF_VacationRequestSignature ");
                    strbSign.AppendLine(" left join SecurityUser on SecurityUser.SecurityUserCode=WF_VacationRequestSignature.UserId ");
                    // Loads the signatures of every branch request sharing this UnitNumber, not
                    // only this request's own.
                    strbSign.AppendLine(string.Format(" where  VacationRequestId in (select VacationRequestId from WF_VacationRequest where UnitNumber={0} )", itemVacationRequests.UnitNumber));

                    List<VacationsRequestsSignatureModel> vacationSignatureRequests = DapperDataLayer.Query<VacationsRequestsSignatureModel>(branchConnectionString, strbSign.ToString(), null).ToList();
                    // The signature with the highest SignerNumber counts as the final signer; its
                    // full name, comment and date become the Approved1 fields.
                    var lastSign = vacationSignatureRequests.OrderByDescending(x => x.SignerNumber).FirstOrDefault();
                    // Serial is read as a double and incremented; an empty VacationRequest table
                    // gives 1. The same value becomes the signatures' LinkSerial and, for cancels,
                    // the CalcelLink.
                    var maxVacationSerial = DapperDataLayer.Query<double>(payrollConnectionString, " SELECT  isnull(Max(Serial),0) from dbo.VacationRequest ").FirstOrDefault();
                    maxVacationSerial = maxVacationSerial + 1;
                    itemVacationRequests.Serial = maxVacationSerial;
                    itemVacationRequests.MDT = DateTime.Now;
                    itemVacationRequests.Approved1UserFullName = lastSign.UserFullName;
                    itemVacationRequests.Approved1Comment = lastSign.SignComment;
                    itemVacationRequests.Approved1Date = lastSign.SignDate;

                    // New requests keep their comment with apostrophes turned into backticks;
                    // cancel requests get a fixed comment.
                    if (itemVacationRequests.MainType == 0)
                    {
                        itemVacationRequests.Comment = itemVacationRequests.Comment.Replace("'", "`");
                    }
                    else
                    {
                        itemVacationRequests.Comment = "Cancel Request";
                    }

                    if (itemVacationRequests.ShowVacationTime.Value)
                    {
                       
                        if (itemVacationRequests.MainType == 0)
                        {
                            // Checks whether the previous payroll period is closed. For PYear 2024
                            // and Period 5, it looks for a Closing row with PYear 2024 and Period
                            // 4; when Period is 1, the year steps back to PYear - 1.
                            int? year = itemVacationRequests.Period == 1 ? itemVacationRequests.PYear - 1 : itemVacationRequests.PYear;
                            byte? period = (byte?)(itemVacationRequests.Period - 1);
                            string queryCheckPeriodClosed = string.Format("select * from  Closing  where PYear = {0} and Period={1}", year, period);
                            // A closed previous period triggers a mission transaction, whose band
                            // and amount are filled into itemTranstModel before the scope opens.
                            if (DapperDataLayer.Query<bool>(payrollConnectionString, queryCheckPeriodClosed.ToString(), null).Any())
                            {
                                addMissionTransaction = true;
                                PrepareEmployeeTransaction(branchConnectionString, itemVacationRequests, itemTranstModel);
                            }
                        }
                    }
                    // The request insert, its signature inserts and the transaction-table changes
                    // share one ambient scope and complete together.
                    using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        var vacationRequestID = InsertVacationRequest(itemVacationRequests, payrollConnectionString);
                       
                        foreach (VacationsRequestsSignatureModel itemSign in vacationSignatureRequests)
                        {
                            itemSign.LinkSerial = (int)itemVacationRequests.Serial;
                            itemSign.MDT = DateTime.Now;
                            // Affected-row counts are summed, so a request with three signatures
                            // normally gives 1 + 3 = 4.
                            vacationRequestID += InsertVacationsRequestsSignature(itemSign, payrollConnectionString);
                        }
                        // Transaction-table changes and Complete happen only if something was
                        // written; otherwise the scope rolls back on dispose.
                        if (vacationRequestID > 0)
                        {
                            MangeEmployeeTransaction(payrollConnectionString, isWebTransaction, itemVacationRequests,
                                itemTranstModel, addMissionTransaction, maxVacationSerial);
                            scope.Complete();

                        }
                    }



                }
                // Runs for every fetched request, whether it was inserted now or already matched a
                // payroll row.
                DapperDataLayer.Execute(branchConnectionString, string.Format("update  WF_VacationRequest set  IsSynced =1 where VacationRequestId={0}", itemVacationRequests.WebLinkSerial));
            }

        }
      

        /// <summary>
        /// Applies the payroll transaction side effects of a synced vacation request; cancels and
        /// new requests take separate branches.
        /// </summary>
        private void MangeEmployeeTransaction(string payrollConnectionString, bool isWebTransaction, VacationRequestModel vacationRequest, TransactionsModel trans, bool addMissionTransaction, double maxSerial)
        {
            if (vacationRequest.MainType == 1 && vacationRequest.CancelRequestNumber > 0 )
                {
                // Points the original payroll request, found by its WebLinkSerial, at the new
                // cancel request's serial.
                string updatesql = string.Format("update dbo.VacationRequest  set CalcelLink={0} where  WebLinkSerial={1} ", maxSerial, vacationRequest.CancelRequestNumber);
                DapperDataLayer.Execute(payrollConnectionString, updatesql);

                string deletesql = string.Empty;
                // The config flag chooses between WebTransactions and Transactions. Only rows for
                // this employee and the cancelled request that were added by 'Web VacationRequest'
                // are removed.
                if (isWebTransaction)
                {
                    deletesql = string.Format("Delete from dbo.WebTransactions where EmployeeCode={0} ", vacationRequest.EmployeeCode) +
                                           string.Format(" and WebLinkSerial={0} and AddBy='Web VacationRequest' ", vacationRequest.CancelRequestNumber);
                }
                else
                {
                    deletesql = string.Format("Delete from dbo.Transactions where EmployeeCode={0} ", vacationRequest.EmployeeCode) +
                                            string.Format(" and WebLinkSerial={0} and AddBy='Web VacationRequest' ", vacationRequest.CancelRequestNumber);
                }
                DapperDataLayer.Execute(payrollConnectionString, deletesql);

                return;
            }

            // New requests get a mission amount only when the caller found the previous period
            // closed and prepared trans.
            if (vacationRequest.MainType == 0 && addMissionTransaction)
            {
                TransactionsModel itemTransaction = trans;
                AddMissionAmountToTransaction(vacationRequest, payrollConnectionString, itemTransaction, isWebTransaction);
            }
        }

        /// <summary>
        /// Fills BandCode and Amount for a mission transaction from the branch database. The amount
        /// is looked up by mission place and the employee's level; any missing row leaves the value
        /// at 0 through FirstOrDefault.
        /// </summary>
        private static void PrepareEmployeeTransaction(string branchConnectionString, VacationRequestModel vacationRequest, TransactionsModel trans)
        {
            using (IDbConnection dbsource = new SqlConnection(branchConnectionString))
            {
                trans.BandCode = dbsource.Query<int>("SELECT  isnull(BandCode,0) from dbo.WF_MissionPlace where [MissionPlaceCode]=@MissionPlaceCode", new { MissionPlaceCode = vacationRequest.MissionPlaceCode }).FirstOrDefault();
                int employeelevelCode = dbsource.Query<int>("SELECT  [LevelCode] from dbo.Employees where [EmployeeCode]=@EmployeeCode", new { EmployeeCode = vacationRequest.EmployeeCode }).FirstOrDefault();
                trans.Amount = dbsource.Query<int>("SELECT  [Amount] from dbo.WF_MissionPlaceLevel where [MissionPlaceCode]=@MissionPlaceCode and [LevelCode]=@LevelCode",
                  new { MissionPlaceCode = vacationRequest.MissionPlaceCode, LevelCode = employeelevelCode }).FirstOrDefault();
            }
        }

        /// <summary>
        /// Inserts one signature row into payroll and returns the affected-row count. Parameters
        /// bind by property name from itemSign.
        /// </summary>
        public int InsertVacationsRequestsSignature(VacationsRequestsSignatureModel itemSign, string payrollConnectionString)
        {



            string query = @"INSERT INTO [dbo].[VacationsRequestsSignatures]
    ([LinkSerial], [SignerNumber], [UserName], [UserFullName], [UserArabic_Name],
     [Approved], [SignDate], [SignTime], [SignComment], [Turn], [SignDatehijri], [MDT])
VALUES
    (@LinkSerial, @SignerNumber, @UserName, @UserFullName, @UserArabic_Name,
     @Approved, @SignDate, @SignTime, @SignComment, @Turn, @SignDatehijri, @MDT)";

            using (var connection = new SqlConnection(payrollConnectionString))
            {
                return connection.Execute(query, itemSign);

            }
        }
        /// <summary>
        /// Inserts one payroll VacationRequest from the model and returns the affected-row count.
        /// Columns the sync loop does not set, such as the bus ticket fields, take whatever the
        /// model already holds.
        /// </summary>
        public int InsertVacationRequest(VacationRequestModel vacationRequest, string payrollConnectionString)
        {

        

            string query = @"
        INSERT INTO [dbo].[VacationRequest]
        (
            [Serial], [EmployeeCode], [VacationCode], [FromDate], [ToDate],
            [DaysCount], [Comment], [AddBy], [AddDate], [ToUserNameSigner],
            [Approved1], [Approved1UserFullName], [Approved1Date], [Approved1Comment],
            [Approved2], [Approved2UserFullName], [Approved2Date], [Approved2Comment],
            [MainType], [BusTicketFrom], [BusTicketTo], [Status], [BusDirectionCode],
            [CalcelLink], [CancelRequestNumber], [LeaveTransactionSerial],
            [CurrentBalance], [NewBalance], [FromDateHijri], [ToDateHijri],
            [AddDateHijri], [Approved1DateHijri], [Approved2DateHijri],
            [ReplacementEmployeeCode], [RequesStatus], [TrackCode], [StepNumber],
            [SalaryAdvanceRequired], [AirTicketRequired], [Canceled], [UnitNumber], [MDT],[WebLinkSerial]
        )
        VALUES
        (
            @Serial, @EmployeeCode, @VacationCode, @FromDate, @ToDate,
            @DaysCount, @Comment, @AddBy, @AddDate, @ToUserNameSigner,
            @Approved1, @Approved1UserFullName, @Approved1Date, @Approved1Comment,
            @Approved2, @Approved2UserFullName, @Approved2Date, @Approved2Comment,
            @MainType, @BusTicketFrom, @BusTicketTo, @Status, @BusDirectionCode,
            @CalcelLink, @CancelRequestNumber, @LeaveTransactionSerial,
            @CurrentBalance, @NewBalance, @FromDateHijri, @ToDateHijri,
            @AddDateHijri, @Approved1DateHijri, @Approved2DateHijri,
            @ReplacementEmployeeCode, @RequesStatus, @TrackCode, @StepNumber,
            @SalaryAdvanceRequired, @AirTicketRequired, @Canceled, @UnitNumber, @MDT,@WebLinkSerial
        )";

            // A new connection per call; with default connection-string settings, SqlConnection
            // enlists in the caller's ambient TransactionScope.
            using (var connection = new SqlConnection(payrollConnectionString))
            {
                return connection.Execute(query, vacationRequest);

            }
        }
    }
}
