/*
 * Copies approved workflow requests into a payroll database and keeps the two databases in step
 * through a per-request sync flag. The social-care and back-to-work methods read unsynced,
 * department-approved, uncancelled master requests of one request type from the workflow
 * connection. Each request is written to payroll inside its own TransactionScope, and only after
 * that scope is disposed does UpdateMasterRequestIsSync mark it synced on the workflow side. Both
 * methods take requestId by ref: a positive value narrows the query to that one request, and while
 * looping it is overwritten with the code of the request being processed. The budget methods
 * insert, overwrite or roll back per-position rows in BudgetAll, with BudgetHistory holding prior
 * values.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using Dapper;
using DALTATO.Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Transactions;
using DALTATO.ArchitectureBase;
using DALTATO.ExtensionMethods;
using DAL.Workflow.Entities.LeaveAllowanceRequests;

namespace DAL.Workflow.Repositories
{
    public partial class SyncWithPayRollRepo : ISyncWithPayRollRepo, IDisposable
    {
        #region  Call APis  
      

        /// <summary>
        /// Turns social-care requests (request type 65) into payroll loan requests with installment
        /// type 2. LoanAmount is computed in SQL as Cost*EmployeePercentage/100, so a cost of 1500
        /// at 40 percent gives 600.
        /// </summary>
        private void SaveSocialCareRequest(string connectionString, string payrollConnectionString, byte mainType, ref long requestId)
        {
            // Only main type 0 is handled; any other value leaves payroll untouched and requestId
            // unchanged.
            if (mainType != 0)
            {
                return;
            }
            var query = new StringBuilder();
            query.AppendLine(" SELECT WF_SocialCareRequest.MasterRequestCode,WF_MasterRequests.EmployeeCode,LoanInstallments as  NumberOfInstallments");
            query.AppendLine(" ,(Cost*EmployeePercentage/100) LoanAmount,RequestDate,RequestDateHijri,WF_MasterRequests.CreationDate");
            query.AppendLine(" , TrackCode,Notes RequestReason,BandCode LoanBandCode,CalculateNumber,WF_SocialCareRequest.[SocialCareTypeCode],Employees.LevelCode");
            query.AppendLine(" FROM dbo.WF_MasterRequests inner join WF_SocialCareRequest  ");
            query.AppendLine(" on WF_SocialCareRequest.MasterRequestCode=WF_MasterRequests.MasterRequestCode");
            query.AppendLine(" inner join WF_SocialCareTypes on WF_SocialCareTypes.SocialCareTypeCode=WF_SocialCareRequest.SocialCareTypeCode");
            query.AppendLine(" inner join Employees on WF_MasterRequests.EmployeeCode=Employees.EmployeeCode  ");
            query.AppendLine("  where  DepartmentApproval=1  and MainType=0 and WF_MasterRequests.IsSynced=0 and  (Canceled is null or Canceled=0)");
            query.AppendLine("  and CancelRequestNumber is null and WF_MasterRequests.RequestTypeCode=65 ");

            // A requestId of 0 or less selects every pending social-care request instead of one.
            if (requestId > 0)
            {
                query.AppendLine($" and WF_MasterRequests.MasterRequestCode={requestId} ");
            }

            var requests = DapperDataLayer.Query<SocialCareRequestModel>(connectionString, query.ToString()).ToList();
            // With no matching rows the method returns without opening any payroll connection.
            if (requests.Count == 0)
            {
                return;
            }
            // WebLinkSerial carries the workflow master request code, which links the payroll row
            // back to its request and is later used to set the sync flag. RequestStatusCode is
            // fixed at 2 for every converted request.
            var loanRequests = requests.Select(s =>
                   new LoanRequestModel
                   {
                       EmployeeCode = s.EmployeeCode,
                       RequestDate = s.RequestDate,
                       TrackCode = s.TrackCode,
                       RequestStatusCode = 2,
                       RequestDateHijri = s.RequestDateHijri,
                       LoanAmount = s.LoanAmount,
                       NumberOfInstallments = s.NumberOfInstallments,
                       RecordChangeDate = s.CreationDate,
                       RecordAddDate = s.RequestDate,
                       RequestReason = s.RequestReason,
                       WebLinkSerial = s.MasterRequestCode,
                       BandCode = s.LoanBandCode,
                       CalculateNumber = s.CalculateNumber,
                       SocialCareTypeCode = s.SocialCareTypeCode,
                       LevelCode = (int)s.LevelCode,
                   }).ToList();

            foreach (var mreq in loanRequests)
            {
                // The caller sees this value after the call, so it ends up holding the code of the
                // request reached last, or 0 when WebLinkSerial is null.
                requestId = mreq.WebLinkSerial ?? 0;

                int result = 0;
                // Each request gets its own scope, so a failure or skip on one request does not
                // undo the requests already committed.
                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                {

                    using (IDbConnection db = new SqlConnection(payrollConnectionString))
                    {
                        string qry = $"SELECT  Serial from dbo.LoansRequests where EmployeeCode=@EmployeeCode and RequestDate=@RequestDate and InstallmentTypeCode=2";
                        // A payroll loan row for the same employee and request date with
                        // installment type 2 counts as already copied; result then stays 0 and
                        // nothing is inserted.
                        if (db.Query<int>(qry, new { EmployeeCode = mreq.EmployeeCode, RequestDate = mreq.RequestDate }).Count() == 0)
                        {

                            // Rounds to three decimals, so 600.12345 is stored as 600.123; a null
                            // amount becomes 0.
                            mreq.LoanAmount = Math.Round(mreq.LoanAmount.GetValueOrDefault(), 3);

                            // The new serial is the current maximum plus one, and ISNULL makes the
                            // first serial 1 when the table is empty.
                            var fr = db.Query<int>("SELECT  isnull(Max(Serial),0) from dbo.LoansRequests ").FirstOrDefault();
                            mreq.Serial = fr + 1;
                            var sqlString = new StringBuilder();
                            sqlString.AppendLine(" INSERT INTO dbo.LoansRequests  (Serial,EmployeeCode,RequestDate,RequestDateHijri,RequestReason ");
                            sqlString.AppendLine(" ,LoanAmount,NumberOfInstallments,RequestStatusCode,StepNumber,TrackCode,RecordAddBy,RecordAddDate,RecordLastChangeBy");
                            sqlString.AppendLine(" ,RecordChangeDate,InstallmentLinkSerial,WebLinkSerial,MDT,BandCode,CalculateNumber,InstallmentTypeCode)  ");
                            sqlString.AppendLine(" VALUES(@Serial,@EmployeeCode,@RequestDate,@RequestDateHijri,@RequestReason,@LoanAmount,");
                            sqlString.AppendLine(" @NumberOfInstallments,@RequestStatusCode,@StepNumber,@TrackCode,@RecordAddBy,@RecordAddDate,");
                            // InstallmentLinkSerial is written as 0, MDT takes the server time,
                            // and InstallmentTypeCode is the literal 2 that the duplicate check
                            // above looks for.
                            sqlString.AppendLine("  @RecordLastChangeBy,@RecordChangeDate,0,@WebLinkSerial,GETDATE(),@BandCode,@CalculateNumber,2) ");

                            result = db.Execute(sqlString.ToString(), mreq);
                        }

                    }

                    // Leaving the scope without Complete rolls it back, and continue also skips
                    // the sync update, so the request stays unsynced and is selected again on the
                    // next run.
                    if (result == 0)
                    {
                        continue;
                    }
                    scope.Complete(); //if  not complete the query will return to last state  
                }
                // Runs after the payroll scope is disposed, so the sync flag is set only once the
                // payroll insert has been committed.
                UpdateMasterRequestIsSync(connectionString, mreq.WebLinkSerial ?? 0);
            }

        }
 
        /// <summary>
        /// Sets IsSynced to 1 for one master request in the workflow database; the code is an int,
        /// so it is placed directly in the statement text.
        /// </summary>
        private static void UpdateMasterRequestIsSync(string connectionString, int masterRequestCode)
        {
            DapperDataLayer.Execute
                (connectionString, $"update  WF_MasterRequests set  IsSynced =1 where   MasterRequestCode={masterRequestCode}");
        }

    

        /// <summary>
        /// Applies back-to-work requests (request type 49) to payroll by reactivating the employee
        /// and recording the status change. Like the social-care path, it handles only main type 0
        /// and updates requestId as it loops.
        /// </summary>
        private void SaveBackToWorkRequest(string connectionString, string payrollConnectionString, byte mainType, ref long requestId)
        {
            if (mainType != 0)
            {
                return;
            }
            var query = new StringBuilder();
            query.AppendLine(" SELECT WF_BackToWorkRequest.MasterRequestCode,EmployeeCode,BackToWorkDate ");
            query.AppendLine(" ,BackToWorkDateHijri,Notes,CreationDate");
            query.AppendLine(" FROM dbo.WF_MasterRequests inner join WF_BackToWorkRequest  ");
            query.AppendLine(" on WF_BackToWorkRequest.MasterRequestCode=WF_MasterRequests.MasterRequestCode");
            query.AppendLine("  where  DepartmentApproval=1  and MainType=0 and WF_MasterRequests.IsSynced=0 and  (Canceled is null or Canceled=0)");
            query.AppendLine("  and CancelRequestNumber is null and WF_MasterRequests.RequestTypeCode=49 ");

            if (requestId > 0)
            {
                query.AppendLine($" and WF_MasterRequests.MasterRequestCode={requestId} ");
            }

            var backToWorkRequests = DapperDataLayer.Query<BackToWorkRequestModel>(connectionString, query.ToString()).ToList();
            if (backToWorkRequests.Count == 0)
            {
                return;
            }
            foreach (var backToWorkRequest in backToWorkRequests)
            {
                // Exposes the current request code to the caller through the ref parameter.
                requestId = backToWorkRequest.MasterRequestCode;

                int result = 0;
                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                {

                    using (IDbConnection db = new SqlConnection(payrollConnectionString))
                    {
                        // Sets the employee's HRStatusCode to 1 and clears the resignation fields,
                        // writing ResignationCode 0 and a fixed ResignationDate literal.
                        var revertQuery = new StringBuilder();
                        revertQuery.AppendLine("update  Employees set  HRStatusCode =1,ResignationCode=0,ResignationDate='2112-12-12' ");
                        revertQuery.AppendLine("where   EmployeeCode=@EmployeeCode");
                        db.Execute(revertQuery.ToString(), new { EmployeeCode = backToWorkRequest.EmployeeCode });

                        // EmployeesExtend is matched on EmployeeExtendCode equal to the employee
                        // code; the return date becomes LastStartDate and the temporary
                        // resignation fields are cleared.
                        var revertQuery2 = new StringBuilder();
                        revertQuery2.AppendLine(" update  EmployeesExtend set  LastStartDate=@BackToWorkDate,TempResignationDateUse = 0, ");
                        revertQuery2.AppendLine(" TempResignationDate = NULL,TempResignationDateHijri = NULL");
                        revertQuery2.AppendLine(" where   EmployeeExtendCode=@EmployeeCode");
                        db.Execute(revertQuery2.ToString(), new { BackToWorkDate = backToWorkRequest.BackToWorkDate, EmployeeCode = backToWorkRequest.EmployeeCode });


                        // Logs the change in ChangeHRStatus from OldStatus 2 to NewStatus 1, with
                        // the master request code stored in ResignationRequestNumber and
                        // RecordAddBy set to a fixed label.
                        var insertQuery = new StringBuilder();
                        insertQuery.AppendLine(" insert into   ChangeHRStatus (EmployeeCode ,NewStatus,EffectDate,EffectDateHijri,MyComment");
                        insertQuery.AppendLine(" ,RecordAddBy,RecordAddDate,ResignationRequestNumber,MDT,OldStatus ) ");
                        insertQuery.AppendLine(" values (@EmployeeCode,1,@BackToWorkDate,@BackToWorkDateHijri,@Notes,'WEB Request',@CreationDate");
                        insertQuery.AppendLine(" ,@MasterRequestCode,GETDATE(),2  )");

                        result = db.Execute(insertQuery.ToString(), backToWorkRequest);
                    }
                    // Only the insert's row count decides the outcome; when it is 0 the two
                    // employee updates above are rolled back with it and the request stays
                    // unsynced.
                    if (result == 0)
                    {
                        continue;
                    }
                    scope.Complete(); //if  not complete the query will return to last state
                }
                UpdateMasterRequestIsSync(connectionString, backToWorkRequest.MasterRequestCode);
            }


        }

        /// <summary>
        /// Applies a manpower budget request to payroll's BudgetAll, one row per detail position.
        /// No TransactionScope is opened here, so each statement stands on its own.
        /// </summary>
        private void SaveBudgetRequest(long requestId, string connectionString, string payrollConnectionString)
        {

            // A header row must exist whenever detail rows do, because the loop reads PYear,
            // Period and SectionCode from it.
            var budgetRequest = DapperDataLayer.Query<WF_ManpowerBudgetRequest>(connectionString,
                     $@"Select * from [WF_ManpowerBudgetRequest]  where [MasterRequestCode] ={requestId} ").FirstOrDefault();

            var budgetDetails =
                     DapperDataLayer.Query<WF_ManpowerBudgetRequestDetails>(connectionString,
                     $@"Select * from [WF_ManpowerBudgetRequestDetails]  where [MasterRequestCode] ={requestId} ").ToList();
            // With no detail rows the method does nothing.
            foreach (var item in budgetDetails)
            {
                // The anonymous object supplies Dapper's named parameters, and its Budget member
                // is what gets inserted or written into BudgetAll.
                var budgetKey = new { budgetRequest.PYear, budgetRequest.Period, budgetRequest.SectionCode, item.PositionCode, item.Budget };
                using (IDbConnection db = new SqlConnection(payrollConnectionString))
                {
                    //check if budget for section and position exist then update else create new
                    string IsExist = db.Query<int>(
                       @"Select count(*) from [BudgetAll]  where [PYear] =@PYear and [Period]=@Period and [SectionCode]=@SectionCode and [PositionCode]=@PositionCode", budgetKey).FirstOrDefault().ToString();
                    // The count is compared as a string; "0" means no row exists yet for this
                    // year, period, section and position.
                    if (IsExist == "0")
                    {
                        var saveItemBudget = new StringBuilder();
                        saveItemBudget = saveItemBudget.AppendLine("INSERT INTO [dbo].[BudgetAll]  ([PYear] ,[Period] ,[SectionCode],[PositionCode],[Budget],[MDT])");
                        saveItemBudget = saveItemBudget.AppendLine(" VALUES (@PYear,@Period,@SectionCode,@PositionCode,@Budget ,GETDATE())");

                        db.Execute(saveItemBudget.ToString(), budgetKey);
                    }
                    else
                    {
                        // The existing row is copied into BudgetHistory before the update so the
                        // prior Budget is kept; doing these in the other order would archive the
                        // new value instead.
                        var budgetHistory = new StringBuilder();
                        budgetHistory = budgetHistory.AppendLine("INSERT INTO [dbo].[BudgetHistory]  ([PYear] ,[Period] ,[SectionCode],[PositionCode],[Budget],[MDT])");
                        budgetHistory = budgetHistory.AppendLine(" SELECT [PYear] ,[Period] ,[SectionCode],[PositionCode],[Budget],GETDATE() FROM BudgetAll");
                        budgetHistory = budgetHistory.AppendLine(" where BudgetAll.[PYear] =@PYear and BudgetAll.[Period]=@Period and BudgetAll.[SectionCode]=@SectionCode and BudgetAll.[PositionCode]=@PositionCode ");
                        db.Execute(budgetHistory.ToString(), budgetKey);

                        var update = new StringBuilder();
                        update = update.AppendLine("UPDATE [dbo].[BudgetAll] SET ");
                        update = update.AppendLine(" [Budget]=@Budget");
                        update = update.AppendLine(" ,[MDT]= GETDATE()");
                        update = update.AppendLine(" where [PYear] =@PYear and [Period]=@Period and [SectionCode]=@SectionCode and [PositionCode]=@PositionCode ");
                        db.Execute(update.ToString(), budgetKey);
                    }
                }
            }
           
        }
        /// <summary>
        /// Reverses a budget request. requestId is the cancelling master request, and its
        /// CancelRequestNumber names the original budget request whose header and details are read.
        /// For each position, BudgetAll is deleted when no history exists, or restored from
        /// BudgetHistory when it does.
        /// </summary>
        private void CancelBudgetRequest(long requestId, string connectionString, string payrollConnectionString)
        {

            // The cancelling master request must exist, because the next two queries read its
            // CancelRequestNumber.
            var masterRequest = DapperDataLayer.Query<WfMasterRequest>(connectionString,
                     $@"Select * from [WF_MasterRequests]  where [MasterRequestCode] ={requestId} ").FirstOrDefault();

            var budgetRequest = DapperDataLayer.Query<WF_ManpowerBudgetRequest>(connectionString,
                     $@"Select * from [WF_ManpowerBudgetRequest]  where [MasterRequestCode] ={masterRequest.CancelRequestNumber} ").FirstOrDefault();

            var budgetDetails =
                     DapperDataLayer.Query<WF_ManpowerBudgetRequestDetails>(connectionString,
                     $@"Select * from [WF_ManpowerBudgetRequestDetails]  where [MasterRequestCode] ={masterRequest.CancelRequestNumber} ").ToList();
            foreach (var item in budgetDetails)
            {
                // The key has no Budget member because the restored value comes from history, not
                // from the request.
                var budgetKey = new { budgetRequest.PYear, budgetRequest.Period, budgetRequest.SectionCode, item.PositionCode };
                using (IDbConnection db = new SqlConnection(payrollConnectionString))
                {
                    string IsExist = db.Query<int>(
                  @"Select count(*) from [BudgetHistory]  where [PYear] =@PYear and [Period]=@Period and [SectionCode]=@SectionCode and [PositionCode]=@PositionCode", budgetKey).FirstOrDefault().ToString();

                    // With no history row the position had no budget before the request, so its
                    // BudgetAll row is removed.
                    if (IsExist == "0")
                    {
                        var DeleteBudget = new StringBuilder();
                        DeleteBudget = DeleteBudget.AppendLine(" delete [dbo].[BudgetAll]  ");
                        DeleteBudget = DeleteBudget.AppendLine(" where [PYear] =@PYear and [Period]=@Period and [SectionCode]=@SectionCode and [PositionCode]=@PositionCode");

                        db.Execute(DeleteBudget.ToString(), budgetKey);
                    }
                    else
                    {
                        // The history Budget is read as int and then written back to BudgetAll
                        // through a new parameter object built from the key plus this value.
                        var preBudget = db.Query<int>(
                   @"Select Budget from [BudgetHistory]  where [PYear] =@PYear and [Period]=@Period and [SectionCode]=@SectionCode and [PositionCode]=@PositionCode", budgetKey).FirstOrDefault();

                        var update = new StringBuilder();
                        update = update.AppendLine("UPDATE [dbo].[BudgetAll] SET ");
                        update = update.AppendLine(" [Budget]=@Budget");
                        update = update.AppendLine(" ,[MDT]= GETDATE()");
                        update = update.AppendLine(" where [PYear] =@PYear and [Period]=@Period and [SectionCode]=@SectionCode and [PositionCode]=@PositionCode ");
                        db.Execute(update.ToString(), new { budgetKey.PYear, budgetKey.Period, budgetKey.SectionCode, budgetKey.PositionCode, Budget = preBudget });
                    }
                }
            }

        }

        #endregion
        #region Private

        /// <summary>
        /// Produces a Hijri date as yyyy/MM/dd. ConvertDateCalendar formats with "d", which it maps
        /// to dd/MM/yyyy, and the substrings are then reordered so dd/MM/yyyy becomes yyyy/MM/dd.
        /// The fixed offsets assume exactly that ten-character layout.
        /// </summary>
        private string ConvertDateToHijri(DateTime dateTime,int hijriDateDifference=0)
        {
            var strDate = ConvertDateCalendar(dateTime, "H", "ar-sa", "d",hijriDateDifference);
            return strDate.Substring(6, 4) + "/" + strDate.Substring(3, 2) + "/" + strDate.Substring(0, 2);
        }

        /// <summary>
        /// Formats a date in the Hijri ("H") or Gregorian ("G") calendar with a chosen culture and
        /// format string. The time part is dropped, and hijriDateDifference shifts the day before
        /// formatting, so -1 formats the previous day.
        /// </summary>
        private string ConvertDateCalendar(DateTime dateTime, string calendar, string culture, string format,int hijriDateDifference=0)
        {

            //Culture code
            culture = culture.ToLower();

            // The culture is lowercased first, so both "en-US" and "EN-us" fall back to ar-sa when
            // a Hijri date is requested.
            if (calendar == "H" && culture.StartsWith("en-"))
                culture = "ar-sa";

            //Culture info parameter
            CultureInfo MyCultureInfo = new CultureInfo(culture, false);

            //Date time format info
            DateTimeFormatInfo MyDate = MyCultureInfo.DateTimeFormat;

            //Set calendar
            switch (calendar)
            {
                case "H":
                    MyDate.Calendar = new HijriCalendar();
                    break;
                case "G":
                    MyDate.Calendar = new GregorianCalendar();
                    break;
                default:
                    // Any other calendar code returns an empty string; ConvertDateToHijri always
                    // passes "H", so it never reaches this branch.
                    return "";
            }

            // Overrides the culture's short date pattern so the "d" format gives two-digit day and
            // month and a four-digit year.
            MyDate.ShortDatePattern = "dd/MM/yyyy";

            //Return
            return dateTime.Date.AddDays(hijriDateDifference).ToString(format, MyDate);
        }
      
        /// <summary>
        /// Private nested holder pairing an int serial with a decimal amount.
        /// </summary>
        private class WebTransactionInfo
        {
            public int Serial { get; set; }

            public decimal Amount { get; set; }
        }

        #endregion
    }
}
