/*
 * Copies department-approved workflow requests into the payroll database. SyncRequestWithPayRoll
 * is the entry point: it hands the request type to SyncWithPayRoll, which routes it to a per-type
 * sync method, and it logs any exception to WF_SyncLogException in the workflow database. The sync
 * methods shown here read rows that have DepartmentApproval=1 and IsSynced=0, optionally narrowed
 * to one id. For each row they open a TransactionScope, write to payroll over a SqlConnection, and
 * commit only when rows were written. Only after a commit do they flag the source row as synced.
 * The ref id parameter is overwritten with each row's id as the loop proceeds.
 */
using Dapper;
using DAL.Workflow.ApplicationContext;
using DALTATO.Dapper;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Transactions;

namespace DAL.Workflow.Repositories
{
    public partial class SyncWithPayRollRepo : ISyncWithPayRollRepo, IDisposable
    {
        /// <summary>
        /// Pushes pending resignation requests into payroll. With resignationRequestId &gt; 0 only
        /// that request is read; with 0 or less every pending one is. On return the ref parameter
        /// holds the code of the last request the loop reached, and SyncWithPayRoll passes that
        /// value back to its caller.
        /// </summary>
        public void SyncResignationRequestWithPayRoll(string connectionString, string payrollConnectionString, ref long resignationRequestId)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("SELECT ResignationRequestCode,EmployeeCode,ResignationDate,ResignationDateHijri,Comment,ResignationCode,");
            sql.Append("TrackCode,DepartmentApproval,CancelRequestNumber,HRApproval,HRApprovalUserCode,HRApprovalDate,HRApprovalComment,HRApprovalDateHijri,CreatedBy,");
            sql.Append("CreationDate,CreationDateHijri,Closed,MainType,ModifiedBy,ModificationDate,ModificationDateHijri,PostingDate,PostingDateHijri,AttachementFilePath");
            sql.Append(" FROM dbo.WF_ResignationRequest");

            // The IsSynced flag is set at the end of each loop pass. A request that was not
            // committed to payroll therefore stays eligible for the next run.
            sql.Append(" WHERE DepartmentApproval=1 and IsSynced=0 ");

            if (resignationRequestId > 0)
            {
                // The id goes straight into the SQL text, e.g. 57 gives "and
                // ResignationRequestCode=57".
                sql.AppendLine($" and ResignationRequestCode={resignationRequestId} ");
            }

            List<ResignationRequestModel> _resignationRequests = DapperDataLayer.Query<ResignationRequestModel>(connectionString, sql.ToString()).ToList();

            // When nothing is pending, no config reads happen and no payroll connection is opened.
            if(_resignationRequests.Count == 0)
            {
                return;
            }

            // Both settings are read once before the loop and reused for every request.
            string query1 = " Select ConfigValue from ConfigParameter where configkey='" + Convert.ToString("AddOrganizationStructureFrom") + "'";

            // FirstOrDefault yields 0 when the key has no row. The value is passed unchanged to
            // UpdateorganizationStructure for every request.
            int AddOrganizationStructureFrom = DapperDataLayer.Query<int>(connectionString, query1.ToString()).FirstOrDefault();

            string query2 = " Select ConfigValue from ConfigParameter where configkey='" + Convert.ToString("WFStopSalary") + "'";

            // Convert.ToBoolean on a string accepts only True or False, in any letter case. A
            // missing row gives null and therefore false. Other text, such as 1, throws
            // FormatException, which ends the run and is logged by SyncRequestWithPayRoll.
            bool WFStopSalary = Convert.ToBoolean(DapperDataLayer.Query<string>(connectionString, query2.ToString()).FirstOrDefault());


            foreach (ResignationRequestModel _resignationRequest in _resignationRequests)
            {
                // Result adds up the affected-row counts from every payroll write for this request
                // and decides whether the transaction commits.
                int Result = 0;

                // Overwrites the caller's id with the current request, so after the loop it names
                // the last request processed.
                resignationRequestId = _resignationRequest.ResignationRequestCode;

                // The replacement structures for this resignation are read from the workflow
                // database outside the transaction. UpdateorganizationStructure applies them to
                // payroll later.
                string query = string.Format(" Select * from WF_ReplacementOrganizationStructures where RequestTypeCode ={0} and RequestCode={1}",
                    (int)RequestTypeEnum.ResignationRequest, resignationRequestId);

                var _replacementOrganizationStructures = DapperDataLayer.Query<ReplacementOrganizationStructureModel>(connectionString, query.ToString()).ToList();

                // لانهم يرمزون في قاعدة بايروول بالارقام Names يتم استدعاء 
                _resignationRequest.CreatedByUserName = DapperDataLayer.Query<string>(connectionString, string.Format("SELECT  UserName from dbo.SecurityUser where SecurityUserCode={0}", _resignationRequest.CreatedBy)).FirstOrDefault();
                // When ModifiedBy is null the lookup is skipped, and ModifiedByUserName keeps its
                // default value, which SaveResignationRequest still inserts.
                if (_resignationRequest.ModifiedBy != null)
                {
                    _resignationRequest.ModifiedByUserName = DapperDataLayer.Query<string>(connectionString, string.Format("SELECT  UserName from dbo.SecurityUser where SecurityUserCode={0}", _resignationRequest.ModifiedBy)).FirstOrDefault();
                }

                // Aliases rename the signature columns to the payroll names, e.g. StepNumber
                // becomes SignerNumber and ResignationRequestCode becomes LinkSerial, so each row
                // binds directly to the INSERT parameters below. The LEFT JOIN keeps signatures
                // whose user has no SecurityUser row, with null names.
                StringBuilder q = new StringBuilder();
                q.Append("SELECT ResignationRequestCode AS LinkSerial,StepNumber AS SignerNumber,SecurityUser.UserName AS UserName,");
                q.Append("SecurityUser.Name AS UserFullName,SecurityUser.Arabic_Name AS UserArabic_Name,Approved,SignatureDate AS SignDate,");
                q.Append("Turn,SignatureDateHijri AS SignDatehijri,SignatureTime AS SignTime,SignatureComment AS SignComment");
                q.Append(" FROM dbo.WF_ResignationRequestSignature");
                q.Append(" LEFT JOIN SecurityUser ON SecurityUser.SecurityUserCode=WF_ResignationRequestSignature.UserCode");
                q.Append($" WHERE ResignationRequestCode={_resignationRequest.ResignationRequestCode}");

                string queryAfter = q.ToString();

                List<ResignationRequestsSignatureModel> _resignationRequestsSignature = DapperDataLayer.Query<ResignationRequestsSignatureModel>(connectionString, queryAfter).ToList();

                // The scope spans every payroll write for this one request. A SqlConnection opened
                // inside it enlists by default, so the request row, signatures, stop-salary update
                // and structure update commit together or not at all.
                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                {

                    using (IDbConnection db = new SqlConnection(payrollConnectionString))
                    {

                        // A payroll resignation with the same EmployeeCode and ResignationDate
                        // counts as already present. In that case nothing is written, Result stays
                        // 0 and the scope is left without committing.
                        if (db.Query<int>("SELECT  EmployeeCode from dbo.WF_ResignationRequest where EmployeeCode=@EmployeeCode and ResignationDate=@ResignationDate ", new { _resignationRequest.EmployeeCode, _resignationRequest.ResignationDate }).Count() == 0)
                        {
                            // Apostrophes in the comment are replaced with backticks before
                            // insert; a null comment stays null.
                            _resignationRequest.Comment = _resignationRequest.Comment?.Replace("'", "`");


                            // Closed is forced to false in payroll whatever its workflow value,
                            // and MDT is stamped with local time.
                            _resignationRequest.Closed = false;
                            _resignationRequest.MDT = DateTime.Now;


                            // Result starts from the insert's row count, normally 1, and each
                            // later step adds to it.
                            Result = SaveResignationRequest(_resignationRequest, db);

                            #region save sign 

                            // Each signature becomes one ResignationRequestsSignatures row. With
                            // three signatures and one request row, Result reaches 4 before the
                            // optional steps.
                            foreach (ResignationRequestsSignatureModel sign in _resignationRequestsSignature)
                            {
                                sign.MDT = DateTime.Now;

                                StringBuilder sb = new StringBuilder();
                                sb.Append("INSERT INTO dbo.ResignationRequestsSignatures ");
                                sb.Append("(LinkSerial,SignerNumber,UserName,UserFullName,UserArabic_Name,Approved,Turn,SignDate,");
                                sb.Append("SignDateHijri,SignTime,SignComment) ");
                                sb.Append("VALUES(@LinkSerial,@SignerNumber,@UserName,@UserFullName,@UserArabic_Name,@Approved,@Turn,@SignDate,");
                                sb.Append("@SignDateHijri,@SignTime,@SignComment)");

                                Result += db.Execute(sb.ToString(), sign);
                            }

                            #endregion

                            // The employee's salary is flagged as stopped, with a fixed reason
                            // text, only when the WFStopSalary setting is true.
                            if (WFStopSalary)
                            {
                                string sqlQuery = "Update dbo.Employees  set StopSalary=1,StopSalaryReason='Resignation Request' where EmployeeCode=@EmployeeCode ";

                                Result = Result + db.Execute(sqlQuery, new { _resignationRequest.EmployeeCode });
                            }


                            // The organization-structure update runs last, inside the same
                            // transaction, and its count is added to Result too.
                            Result = Result + UpdateorganizationStructure(_replacementOrganizationStructures, AddOrganizationStructureFrom, db);
                        }

                    }

                    // With nothing written the loop moves on. The using block disposes the scope
                    // without Complete, so nothing commits and IsSynced stays 0 for this request.
                    if (Result == 0)
                        continue;

                    scope.Complete();
                }

                // Reached only after the scope has been completed and disposed, that is, after
                // payroll committed. This update is a separate write to the workflow database,
                // outside that transaction.
                DapperDataLayer.Execute(connectionString, string.Format("update WF_ResignationRequest set  IsSynced =1 where ResignationRequestCode={0}", _resignationRequest.ResignationRequestCode));

            }

        }
        private static int SaveResignationRequest(ResignationRequestModel resignationRequest, IDbConnection db)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("INSERT INTO dbo.WF_ResignationRequest ");
            sql.Append("(ResignationRequestCode,EmployeeCode,ResignationDate,ResignationDateHijri,Comment,ResignationCode,TrackCode,DepartmentApproval,");
            sql.Append("CancelRequestNumber,CreatedByUserName,CreatedBy,CreationDate,CreationDateHijri,Closed,MainType,ModifiedByUserName,ModificationDate,");
            sql.Append("ModificationDateHijri,PostingDate,PostingDateHijri,AttachementFilePath) ");

            sql.Append("VALUES(@ResignationRequestCode,@EmployeeCode,@ResignationDate,@ResignationDateHijri,@Comment,@ResignationCode,@TrackCode,@DepartmentApproval,");
            sql.Append("@CancelRequestNumber,@CreatedByUserName,@CreatedBy,@CreationDate,@CreationDateHijri,@Closed,@MainType,@ModifiedByUserName,@ModificationDate,");
            sql.Append("@ModificationDateHijri,@PostingDate,@PostingDateHijri,@AttachementFilePath)");

            return db.Execute(sql.ToString(), resignationRequest);
        }


        /// <summary>
        /// Overtime sync used when the WFOvertimeTable setting is not "1". It reads pending rows
        /// from WF_OverTimeSymphonyRequest, maps each into the payroll OverTimeRequests shape, and
        /// inserts those whose Serial is not yet in payroll. Unlike the normal overtime path it
        /// takes no mainType.
        /// </summary>
        public void SyncOverTimeSymphonyRequestWithPayRoll(string connectionString, string payrollConnectionString, ref long overTimeRequestId)
        {
            StringBuilder sql = new StringBuilder();

            // ISNULL turns a missing EmployeeId into 0 in SQL; the mapping below applies the same
            // default again.
            sql.Append("SELECT OverTimeRequestId, ISNULL(EmployeeId, 0) EmployeeId, RecordAddBy, RecordAddDate, ");
            sql.Append("DepartmentApproval, HRApproval, HRApprovalUserId, HRApprovalDate, HRApprovalComment, ");
            sql.Append("RequesStatus, CancelRequestNumber, AddDateHijri, HRApprovalDateHijri, TrackCode, ");
            sql.Append("RequestReason, RequestDate, MinutesCount, RecordLastChangeBy, RecordChangeDate, Closed, ");
            sql.Append("RequestDateHijri, PYear, Period, MainType, TimeFrom, TimeTo, OvertimeTypeCode, ");
            sql.Append("MinutesCountAfterFactor, Cost, HoursCountAfterFactor, SectionCode, SectionCodeRequest ");
            sql.Append("FROM dbo.WF_OverTimeSymphonyRequest ");

            sql.Append(" WHERE DepartmentApproval=1 and IsSynced=0 ");

            if (overTimeRequestId > 0)
            {
                sql.AppendLine($" and OverTimeRequestId={overTimeRequestId} ");
            }


            List<OverTimeSymphonyRequestModel> _overTimeSymphonyRequests = DapperDataLayer.Query<OverTimeSymphonyRequestModel>(connectionString, sql.ToString()).ToList();

            if (_overTimeSymphonyRequests.Count == 0)
                return;

            // The workflow id is reused as the payroll Serial, so the duplicate check below
            // matches on the workflow id; both are narrowed from long to int. Approved2 is fixed
            // at 0, RequestDate loses its time part, and times keep their first five characters,
            // e.g. a time rendering as 08:30:00 becomes 08:30. Properties not set here keep their
            // defaults and are still inserted.
            var _overTimeRequests = _overTimeSymphonyRequests.Select(s => new OverTimeRequestModel()
            {
                Serial = (int)s.OverTimeRequestId,
                OverTimeRequestId = (int)s.OverTimeRequestId,
                EmployeeCode = s.EmployeeId ?? 0,
                RequestDate = s.RequestDate.Date,
                MinutesCount = s.MinutesCount,
                RequesStatus = s.RequesStatus,
                RequestDateHijri = s.RequestDateHijri,
                Approved1 = s.DepartmentApproval,
                Approved2 = 0,
                Approved2Comment = s.HRApprovalComment,
                Approved2Date = s.HRApprovalDate,
                RecordChangeDate = s.RecordChangeDate,
                RecordAddDate = s.RecordAddDate,
                RequestReason = s.RequestReason != null ? s.RequestReason.Replace("'", "`") : "",
                TimeFrom = s.TimeFrom != null ? s.TimeFrom.ToString().Substring(0, 5) : string.Empty,
                TimeTo = s.TimeTo != null ? s.TimeTo.ToString().Substring(0, 5) : string.Empty,
                OvertimeTypeCode = s.OvertimeTypeCode,
                MinutesCountAfterFactor = s.MinutesCountAfterFactor,
                Cost = s.Cost,
                HoursCountAfterFactor = s.HoursCountAfterFactor,
                SectionCode = s.SectionCode,
                SectionCodeRequest = s.SectionCodeRequest

            }).ToList();

            foreach (var _overTimeRequest in _overTimeRequests)
            {
                int Result = 0;
                overTimeRequestId = _overTimeRequest.OverTimeRequestId;

                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    using (IDbConnection db = new SqlConnection(payrollConnectionString))// Payroll
                    {
                        // An existing payroll row with this Serial leaves Result at 0. The request
                        // is then neither committed nor flagged as synced, and it is read again on
                        // the next run.
                        int count = db.Query<int>("SELECT  Serial from dbo.OverTimeRequests where Serial=@serial  ", new { serial = _overTimeRequest.Serial }).Count();

                        if (count == 0)
                        {
                            Result = SaveOverTimeSymphonyRequest(_overTimeRequest, db);
                        }

                    }

                    if (Result == 0)
                        continue;

                    scope.Complete();
                }

                // Reached only after the payroll insert committed, as a separate write to the
                // workflow database.
                DapperDataLayer.Execute(connectionString, string.Format("update WF_OverTimeSymphonyRequest set  IsSynced =1 where OverTimeRequestId={0}", _overTimeRequest.OverTimeRequestId));

            }

        }
        /// <summary>
        /// Inserts one OverTimeRequests row. StepNumber, TrackCode, Approved1UserFullName and the
        /// other columns the mapping leaves unset are bound from the model's default values.
        /// </summary>
        private static int SaveOverTimeSymphonyRequest(OverTimeRequestModel overTimeRequest, IDbConnection db)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("INSERT INTO dbo.OverTimeRequests ");
            sql.Append("(Serial, EmployeeCode, RequestDate, RequestDateHijri, RequestReason, MinutesCount, RequesStatus, StepNumber, ");
            sql.Append("TrackCode, RecordAddBy, RecordAddDate, RecordLastChangeBy, RecordChangeDate, AddDateHijri, Approved1, ");
            sql.Append("Approved1UserFullName, Approved1Date, Approved1DateHijri, Approved1Comment, Approved2, Approved2UserFullName, ");
            sql.Append("Approved2Date, Approved2DateHijri, Approved2Comment, TimeFrom, TimeTo, OvertimeTypeCode, MinutesCountAfterFactor, ");
            sql.Append("Cost, HoursCountAfterFactor, SectionCode, SectionCodeRequest) ");

            sql.Append("VALUES (@Serial, @EmployeeCode, @RequestDate, @RequestDateHijri, @RequestReason, @MinutesCount, @RequesStatus, @StepNumber, ");
            sql.Append("@TrackCode, @RecordAddBy, @RecordAddDate, @RecordLastChangeBy, @RecordChangeDate, @AddDateHijri, @Approved1, ");
            sql.Append("@Approved1UserFullName, @Approved1Date, @Approved1DateHijri, @Approved1Comment, @Approved2, @Approved2UserFullName, ");
            sql.Append("@Approved2Date, @Approved2DateHijri, @Approved2Comment, @TimeFrom, @TimeTo, @OvertimeTypeCode, @MinutesCountAfterFactor, ");
            sql.Append("@Cost, @HoursCountAfterFactor, @SectionCode, @SectionCodeRequest)");

            return db.Execute(sql.ToString(), overTimeRequest);
        }

        /// <summary>
        /// From here on the repository owns the context passed in, and Dispose releases it.
        /// </summary>
        public SyncWithPayRollRepo(WorkflowContext context)
        {
            _context = context;
        }
        /// <summary>
        /// Public dispose path; it passes true so the context is released.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the context only when called with disposing true. Setting the field to null
        /// afterwards makes a second Dispose call return early.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }

            if (_context == null)
            {
                return;
            }

            _context.Dispose();
            _context = null;
        }

        #region Working After Inserting In Master Request


        /// <summary>
        /// Catches every exception from the sync and writes its message, the request type and the
        /// id to WF_SyncLogException. The log records the id as passed in, because the assignment
        /// from SyncWithPayRoll's return value does not happen when it throws. Ids assigned deeper
        /// down through ref stay local to SyncWithPayRoll.
        /// </summary>
        public void SyncRequestWithPayRoll(int requestType, string connectionString, string payrollConnectionString, byte mainType, long requestId = 0)
        {
            try
            {
                requestId = SyncWithPayRoll(requestType, connectionString, payrollConnectionString, mainType, requestId);
            }
            catch (Exception ex)
            {
                SyncLogException syncLogException = new SyncLogException()
                {
                    Exception = ex.Message.ToString(),
                    RequestTypeCode = requestType,
                    RequestId = requestId,
                    CreationDate = DateTime.Now
                };
                SaveSyncLogException(syncLogException, connectionString);
            }
        }

        /// <summary>
        /// Routes a request type to its sync method and returns the id as it stands afterwards; for
        /// the ref-based methods that is whatever they last assigned. A request type with no case
        /// does nothing and returns the id unchanged.
        /// </summary>
        public long SyncWithPayRoll(int requestType, string connectionString, string payrollConnectionString, byte mainType, long requestId)
        {
            switch (requestType)
            {
                case (int)RequestTypeEnum.HrBeginningBalanceRequest:

                    // Beginning-balance requests are handled only for a specific id: mainType 0
                    // saves the budget and 1 cancels it. Any other mainType, or an id of 0, does
                    // nothing.
                    if (mainType == 0 && requestId > 0)
                    {
                        SaveBudgetRequest(requestId, connectionString, payrollConnectionString);
                    }
                    else if (mainType == 1 && requestId > 0)
                    {
                        CancelBudgetRequest(requestId, connectionString, payrollConnectionString);
                    }

                    break;
                case (int)RequestTypeEnum.BackToWorkRequest:

                    this.SaveBackToWorkRequest(connectionString, payrollConnectionString, mainType, ref requestId);
                    break;

                case (int)RequestTypeEnum.SocialCareRequest:

                    this.SaveSocialCareRequest(connectionString, payrollConnectionString, mainType, ref requestId);
                    break;
                case (int)RequestTypeEnum.AssignmentRequest:

                    this.SaveAssignmentRequest(connectionString, payrollConnectionString, mainType, ref requestId);

                    break;
                case (int)RequestTypeEnum.TransferRequest:

                    this.SaveTransferRequest(connectionString, payrollConnectionString, mainType, ref requestId);

                    break;
                case (int)RequestTypeEnum.MonthlyEffectsRequest:

                    this.SaveMonthlyEffectsRequest(connectionString, payrollConnectionString, mainType, ref requestId);

                    break;
                case (int)RequestTypeEnum.TimeSheetRequest:

                    SaveTimeSheetRequest(connectionString, payrollConnectionString, mainType, ref requestId);

                    break;
                case (int)RequestTypeEnum.BonusRequest:

                    // Both bonus syncs run in order with the same ref id, so the appraisal-based
                    // one receives whatever id the first leaves behind.
                    this.SaveBonusRequestRequest(connectionString, payrollConnectionString, mainType, ref requestId);
                    // by appraisal

                    this.SaveBonusRequestRequestFromAppraisal(connectionString, payrollConnectionString, mainType, ref requestId);

                    break;
                case (int)RequestTypeEnum.ChangeEmployeeDataRequest:

                    this.SaveChangeEmployeeDataRequest(connectionString, payrollConnectionString, mainType, ref requestId);

                    break;
                case (int)RequestTypeEnum.RenewContractRequest:

                    this.SaveRenewContractRequest(connectionString, payrollConnectionString, mainType, ref requestId);

                    break;
                case (int)RequestTypeEnum.NewJobRequest:

                    this.SaveNewJobRequest(connectionString, payrollConnectionString, mainType, ref requestId);

                    break;
                case (int)RequestTypeEnum.RehireEmployeeRequest:

                    this.SaveRehireEmployeeRequest(connectionString, payrollConnectionString, mainType, ref requestId);

                    break;
                case (int)RequestTypeEnum.PermissionRequest:


                    this.SyncPermissionRequestWithPayRoll(connectionString, payrollConnectionString, mainType, ref requestId);

                    break;
                case (int)RequestTypeEnum.VacationRequest:



                    this.SyncVacationRequestWithPayRoll(connectionString, payrollConnectionString, mainType, ref requestId);


                    break;

                case (int)RequestTypeEnum.OverTimeRequest:

                    #region WFOvertimeTable 

                    // Read on every overtime call, so the table choice follows the current
                    // setting.
                    string query = " Select ConfigValue from ConfigParameter where configkey='" + Convert.ToString("WFOvertimeTable") + "'";

                    var isWFOverTimeTable = DapperDataLayer.Query<string>(connectionString, query.ToString()).FirstOrDefault();

                    #endregion

                    // Only the exact text "1" selects the normal overtime sync. A missing setting
                    // (null) or any other value selects the Symphony variant.
                    if (isWFOverTimeTable == "1") // Normal OverTime
                        this.SyncOverTimeRequestWithPayRoll(connectionString, payrollConnectionString, mainType, ref requestId);
                    else // OverTime For Symphony
                        this.SyncOverTimeSymphonyRequestWithPayRoll(connectionString, payrollConnectionString, ref requestId);

                    break;
                case (int)RequestTypeEnum.FinalOverTimeRequest:

                    this.SyncOverTimeFinalRequestWithPayRoll(connectionString, payrollConnectionString, mainType, ref requestId);

                    break;
                case (int)RequestTypeEnum.FingerPrintRequest:

                    this.SyncFingerPrintRequestWithPayRoll(connectionString, payrollConnectionString, ref requestId);

                    break;
                case (int)RequestTypeEnum.HourlyCompensationRequest:

                    this.SyncCompensationRequestWithPayRoll(connectionString, payrollConnectionString, ref requestId);

                    break;
                case (int)RequestTypeEnum.HourlyCompensationFinalRequest:

                    this.SyncCompensationFinalRequestWithPayRoll(connectionString, payrollConnectionString, ref requestId);

                    break;
                case (int)RequestTypeEnum.AmalLoanRequest:

                    this.SyncLoanRequestWithPayRoll(connectionString, payrollConnectionString, ref requestId);

                    break;
                case (int)RequestTypeEnum.PenaltyRequest:

                    this.SyncPenaltyRequestWithPayRoll(connectionString, payrollConnectionString, ref requestId);

                    break;
                case (int)RequestTypeEnum.PromotionRequest:

                    this.SyncPromotionRequestWithPayRoll(connectionString, payrollConnectionString, ref requestId);

                    break;
                case (int)RequestTypeEnum.AirTicketRequest:

                    this.SyncAirTicketRequestWithPayRoll(connectionString, payrollConnectionString, ref requestId);

                    break;
                case (int)RequestTypeEnum.NewHireRequest:

                    this.SyncNewHireRequestWithPayRoll(connectionString, payrollConnectionString, ref requestId);

                    break;

                case (int)RequestTypeEnum.ResignationRequest:

                    this.SyncResignationRequestWithPayRoll(connectionString, payrollConnectionString, ref requestId);

                    break;
                case (int)RequestTypeEnum.HealthCertificateRequest:

                    this.SyncHealthCertificateRequestWithPayRoll(connectionString, payrollConnectionString, mainType, ref requestId);

                    break;
            }

            return requestId;
        }

        /// <summary>
        /// Writes the log row to the workflow database given by connectionString, not to payroll,
        /// on its own connection.
        /// </summary>
        private void SaveSyncLogException(SyncLogException syncLogException, string connectionString)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("INSERT INTO dbo.WF_SyncLogException");
            sql.AppendLine("    (RequestTypeCode, RequestId, Exception, CreationDate)");
            sql.AppendLine("VALUES");
            sql.AppendLine("    (@RequestTypeCode, @RequestId, @Exception, @CreationDate)");

            using (IDbConnection db = new SqlConnection(connectionString))
            {
                db.Execute(sql.ToString(), syncLogException);
            }
        }

        /// <summary>
        /// Creates payroll positions and budget entries from new-job requests. Only MainType Add is
        /// handled; other main types return at once.
        /// </summary>
        private void SaveNewJobRequest(string connectionString, string payrollConnectionString, byte mainType, ref long requestId)
        {
            if (mainType != (int)MainTypeEnum.Add)
            {
                // NOT Add Request
                return;
            }

            StringBuilder sql = new StringBuilder();
            sql.AppendLine(" SELECT WF_MasterRequests.MasterRequestCode,LevelCode,Name,Arabic_Name,SectionCode,EmployeeGradeCode ");
            sql.AppendLine(" FROM dbo.WF_MasterRequests   ");
            sql.AppendLine(" inner join WF_NewJobRequest on WF_newJobRequest.MasterRequestCode=WF_MasterRequests.MasterRequestCode ");
            // Besides the approval and IsSynced filters, a request is skipped when it is canceled
            // or has a cancel request number. Canceled null counts as not canceled.
            sql.AppendLine("  where  DepartmentApproval=1  and MainType=0 and WF_MasterRequests.IsSynced=0 and  (Canceled is null or Canceled=0)");
            sql.AppendLine($"  and CancelRequestNumber is null and WF_MasterRequests.RequestTypeCode={(int)RequestTypeEnum.NewJobRequest} ");

            if (requestId > 0)
            {
                sql.AppendLine($" and WF_MasterRequests.MasterRequestCode={requestId} ");
            }

            List<NewJobRequestModel> _newJobRequests = DapperDataLayer.Query<NewJobRequestModel>(connectionString, sql.ToString()).ToList();

            if (_newJobRequests.Count == 0)
                return;

            foreach (NewJobRequestModel _newJobRequest in _newJobRequests)
            {
                requestId = _newJobRequest.MasterRequestCode;
                int Result = 0;

                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                {

                    using (IDbConnection db = new SqlConnection(payrollConnectionString))
                    {
                        // Positions are matched by Name, so a job whose name already exists in
                        // payroll gets no new position row.
                        if (db.Query<int>(" SELECT PositionCode from dbo.Positions where [Name]=@Name ", new { _newJobRequest.Name }).Count() == 0)
                        {
                            // The new code is the largest PositionCode read as a number, plus one.
                            // For example, codes "7", "41" and "9" give 42, stored back as the
                            // text "42". A code that does not convert to int makes the SQL fail.
                            int positionCode = db.Query<int>("SELECT  max(convert(int, PositionCode)) from dbo.Positions ").FirstOrDefault();
                            positionCode += 1;

                            _newJobRequest.PositionCode = positionCode.ToString();

                            _newJobRequest.MDT = DateTime.UtcNow;

                            StringBuilder sqlQuery = new StringBuilder();
                            sqlQuery.AppendLine(" INSERT INTO dbo.Positions ");
                            sqlQuery.AppendLine(" (PositionCode,Name,Arabic_Name,LevelCode,GradeCode,MDT) ");
                            sqlQuery.AppendLine(" VALUES(@PositionCode,@Name,@Arabic_Name,@LevelCode,@EmployeeGradeCode,@MDT) ");

                            Result = db.Execute(sqlQuery.ToString(), _newJobRequest);
                        }

                        // A budget row is added only when the request has a section and no Budget
                        // row already pairs this PositionCode with that section.
                        if (!string.IsNullOrEmpty(_newJobRequest.SectionCode))
                        {
                            int findBudget = db.Query<int>(" SELECT PositionCode from dbo.Budget where [PositionCode]=@PositionCode and SectionCode=@SectionCode  ", new { _newJobRequest.PositionCode, SectionCode = _newJobRequest.SectionCode ?? "0" }).Count();

                            if (findBudget == 0)
                            {
                                var parameters = new
                                {
                                    PositionCode = _newJobRequest.PositionCode,
                                    SectionCode = _newJobRequest.SectionCode,
                                    MDT = DateTime.UtcNow
                                };

                                // Adds to Result, so a request that only needed a budget row still
                                // commits.
                                Result += db.Execute("INSERT INTO dbo.Budget (PositionCode, SectionCode, MDT) VALUES (@PositionCode, @SectionCode, @MDT)", parameters);
                            }
                        }
                    }

                    // If nothing was inserted, the scope is left uncommitted and the request
                    // unflagged, so it is read again on the next run.
                    if (Result == 0)
                        continue;

                    scope.Complete();
                }

                // Called only after the scope completed, so only requests that wrote to payroll
                // reach this step.
                UpdateMasterRequestIsSync(connectionString, _newJobRequest.MasterRequestCode);

            }
        }

        #endregion

    }
}
