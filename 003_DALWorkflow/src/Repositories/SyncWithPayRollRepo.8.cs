/*
 * Copies approved workflow requests of four kinds (health certificate renewals, rehires, contract
 * renewals and employee data changes) from the workflow database into the payroll database. Each
 * routine selects requests with DepartmentApproval=1, IsSynced=0, not canceled and with no cancel
 * request number. A positive requestId narrows the selection to that one master request, and
 * requestId is overwritten as requests are processed. Each request, or for data changes each group
 * of rows sharing a MasterRequestCode, is written to payroll inside its own TransactionScope,
 * mostly as a history or log insert followed by an update of the live row. The scope is completed
 * only when the summed affected-row count is non-zero, and only then is UpdateMasterRequestIsSync
 * called on the workflow connection, after the scope has been disposed.
 */
using Dapper;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using SharedKernel.Global.Helper;
using SharedKernel.Workflow.Helpers;
using DALTATO.Dapper;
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
        /// Syncs health certificate renewal requests for employees. When no card exists, or the
        /// certificate type code equals ProcedureStatus.ExternalEdu, it inserts a HealthCard row.
        /// Otherwise it archives the current card to HealthCardHistory and then updates it.
        /// requestId is both a filter on input and the last request attempted on output.
        /// </summary>
        private void SyncHealthCertificateRequestWithPayRoll(string connectionString,string payrollConnectionString,byte mainType,ref long requestId)
        {
            // Only the employee main type is handled; the query below also requires MainType=0 in
            // the workflow data.
            if (mainType != (byte)MainType.Employee)
                return;
            

            var builder = new StringBuilder();
            builder.AppendLine(" SELECT WF_HealthCertificateRequests.MasterRequestCode,EmployeeCode,HealthCertificateTypeCode,CardNumber, ");
            builder.AppendLine(" IssueDate,ExpireDate,IssuePlace,IssueDateHijri,ExpireDateHijri,EndTrainingDate,EndTrainingDateHijri,Notes");
            builder.AppendLine(" FROM dbo.WF_MasterRequests  ");
            builder.AppendLine("  inner join WF_HealthCertificateRequests on WF_HealthCertificateRequests.MasterRequestCode=WF_MasterRequests.MasterRequestCode  ");
            // Only approved, not yet synced and not canceled requests qualify; a request that has
            // a cancel request number is excluded by the next line.
            builder.AppendLine("  where  DepartmentApproval=1  and MainType=0 and WF_MasterRequests.IsSynced=0 and  (Canceled is null or Canceled=0)");
            builder.AppendLine($"  and CancelRequestNumber is null and WF_MasterRequests.RequestTypeCode={(byte)RequestType.HealthCertificateRenew} ");
            // A positive requestId restricts the sync to that single master request; zero or a
            // negative value syncs every pending renewal. The value is a long, so only digits are
            // interpolated.
            if (requestId > 0)
                builder.AppendLine($" and WF_MasterRequests.MasterRequestCode={requestId} ");
            var healthCertificateRequests = DapperDataLayer.Query<HealthCertificateRequestModel>(connectionString, builder.ToString(), null)
                .ToList() ;
            // Returning here avoids opening any payroll connection when nothing is pending.
            if (healthCertificateRequests.Count() == 0)
                return;

            foreach (var healthCertificateRequest in healthCertificateRequests)
            {
                // Set before any write, so if a later statement throws, the caller's requestId
                // identifies the request that failed.
                requestId = healthCertificateRequest.MasterRequestCode;
                int rowsInsertAffected = 0;
               
                // One ambient transaction per request. The SqlConnection created inside it enlists
                // when Dapper opens it, so the history insert and the card update commit or roll
                // back together.
                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    using (var db = new SqlConnection(payrollConnectionString))
                    {
                      
                       // FirstOrDefault yields null when the employee has no card, which sends
                       // control to the insert branch.
                       var healthCard = db.Query<HealthCardModel>("SELECT * FROM dbo.HealthCard  where  EmployeeCode=@EmployeeCode  ",
                           new { healthCertificateRequest.EmployeeCode }).FirstOrDefault();
                        //Add
                        if (healthCard == null || healthCertificateRequest.HealthCertificateTypeCode==(byte)ProcedureStatus.ExternalEdu)
                        {
                       
                             // A fresh model is built from the request. In the ExternalEdu case
                             // the card just read is discarded and an additional row is inserted
                             // for the employee.
                             healthCard = new HealthCardModel();

                            healthCard.EmployeeCode = healthCertificateRequest.EmployeeCode;
                            // Caps the card number at 12 characters. For example, a 15-character
                            // number gives Min(12, 15) = 12 and keeps the first 12, a 9-character
                            // number is kept whole, and null stays null through the ?. operator.
                            healthCard.CardNumber = healthCertificateRequest.CardNumber?.Substring(0, Math.Min(12, healthCertificateRequest.CardNumber.Length));
                            // A missing issue or expiry date becomes default(DateTime), which is
                            // DateTime.MinValue, instead of null on this insert path.
                            healthCard.IssueDate = healthCertificateRequest.IssueDate ?? new DateTime();
                            healthCard.IssueDateHijri = healthCertificateRequest.IssueDateHijri;
                            healthCard.ExpireDate = healthCertificateRequest.ExpireDate ?? new DateTime();
                            healthCard.ExpireDateHijri = healthCertificateRequest.ExpireDateHijri;
                            healthCard.EndTrainingDate = healthCertificateRequest.EndTrainingDate;
                            healthCard.EndTrainingDateHijri = healthCertificateRequest.EndTrainingDateHijri;
                            // The issue place is capped at 20 characters in the same way as the
                            // card number.
                            healthCard.IssuePlace = healthCertificateRequest.IssuePlace?.Substring(0, Math.Min(20, healthCertificateRequest.IssuePlace.Length));
                            healthCard.MDT = DateTime.Now;

                            var insertHealthCardQuery = new StringBuilder();
                            insertHealthCardQuery.AppendLine("INSERT INTO dbo.HealthCard");
                            insertHealthCardQuery.AppendLine("    (EmployeeCode, CardNumber, IssueDate, ExpireDate,");
                            insertHealthCardQuery.AppendLine("     IssuePlace, IssueDateHijri, ExpireDateHijri, EndTrainingDate,");
                            insertHealthCardQuery.AppendLine("     EndTrainingDateHijri,MDT)");
                            insertHealthCardQuery.AppendLine("VALUES");
                            insertHealthCardQuery.AppendLine("    (@EmployeeCode, @CardNumber, @IssueDate, @ExpireDate,");
                            insertHealthCardQuery.AppendLine("     @IssuePlace, @IssueDateHijri, @ExpireDateHijri, @EndTrainingDate,");
                            insertHealthCardQuery.Append("     @EndTrainingDateHijri,@MDT)");

                            // On the insert path this count alone decides whether the transaction
                            // is committed below.
                            rowsInsertAffected = db.Execute(insertHealthCardQuery.ToString(), healthCard);
                        }
                        else
                        {
                            //Save To History
                            var insertHealthCardHistoryQuery = new StringBuilder();
                            // healthCard here is the row just read from payroll. The history row
                            // therefore keeps the card's previous values, including its old MDT,
                            // before the update overwrites them.
                            insertHealthCardHistoryQuery.AppendLine("INSERT INTO dbo.HealthCardHistory");
                            insertHealthCardHistoryQuery.AppendLine("    (EmployeeCode, CardNumber, IssueDate, ExpireDate,");
                            insertHealthCardHistoryQuery.AppendLine("     IssuePlace, IssueDateHijri, ExpireDateHijri, EndTrainingDate,");
                            insertHealthCardHistoryQuery.AppendLine("     EndTrainingDateHijri,MDT)");
                            insertHealthCardHistoryQuery.AppendLine("VALUES");
                            insertHealthCardHistoryQuery.AppendLine("    (@EmployeeCode, @CardNumber, @IssueDate, @ExpireDate,");
                            insertHealthCardHistoryQuery.AppendLine("     @IssuePlace, @IssueDateHijri, @ExpireDateHijri, @EndTrainingDate,");
                            insertHealthCardHistoryQuery.Append("     @EndTrainingDateHijri,@MDT)");

                            rowsInsertAffected += db.Execute(insertHealthCardHistoryQuery.ToString(), healthCard);

                            //Update
                            healthCertificateRequest.CardNumber = healthCertificateRequest.CardNumber?.Substring(0, Math.Min(12, healthCertificateRequest.CardNumber.Length));
                            // The same 12 and 20 character caps are applied to the request before
                            // the update, so updated cards obey the same limits as inserted ones.
                            healthCertificateRequest.IssuePlace = healthCertificateRequest.IssuePlace?.Substring(0, Math.Min(20, healthCertificateRequest.IssuePlace.Length));

                            var updateHealthCardQuery = new StringBuilder();
                            updateHealthCardQuery.AppendLine("UPDATE dbo.HealthCard");
                            updateHealthCardQuery.AppendLine("SET CardNumber  = @CardNumber ,");
                            updateHealthCardQuery.AppendLine("    IssueDate = @IssueDate,");
                            updateHealthCardQuery.AppendLine("    ExpireDate = @ExpireDate,");
                            updateHealthCardQuery.AppendLine("    IssuePlace  = @IssuePlace,");
                            updateHealthCardQuery.AppendLine("    IssueDateHijri = @IssueDateHijri,");
                            updateHealthCardQuery.AppendLine("    ExpireDateHijri = @ExpireDateHijri,");
                            updateHealthCardQuery.AppendLine("    EndTrainingDate  = @EndTrainingDate ,");
                            updateHealthCardQuery.AppendLine("    EndTrainingDateHijri  = @EndTrainingDateHijri, ");
                            updateHealthCardQuery.AppendLine("    MDT  = @MDT ");

                            // Keyed only on EmployeeCode, so every HealthCard row of the employee
                            // receives the new values.
                            updateHealthCardQuery.AppendLine("WHERE EmployeeCode = @EmployeeCode");


                            // Unlike the insert path, IssueDate and ExpireDate are passed without
                            // the MinValue fallback, so a null request date is sent as a null
                            // parameter.
                            rowsInsertAffected += db.Execute(updateHealthCardQuery.ToString(), new
                            {
                                EmployeeCode = healthCertificateRequest.EmployeeCode,
                                CardNumber = healthCertificateRequest.CardNumber ,
                                IssueDate = healthCertificateRequest.IssueDate  ,
                                ExpireDate = healthCertificateRequest.ExpireDate ,
                                IssuePlace = healthCertificateRequest.IssuePlace  ,
                                IssueDateHijri = healthCertificateRequest.IssueDateHijri,
                                ExpireDateHijri = healthCertificateRequest.ExpireDateHijri,
                                EndTrainingDate = healthCertificateRequest.EndTrainingDate  ,
                                EndTrainingDateHijri = healthCertificateRequest.EndTrainingDateHijri  , 
                                MDT  = DateTime.Now
                            });

                        }

                       
                    }

                    // A zero count skips Complete; disposing the scope then rolls back, and the
                    // request is left out of UpdateMasterRequestIsSync so a later pass can pick it
                    // up again.
                    if (rowsInsertAffected == 0)
                        continue;
                    scope.Complete();
                }

                       // Runs only after the payroll transaction has committed. It uses the
                       // workflow connection outside the already disposed scope, so it is not part
                       // of that transaction.
                       UpdateMasterRequestIsSync(connectionString, healthCertificateRequest.MasterRequestCode);

            }


        }


        /// <summary>
        /// Syncs rehire requests. It logs the employee's current hiring, resignation and contract
        /// data to Rehire, deletes the employee's resignation reasons, and then reactivates the
        /// Employees row with the new hiring and contract values.
        /// </summary>
        private void SaveRehireEmployeeRequest(string connectionString, string payrollConnectionString, byte mainType, ref long requestId)
        {
            // Same employee-only guard as the other routines.
            if (mainType != (byte)MainType.Employee)
                return;
            
            var builder = new StringBuilder();
            builder.AppendLine(" SELECT WF_RehireEmployeeRequest.MasterRequestCode,EmployeeCode,ContractCode,HiringDate, ");
            builder.AppendLine(" ContractDate,ContractExpiryDate,Notes");
            builder.AppendLine(" FROM dbo.WF_MasterRequests  ");
            builder.AppendLine("  inner join WF_RehireEmployeeRequest on WF_RehireEmployeeRequest.MasterRequestCode=WF_MasterRequests.MasterRequestCode  ");
            builder.AppendLine("  where  DepartmentApproval=1  and MainType=0 and WF_MasterRequests.IsSynced=0 and  (Canceled is null or Canceled=0)");
            // Selects only requests of the Rehire type, with the same approval, cancel and sync
            // filters as the health certificate query.
            builder.AppendLine($"  and CancelRequestNumber is null and WF_MasterRequests.RequestTypeCode={(byte)RequestType.Rehire} ");
            if (requestId > 0)
                builder.AppendLine($" and WF_MasterRequests.MasterRequestCode={requestId} ");
            var rehiredRequests = DapperDataLayer.Query<Models.RehireEmployeeRequestModel>(connectionString, builder.ToString(), null)
                .ToList();
            if (rehiredRequests.Count() == 0)
                return;

            foreach (var rehiredRequest in rehiredRequests)
            {
                requestId = rehiredRequest.MasterRequestCode;
                int rowsInsertAffected = 0;
                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    using (var db = new SqlConnection(payrollConnectionString))
                    {
                        // Hijri forms of both contract dates are computed before any write; they
                        // are used only by the Employees update below.
                        rehiredRequest.ContractDateHijri = DateUtilities.ConvertDateToHijri(rehiredRequest.ContractDate, (byte)CalenderPriority.Hijri);
                        rehiredRequest.ContractExpiryDateHijri = DateUtilities.ConvertDateToHijri(rehiredRequest.ContractExpiryDate, (byte)CalenderPriority.Hijri);



                        //Save to History
                        var rehire = db.Query<RehireModel>("SELECT EmployeeCode,HiringDate OldHiringDate,ResignationDate OldResignationDate ,ResignationCode OldResignationCode,ResignationComment OldResignationComment ,ContractDate OldContractDate,ContractExpireDate OldContractExpireDate FROM dbo.Employees  where  EmployeeCode=@EmployeeCode  ",
                            new { rehiredRequest.EmployeeCode }).FirstOrDefault();
                        // The next serial is computed as max + 1. With an empty Rehire table,
                        // ISNULL yields 0 and the first serial is 1. The read runs on the
                        // connection enlisted in the request's transaction.
                        var serial = db.Query<int>("SELECT  isnull(Max(Serial),0) from dbo.Rehire ").FirstOrDefault();
                        // rehire carries the employee's current values under the Old* aliases from
                        // the query above; the New* fields come from the request.
                        rehire.Serial = serial + 1;
                        rehire.AddDate = DateTime.Now;
                        rehire.NewHiringDate = rehiredRequest.HiringDate;
                        rehire.NewContractDate = rehiredRequest.ContractDate;
                        rehire.NewContractExpireDate = rehiredRequest.ContractExpiryDate;
                        rehire.RehireReason = rehiredRequest.Notes;
                        rehire.MDT = (DateTime?)DateTime.Now;

                        var insertRehireQuery = new StringBuilder();
                        insertRehireQuery.AppendLine("INSERT INTO dbo.Rehire");
                        insertRehireQuery.AppendLine("    (Serial, EmployeeCode, AddDate, OldHiringDate, OldResignationDate,");
                        insertRehireQuery.AppendLine("     OldContractDate, OldContractExpireDate, OldResignationCode, OldResignationComment,");
                        insertRehireQuery.AppendLine("     NewHiringDate, NewContractDate, NewContractExpireDate, RehireReason, MDT)");
                        insertRehireQuery.AppendLine("VALUES");
                        insertRehireQuery.AppendLine("    (@Serial, @EmployeeCode, @AddDate, @OldHiringDate, @OldResignationDate,");
                        insertRehireQuery.AppendLine("     @OldContractDate, @OldContractExpireDate, @OldResignationCode, @OldResignationComment,");
                        insertRehireQuery.Append("     @NewHiringDate, @NewContractDate, @NewContractExpireDate, @RehireReason, @MDT)");

                        // The history row is written before Employees is changed, so it records
                        // the pre-rehire state.
                        rowsInsertAffected = db.Execute(insertRehireQuery.ToString(), rehire);


                        // Removes the employee's resignation reason rows. The deleted count is
                        // added to the total, so any deleted row alone is enough to commit.
                        rowsInsertAffected += db.Execute($" Delete EmployeeResignationReasons where EmployeeCode={rehiredRequest.EmployeeCode} ");
                        //Update
                        var updateRehireQuery = new StringBuilder();
                        // Restores the employee to active employment. It writes the new hiring and
                        // contract data, sets resignation code 0, a fixed literal resignation date
                        // and an empty comment, and sets Active and New to 1.
                        updateRehireQuery.AppendLine("UPDATE dbo.Employees");
                        updateRehireQuery.AppendLine("SET HiringDate  = @HiringDate ,");
                        updateRehireQuery.AppendLine("    ContractCode = @ContractCode,");
                        updateRehireQuery.AppendLine("    ContractDate = @ContractDate,");
                        updateRehireQuery.AppendLine("    ContractExpireDate  = @ContractExpireDate,");
                        updateRehireQuery.AppendLine("    ContractDateHijri = @ContractDateHijri,");
                        updateRehireQuery.AppendLine("    ContractExpireDateHijri = @ContractExpireDateHijri,");
                        updateRehireQuery.AppendLine("    ResignationCode  = 0 ,");
                        updateRehireQuery.AppendLine("    ResignationDate  = '12/12/2112' ,");
                        updateRehireQuery.AppendLine("    ResignationComment   = ''  ,");
                        updateRehireQuery.AppendLine("    Active    = 1  ,");
                        updateRehireQuery.AppendLine("    New     = 1  ,");
                        updateRehireQuery.AppendLine("    MDT = @MDT");
                        updateRehireQuery.AppendLine("WHERE EmployeeCode = @EmployeeCode");


                        rowsInsertAffected += db.Execute(updateRehireQuery.ToString(), new
                        {
                            EmployeeCode = rehiredRequest.EmployeeCode,
                            HiringDate = rehiredRequest.HiringDate,
                            ContractCode = rehiredRequest.ContractCode,
                            ContractDate = rehiredRequest.ContractDate,
                            ContractExpireDate = rehiredRequest.ContractExpiryDate,
                            ContractDateHijri = rehiredRequest.ContractDateHijri,
                            ContractExpireDateHijri = rehiredRequest.ContractExpiryDateHijri,
                            MDT = rehiredRequest.MDT,
                        });
                    }

                    // Same rule as above: a zero total rolls the request back and leaves it
                    // unsynced.
                    if (rowsInsertAffected == 0)
                        continue;
                    scope.Complete();
                }

                // Called only for requests whose payroll writes were committed.
                UpdateMasterRequestIsSync(connectionString, rehiredRequest.MasterRequestCode);

            }


        }
        /// <summary>
        /// Syncs contract renewal requests. It logs the old and new contract to ContractsRenewal
        /// and then updates the contract fields on Employees. A configuration flag decides whether
        /// only documented requests are transferred.
        /// </summary>
        private void SaveRenewContractRequest(string connectionString, string payrollConnectionString, byte mainType, ref long requestId)
        {

            if (mainType != (byte)MainType.Employee)
                return;


            // Reads the flag from the workflow database. Convert.ToBoolean on a string gives false
            // for null (key missing), true for "True" or "true", and throws FormatException for
            // other text such as "1".
            var TransferContractAfterDocumented = Convert.ToBoolean(DapperDataLayer.Query<string>(connectionString
                , "Select ConfigValue from ConfigParameter  where ConfigKey ='WF_TransferContractAfterDocumented'", null)
                .FirstOrDefault());

            var builder = new StringBuilder();
            builder.AppendLine(" SELECT WF_RenewContractRequests.MasterRequestCode,EmployeeCode,ContractCode, ");
            builder.AppendLine(" ContractFromDate,ContractToDate ");
            builder.AppendLine(" FROM dbo.WF_MasterRequests  ");
            builder.AppendLine("  inner join WF_RenewContractRequests on WF_RenewContractRequests.MasterRequestCode=WF_MasterRequests.MasterRequestCode  ");
            builder.AppendLine("  where  DepartmentApproval=1  and MainType=0 and WF_MasterRequests.IsSynced=0 and  (Canceled is null or Canceled=0)");
            builder.AppendLine($"  and CancelRequestNumber is null and WF_MasterRequests.RequestTypeCode={(byte)RequestType.RenewEmployeeContract} ");
            if (requestId > 0)
                builder.AppendLine($" and WF_MasterRequests.MasterRequestCode={requestId} ");
            // With the flag on, requests that are not yet documented are left for a later run.
            if (TransferContractAfterDocumented)
                builder.AppendLine(" and WF_RenewContractRequests.IsDocumented=1");
            var renewedContractRequests = DapperDataLayer.Query<RenewContractRequestModel>(connectionString, builder.ToString(), null)
                .ToList();
            if (renewedContractRequests.Count() == 0)
                return;

            foreach (var renewContractRequest in renewedContractRequests)
            {
                requestId = renewContractRequest.MasterRequestCode;
                int rowsInsertAffected = 0;
                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    using (var db = new SqlConnection(payrollConnectionString))
                    {

                        // Hijri dates are computed only when the Gregorian date is present;
                        // otherwise this method leaves the Hijri property unset before it is
                        // written to Employees.
                        if(renewContractRequest.ContractFromDate != null)
                            renewContractRequest.ContractFromDateHijri = DateUtilities.ConvertDateToHijri(renewContractRequest.ContractFromDate.GetValueOrDefault(), (byte)CalenderPriority.Hijri);

                        if (renewContractRequest.ContractToDate != null)
                            renewContractRequest.ContractToDateHijri = DateUtilities.ConvertDateToHijri(renewContractRequest.ContractToDate.GetValueOrDefault(), (byte)CalenderPriority.Hijri);

                        // Local timestamp used for the Employees update; the log row below takes
                        // its MDT from the server's GETDATE() instead.
                        renewContractRequest.MDT = (DateTime?)DateTime.Now;



                        //Save to History
                        var contractRenewalLog = db.Query<ContractDataModel>(
                            "SELECT EmployeeCode,ContractCode,ContractDate ContractFromDateOld,ContractExpireDate ContractToDateOld FROM dbo.Employees  where  EmployeeCode=@EmployeeCode  "
                            , new { renewContractRequest.EmployeeCode }).FirstOrDefault();
                        // Next ContractsRenewal serial, as max + 1 (1 for an empty table).
                        var serial = db.Query<int>("SELECT  isnull(Max(Serial),0) from dbo.ContractsRenewal ").FirstOrDefault();
                        contractRenewalLog.Serial = serial + 1;
                        contractRenewalLog.ContractCodeNew = renewContractRequest.ContractCode;
                        contractRenewalLog.ContractDateNew = renewContractRequest.ContractFromDate;
                        contractRenewalLog.ContractExpireDateNew = renewContractRequest.ContractToDate;
                        // Records whether documentation was required, which mirrors the
                        // configuration flag read above.
                        contractRenewalLog.DocumentationDone = (bool?)(TransferContractAfterDocumented ? true : false);


                        var insertContractRenewalLogQuery = new StringBuilder();
                        insertContractRenewalLogQuery.AppendLine("INSERT INTO dbo.ContractsRenewal");
                        insertContractRenewalLogQuery.AppendLine("    (Serial, EmployeeCode, ContractCodeOld, ContractDateOld, ContractExpireDateOld,");
                        insertContractRenewalLogQuery.AppendLine("     ContractCodeNew, ContractDateNew, ContractExpireDateNew,MDT,DocumentationDone)");
                        insertContractRenewalLogQuery.AppendLine("VALUES");
                        // @ContractCode binds the employee's current contract code read above and
                        // fills ContractCodeOld; the request's code goes into ContractCodeNew.
                        insertContractRenewalLogQuery.AppendLine("    (@Serial, @EmployeeCode, @ContractCode, @ContractFromDateOld, @ContractToDateOld,");
                        insertContractRenewalLogQuery.Append("     @ContractCodeNew, @ContractDateNew, @ContractExpireDateNew,GETDATE(),@DocumentationDone)");



                        // Only this insert's count is kept. The Employees update below is not
                        // added, so the commit decision depends solely on the log insert.
                        rowsInsertAffected = db.Execute(insertContractRenewalLogQuery.ToString(), contractRenewalLog);

                        //Update
                        var updateEmployeeContractQuery = new StringBuilder();
                        updateEmployeeContractQuery.AppendLine("UPDATE dbo.Employees");
                        updateEmployeeContractQuery.AppendLine("SET ContractCode = @ContractCode,");
                        updateEmployeeContractQuery.AppendLine("    ContractDate = @ContractDate,");
                        updateEmployeeContractQuery.AppendLine("    ContractExpireDate = @ContractExpireDate,");
                        updateEmployeeContractQuery.AppendLine("    ContractDateHijri = @ContractDateHijri,");
                        updateEmployeeContractQuery.AppendLine("    ContractExpireDateHijri = @ContractExpireDateHijri,");
                        updateEmployeeContractQuery.AppendLine("    MDT = @MDT");
                        updateEmployeeContractQuery.AppendLine("WHERE EmployeeCode = @EmployeeCode");


                        // Its affected-row count is discarded.
                        db.Execute(updateEmployeeContractQuery.ToString(), new
                        {
                            EmployeeCode = renewContractRequest.EmployeeCode,
                            ContractCode = renewContractRequest.ContractCode,
                            ContractDate = renewContractRequest.ContractFromDate,
                            ContractExpireDate = renewContractRequest.ContractToDate,
                            ContractDateHijri = renewContractRequest.ContractFromDateHijri,
                            ContractExpireDateHijri = renewContractRequest.ContractToDateHijri,
                            MDT = renewContractRequest.MDT
                        });

                    }

                    // A zero log insert count rolls back the update as well and leaves the request
                    // unsynced.
                    if (rowsInsertAffected == 0)
                        continue;
                    scope.Complete();
                }

                UpdateMasterRequestIsSync(connectionString, renewContractRequest.MasterRequestCode);

            }

          
        }

        /// <summary>
        /// Syncs change-employee-data requests, where each row names one field by
        /// EmployeeDataTypeCode together with its old and new value. Rows are mapped to payroll
        /// columns through WF_EmployeeDataType and applied to EmployeesExtend or Employees. Marital
        /// status changes are also logged.
        /// </summary>
        private void SaveChangeEmployeeDataRequest(string connectionString, string payrollConnectionString, byte mainType,ref long requestId)
        {
            if (mainType != (byte)MainType.Employee)
                return ;
            // Unlike the other three queries, this one has no MainType=0 condition; only the guard
            // above limits it to employees.
            var builder = new StringBuilder();
            builder.Append("SELECT NewValue, WF_MasterRequests.MasterRequestCode, EmployeeCode, EmployeeDataTypeCode, OldValue ");
            builder.Append("FROM dbo.WF_MasterRequests ");
            builder.Append("INNER JOIN WF_ChangeEmployeeDataRequest ON WF_ChangeEmployeeDataRequest.MasterRequestCode = WF_MasterRequests.MasterRequestCode ");
            builder.Append("WHERE DepartmentApproval = 1 ");
            builder.Append("AND (Canceled IS NULL OR Canceled = 0) ");
            builder.Append("AND CancelRequestNumber IS NULL ");
            builder.Append($"AND WF_MasterRequests.RequestTypeCode={(byte)RequestType.ChangeEmployeeData} ");
            builder.Append("AND WF_MasterRequests.IsSynced = 0");
            if(requestId > 0)
                builder.AppendLine($" and WF_MasterRequests.MasterRequestCode={requestId} ");

            var changeEmployeeDataRequests = DapperDataLayer.Query<ChangeEmployeeDataRequestModel>(connectionString, builder.ToString(), null)
                .ToList();
            if (changeEmployeeDataRequests.Count() == 0)
                return;


            // The whole mapping table is loaded once per call and matched in memory for each row.
            var strBuilder = new StringBuilder();
            strBuilder.Append(" SELECT ColumnName,DataType,IsFromEmployeeExtend,EmployeeDataTypeCode  ");
            strBuilder.Append(" FROM dbo.WF_EmployeeDataType ");
            var employeeDataType = DapperDataLayer.Query<EmployeeDataTypeModel>(connectionString, strBuilder.ToString(), null)
                .ToList();

            // Groups rows by master request, so all field changes of one request share one
            // transaction and one sync call. For example, request 50 with rows for two fields
            // forms one group of two.
            foreach (var employeeChangeData in changeEmployeeDataRequests.GroupBy(x => x.MasterRequestCode).ToList())
            {

                var employeeRequestChangeData = employeeChangeData.ToList();

                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    // The counter is per group, so one group's result does not affect the next
                    // group's commit decision.
                    int rowsInsertAffected = 0;
                    foreach (var changeEmployeeDataRequest in employeeRequestChangeData)
                    {
                       // Overwritten for each row, so after a failure it points at the request
                       // being processed.
                       requestId = changeEmployeeDataRequest.MasterRequestCode;
                       
                        // A row whose EmployeeDataTypeCode has no mapping is skipped. If no row of
                        // a group maps, the total stays zero and the request is neither committed
                        // nor synced.
                        var employeeData = employeeDataType.Where(x => x.EmployeeDataTypeCode == changeEmployeeDataRequest.EmployeeDataTypeCode).FirstOrDefault();

                        if (employeeData != null)
                        {
                            // UTC is used here, while the other routines stamp local time.
                            changeEmployeeDataRequest.MDT = (DateTime?)DateTime.UtcNow;
                            
 // A new connection is opened for each field change inside the same scope, so all of them enlist
 // in the group's transaction.
 using (var db = new SqlConnection(payrollConnectionString))
                            {
                              


                                if (employeeData.IsFromEmployeeExtend)
                                {
                                    // The column name comes from the WF_EmployeeDataType table and
                                    // is concatenated into the SQL, while values are bound as
                                    // parameters. EmployeesExtend rows are matched by
                                    // EmployeeExtendCode against the employee code.
                                    string queryToExecute = @"update  EmployeesExtend set  "+ employeeData.ColumnName + "=@NewValue,MDT=@MDT where " +
                                    "   EmployeeExtendCode=@EmployeeCode"; ;
                                    rowsInsertAffected += db.Execute(queryToExecute, changeEmployeeDataRequest);

                                }
                                else
                                {
                                    rowsInsertAffected += UpdateEmployeeData(changeEmployeeDataRequest, employeeData, db);
                                }


                                // Receives the running total. It returns its own insert count for
                                // MaritalCode, and otherwise the same total, which is then added
                                // again; only whether the total is zero matters below.
                                rowsInsertAffected += InsertMaritalStatus(changeEmployeeDataRequest, employeeData, rowsInsertAffected, db);

                            }
                        }

                    }
                    // A zero total for the group skips Complete, so all of its field changes roll
                    // back together.
                    if (rowsInsertAffected == 0)
                        continue;
                    scope.Complete();
                }

                // Uses the group key, which is the master request code shared by every row in the
                // group.
                UpdateMasterRequestIsSync(connectionString, employeeChangeData.Key);

            }


        }

        /// <summary>
        /// Writes one field into Employees and returns the affected-row count. For the DateTime
        /// data type it also fills the sibling column whose name is ColumnName plus "Hijri"; for
        /// example, "BirthDate" also writes "BirthDateHijri".
        /// </summary>
        private int UpdateEmployeeData(ChangeEmployeeDataRequestModel changeEmployeeDataRequest, EmployeeDataTypeModel employeeDataType,  IDbConnection db)
        {
            var rowsInsertAffected = 0;
            if (employeeDataType.DataType == (byte)DataTypes.DateTime)
            {
                // NewValue is converted to a DateTime before the Hijri form is computed. A value
                // that cannot be converted throws, which leaves the caller's scope without
                // Complete and rolls back the whole group.
                changeEmployeeDataRequest.DateHijre = ConvertDateToHijri(Convert.ToDateTime(changeEmployeeDataRequest.NewValue), (byte)CalenderPriority.Hijri);
                // The column name is spliced in twice, once for the Gregorian column and once with
                // the Hijri suffix; NewValue, DateHijre, MDT and EmployeeCode are bound from the
                // request model.
                string queryToExecute = @"update  Employees set  " + employeeDataType.ColumnName + "=@NewValue," + employeeDataType.ColumnName + "Hijri=@DateHijre,MDT=@MDT where " +
                          "   EmployeeCode=@EmployeeCode"; ;
                rowsInsertAffected = db.Execute(queryToExecute, changeEmployeeDataRequest);

            }
            else
            {
                // Non-date fields write NewValue as is, with only MDT stamped alongside.
                string queryToExecute = @"update  Employees set  " + employeeDataType.ColumnName + "=@NewValue ,MDT=@MDT where " +
                    "   EmployeeCode=@EmployeeCode";
                rowsInsertAffected = db.Execute(queryToExecute, changeEmployeeDataRequest);

            }

            return rowsInsertAffected;
        }

        /// <summary>
        /// When the changed column is MaritalCode, adds a ChangeMaritalStatus row holding the old
        /// and new status. The caller's UTC MDT is used as both EffectDate and MDT, and Closed is
        /// 0. It returns that insert's count; for any other column it returns the incoming
        /// rowsInsertAffected unchanged.
        /// </summary>
        private static int InsertMaritalStatus(ChangeEmployeeDataRequestModel changeEmployeeDataRequest, EmployeeDataTypeModel employeeDataType, int rowsInsertAffected, IDbConnection db)
        {
            // An exact, case-sensitive string comparison against the mapped column name.
            if (employeeDataType.ColumnName == "MaritalCode")
            {
                string queryToExecute = @"insert into   ChangeMaritalStatus  (EmployeeCode,OldStatus,NewStatus,EffectDate,Closed,MDT) Values(@EmployeeCode,@OldValue,@NewValue,@MDT,0,@MDT)";
                rowsInsertAffected = db.Execute(queryToExecute, changeEmployeeDataRequest);

            }

            return rowsInsertAffected;
        }
    }
}
