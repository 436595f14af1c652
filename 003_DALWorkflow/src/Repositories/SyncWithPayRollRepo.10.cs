/*
 * Copies approved workflow transfer and assignment requests into the payroll database, then marks
 * each one as synced in the workflow database. Both save methods pick requests that are
 * department-approved, main type 0, not yet synced, not canceled and without a cancel request
 * number, optionally narrowed to one request code. For each request they open a TransactionScope
 * around a new payroll connection, skip the request if a matching payroll row already exists,
 * number the new row as the table's highest Serial plus one, and insert it. Transfers also move
 * the employee to the new placement, walk the organisation hierarchy upward and hand manager roles
 * to replacements through UpdateorganizationStructure. The shared ref requestId ends up holding
 * the code of the last request the loop reached.
 */
using Dapper;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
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
        /// Posts approved transfer requests to payroll as Promotions rows and applies the new
        /// placement to the employee; requestId is both an optional filter on the way in and,
        /// through ref, the code of the last request processed on the way out.
        /// </summary>
        private void SaveTransferRequest(string connectionString, string payrollConnectionString, byte mainType, ref long requestId)
        {
            // Only main type 0 is handled here, so for any other value the method does nothing and
            // requestId keeps its incoming value.
            if (mainType != 0)
            {
                return;
            }

            StringBuilder sbQuery = new StringBuilder();
            // The select joins each master request to its transfer details, and the where clause
            // limits it to approved, unsynced, uncanceled transfer requests, so a request already
            // marked synced is not read again.
            sbQuery.AppendLine(" SELECT WF_TransferRequest.MasterRequestCode , ");
            sbQuery.AppendLine(" EmployeeCode,RequestDate ,RequestDateHijri ,");
            sbQuery.AppendLine(" NewPositionCode ,NewSectionCode ,NewDivisionCode , ");
            sbQuery.AppendLine(" NewDepartmentCode ,NewCostCenter ,NewLevelCode ,  ");
            sbQuery.AppendLine(" NewGeneralTypeCode ,OldPositionCode ,OldSectionCode  , ");
            sbQuery.AppendLine(" OldDivisionCode ,OldDepartmentCode  ,WF_TransferRequest.CostCenter, ");
            sbQuery.AppendLine(" OldLevelCode ,OldGeneralTypeCode ,NewLocationCode,OldLocationCode , ");
            sbQuery.AppendLine("  TransferType  ");
            sbQuery.AppendLine(" FROM dbo.WF_MasterRequests  ");
            sbQuery.AppendLine("  inner join WF_TransferRequest on WF_TransferRequest.MasterRequestCode=WF_MasterRequests.MasterRequestCode ");
            sbQuery.AppendLine("  where  DepartmentApproval=1  and MainType=0  and WF_MasterRequests.IsSynced=0 and  (Canceled is null or Canceled=0)");
            sbQuery.AppendLine($"  and CancelRequestNumber is null and WF_MasterRequests.RequestTypeCode={(byte)RequestTypes.TransferRequest} ");
            // A positive requestId narrows the query to that one request; zero or a negative value
            // leaves every pending transfer in the result. The number is written straight into the
            // SQL text.
            if (requestId > 0)
                sbQuery.AppendLine($" and WF_MasterRequests.MasterRequestCode={requestId} ");
            List<TransferRequestModel> lstTransferRequest = DapperDataLayer.Query<TransferRequestModel>(connectionString, sbQuery.ToString()).ToList();


            // With nothing pending, the method returns before reading any configuration, and
            // requestId stays as passed in.
            if (lstTransferRequest.Count == 0)
                return;
            // The configured organisation-structure setting is read once for all requests; if the
            // key has no row, FirstOrDefault yields 0, and 0 counts as "not 68" below.
            string strQuery = " Select ConfigValue from ConfigParameter where configkey='" +
                                  Convert.ToString(ConfigParameterEnum.AddOrganizationStructureFrom) + "'";
            int organizationStructureLevel = DapperDataLayer.Query<int>(connectionString, strQuery.ToString()).FirstOrDefault();


            foreach (var lstItem in lstTransferRequest)
            {
                // Overwriting the ref argument on each pass means that if a later request throws,
                // the caller is left with the code of the request that failed.
                requestId = lstItem.MasterRequestCode;

                // Replacement role holders for this request come from the workflow database and
                // are read before the scope opens, so this read is not part of the payroll
                // transaction.
                var strOrgStructureQuery = $" Select * from WF_ReplacementOrganizationStructures where RequestTypeCode ={(byte)RequestTypes.TransferRequest} and RequestCode={requestId}";
                List<ReplacementOrganizationStructureModel> replacementOrganizationLst = DapperDataLayer.Query<ReplacementOrganizationStructureModel>(connectionString, strOrgStructureQuery.ToString()).ToList();

                // Every payroll command issued on payrollDb inside this block commits only if
                // scope.Complete is reached; leaving the block without it rolls all of them back.
                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    using (IDbConnection payrollDb = new SqlConnection(payrollConnectionString))
                    {
                        // Runs on every request, before the duplicate check, so the WebLinkSerial
                        // column that the insert below names is attempted first.
                        AddWebLinkSerialToPromotions(payrollDb);
                        // A promotion already on file for the same employee and request date means
                        // the request was posted before; nothing is written and Complete is not
                        // called, yet the request is still marked synced after the scope closes.
                        if (payrollDb.Query<int>(" SELECT  EmployeeCode from dbo.Promotions where [EmployeeCode]=@EmployeeCode and PromotionDate=@PromotionDate ", new { EmployeeCode = lstItem.EmployeeCode, PromotionDate = lstItem.RequestDate }).Count() == 0)//check if not added before to payroll system
                        {

                            // The serial is the current maximum plus one: with a highest Serial of
                            // 41 the new row gets 42, and on an empty table isnull turns the null
                            // maximum into 0, giving 1.
                            int serial = payrollDb.Query<int>("SELECT  isnull(max(Serial),0) from dbo.Promotions ").FirstOrDefault() + 1;

                            // Joins the request type, padded to two digits, with the master code
                            // as text and reads the result as a number. If the type value were 5
                            // and the code 1234, the string "051234" becomes 51234, so the leading
                            // zero does not survive.
                            decimal webLinkSerial = Convert.ToDecimal(((int)RequestTypes.TransferRequest).ToString("00")+lstItem.MasterRequestCode.ToString());
                            StringBuilder strQueryInsert = new StringBuilder();
                            strQueryInsert.AppendLine("  INSERT INTO dbo.Promotions  (Serial,EmployeeCode,PromotionDate,OldSection,OldPosition,NewSection,NewPosition,");
                            strQueryInsert.AppendLine("  Closed,PromotionDateHijri,MDT,OldCostCenter,OldGeneralTypeCode,NewCostCenter,NewGeneralTypeCode,");
                            strQueryInsert.AppendLine("  NewLocation,OldLocation,NewLevel,OldLevel,PromotionReasonCode,WebLinkSerial )  ");
                            strQueryInsert.AppendLine($" VALUES({serial},@EmployeeCode,@RequestDate,@OldSectionCode,@OldPositionCode,@NewSectionCode,@NewPositionCode");
                            strQueryInsert.AppendLine(" , 0,@RequestDateHijri,GETDATE(),@CostCenter,@OldGeneralTypeCode,@NewCostCenter,@NewGeneralTypeCode ,        ");
                            strQueryInsert.AppendLine($" @NewLocationCode,@OldLocationCode,@NewLevelCode,@OldLevelCode,@TransferType,{webLinkSerial} )");

                            // Dapper fills the named parameters from same-named properties of
                            // lstItem. @CostCenter feeds OldCostCenter and @TransferType feeds
                            // PromotionReasonCode, while serial and webLinkSerial are written into
                            // the text directly.
                            int insertRow = payrollDb.Execute(strQueryInsert.ToString(), lstItem);

                            // For any setting other than 68, the FatherCode chain is followed
                            // upward: the new division's parent becomes Org4Code, that row's
                            // parent becomes Org5Code, and so on up to Org9Code. The walk stops at
                            // the first null or empty parent, so the higher codes keep whatever
                            // the model already held. When the setting is 68, no lookups are made.
                            if (organizationStructureLevel != 68)
                            {
                                lstItem.Org4Code = payrollDb.Query<string>("SELECT  FatherCode from dbo.Divisions where DivisionCode=@Code ", new { Code = lstItem.NewDivisionCode }).FirstOrDefault();
                                if (!string.IsNullOrEmpty(lstItem.Org4Code))
                                    lstItem.Org5Code = payrollDb.Query<string>("SELECT  FatherCode from dbo.Org4 where Org4Code=@Code ", new { Code = lstItem.Org4Code }).FirstOrDefault();
                                if (!string.IsNullOrEmpty(lstItem.Org5Code))
                                    lstItem.Org6Code = payrollDb.Query<string>("SELECT  FatherCode from dbo.Org5 where Org5Code=@Code ", new { Code = lstItem.Org5Code }).FirstOrDefault();
                                if (!string.IsNullOrEmpty(lstItem.Org6Code))
                                    lstItem.Org7Code = payrollDb.Query<string>("SELECT  FatherCode from dbo.Org6 where Org6Code=@Code ", new { Code = lstItem.Org6Code }).FirstOrDefault();
                                if (!string.IsNullOrEmpty(lstItem.Org7Code))
                                    lstItem.Org8Code = payrollDb.Query<string>("SELECT  FatherCode from dbo.Org7 where Org7Code=@Code ", new { Code = lstItem.Org7Code }).FirstOrDefault();
                                if (!string.IsNullOrEmpty(lstItem.Org8Code))
                                    lstItem.Org9Code = payrollDb.Query<string>("SELECT  FatherCode from dbo.Org8 where Org8Code=@Code ", new { Code = lstItem.Org8Code }).FirstOrDefault();
                            }



                            // The employee row takes every new placement value, including the
                            // Org4–Org9 codes just resolved, all bound from lstItem's properties.
                            StringBuilder strQueryUpdateEmployee = new StringBuilder();
                            strQueryUpdateEmployee.AppendLine("  Update Employees set   DivisionCode=@NewDivisionCode,DepartmentCode=@NewDepartmentCode,SectionCode=@NewSectionCode, ");
                            strQueryUpdateEmployee.AppendLine("  PositionCode=@NewPositionCode,MDT=GETDATE(),CostCenter=@NewCostCenter,GeneralTypeCode=@NewGeneralTypeCode,");
                            strQueryUpdateEmployee.AppendLine(" Org4Code=@Org4Code,Org5Code=@Org5Code,Org6Code=@Org6Code,Org7Code=@Org7Code,Org8Code=@Org8Code,Org9Code=@Org9Code,");
                            strQueryUpdateEmployee.AppendLine("  LocationCode=@NewLocationCode,LevelCode=@NewLevelCode where EmployeeCode=@EmployeeCode");


                            // All three operands run before the sum is tested: the employee update
                            // and the replacement-role updates happen even when the insert touched
                            // no row. The scope commits if any of them changed at least one row.
                            if (insertRow + payrollDb.Execute(strQueryUpdateEmployee.ToString(), lstItem) + UpdateorganizationStructure(replacementOrganizationLst, organizationStructureLevel, payrollDb) > 0)
                            {
                                scope.Complete();
                            }
                        }
                    }
                }
                // The sync flag is set on the workflow connection after the payroll scope is
                // disposed, so it is not covered by that transaction. It is reached whether or not
                // a promotion was inserted, but not if an exception escapes the block above.
                UpdateMasterRequestIsSync(connectionString, lstItem.MasterRequestCode);//Update Sync
            }
        }


        /// <summary>
        /// Gives each replacement employee the role recorded for one organisation unit and returns
        /// the total number of rows changed on db, which the caller adds into its commit test.
        /// </summary>
        private static int UpdateorganizationStructure(List<ReplacementOrganizationStructureModel> replacementOrganizationLst, int organizationStructureLevel, IDbConnection db)
        {
            int rowUpdated = 0;
            // An empty list skips the loop and returns 0, which adds nothing to the caller's sum.
            if (replacementOrganizationLst.Count > 0)
            {
                foreach (var replacementOrganizationStructureModel in replacementOrganizationLst)
                {
                    string strOrganizationStructureUpdate = null;
                    // The replacement employee code is placed into the SQL text itself, while the
                    // unit code is passed as the @OrganizationStructureCode parameter.
                    var replacementEmployeeCode = replacementOrganizationStructureModel.ReplacementEmployeeCode;
                    // Each structure type picks one table and one column: several role columns on
                    // Divisions, the ManagerCode or ManagerCode2 column on EmployeesExtend and
                    // Sections, and ManagerCode on the other units.
                    switch (replacementOrganizationStructureModel.OrganizationStructureTypeCode)
                    {
                        case (short)OrganizationStructureTypeEnum.SectionAdmin:
                            strOrganizationStructureUpdate =
                                $"UPDATE EmployeesExtend SET MDT=GETDATE(),ManagerCode = {replacementEmployeeCode} WHERE EmployeeExtendCode = @OrganizationStructureCode";
                            break;
                        case (short)OrganizationStructureTypeEnum.SectionAdmin2:
                            strOrganizationStructureUpdate =
                                $"UPDATE EmployeesExtend SET MDT=GETDATE(),ManagerCode2 = {replacementEmployeeCode} WHERE EmployeeExtendCode = @OrganizationStructureCode";
                            break;
                        case (short)OrganizationStructureTypeEnum.Section:
                            strOrganizationStructureUpdate =
                                $"UPDATE Sections SET MDT=GETDATE(),ManagerCode = {replacementEmployeeCode} WHERE SectionCode = @OrganizationStructureCode";
                            break;
                        case (short)OrganizationStructureTypeEnum.Section2:
                            strOrganizationStructureUpdate =
                                $"UPDATE Sections SET MDT=GETDATE(),ManagerCode2 = {replacementEmployeeCode} WHERE SectionCode = @OrganizationStructureCode";
                            break;
                        case (short)OrganizationStructureTypeEnum.Department:
                            strOrganizationStructureUpdate =
                                $"UPDATE Departments SET MDT=GETDATE(),ManagerCode = {replacementEmployeeCode} WHERE DepartmentCode = @OrganizationStructureCode";
                            break;
                        case (short)OrganizationStructureTypeEnum.Division:
                            strOrganizationStructureUpdate =
                                $"UPDATE Divisions SET MDT=GETDATE(),ManagerCode = {replacementEmployeeCode} WHERE DivisionCode = @OrganizationStructureCode";
                            break;
                        case (short)OrganizationStructureTypeEnum.ChiefAccountantCode:
                            strOrganizationStructureUpdate =
                                $"UPDATE Divisions SET MDT=GETDATE(),ChiefAccountantCode = {replacementEmployeeCode} WHERE DivisionCode = @OrganizationStructureCode";
                            break;
                        case (short)OrganizationStructureTypeEnum.FinancialControler:
                            strOrganizationStructureUpdate =
                                $"UPDATE Divisions SET MDT=GETDATE(),FinancialControlerCode = {replacementEmployeeCode} WHERE DivisionCode = @OrganizationStructureCode";
                            break;
                        case (short)OrganizationStructureTypeEnum.PersonalManagerCode:
                            strOrganizationStructureUpdate =
                                $"UPDATE Divisions SET MDT=GETDATE(),PersonalManagerCode = {replacementEmployeeCode} WHERE DivisionCode = @OrganizationStructureCode";
                            break;
                        case (short)OrganizationStructureTypeEnum.HrmanagerCode:
                            strOrganizationStructureUpdate =
                                $"UPDATE Divisions SET MDT=GETDATE(),HrmanagerCode = {replacementEmployeeCode} WHERE DivisionCode = @OrganizationStructureCode";
                            break;
                        case (short)OrganizationStructureTypeEnum.GeneralManagerCode:
                            strOrganizationStructureUpdate =
                                $"UPDATE Divisions SET MDT=GETDATE(),GeneralManagerCode = {replacementEmployeeCode} WHERE DivisionCode = @OrganizationStructureCode";
                            break;
                        case (short)OrganizationStructureTypeEnum.GovernmentRelationsOfficer:
                            strOrganizationStructureUpdate =
                                $"UPDATE Divisions SET MDT=GETDATE(),GovernmentRelationsOfficer = {replacementEmployeeCode} WHERE DivisionCode = @OrganizationStructureCode";
                            break;
                        case (short)OrganizationStructureTypeEnum.DirectorOfHumanResourcesCode:
                            strOrganizationStructureUpdate =
                                $"UPDATE Divisions SET MDT=GETDATE(),DirectorOfHumanResourcesCode = {replacementEmployeeCode} WHERE DivisionCode = @OrganizationStructureCode";
                            break;
                        case (short)OrganizationStructureTypeEnum.AccountantCode:
                            strOrganizationStructureUpdate =
                                $"UPDATE Divisions SET MDT=GETDATE(),AccountantCode = {replacementEmployeeCode} WHERE DivisionCode = @OrganizationStructureCode";
                            break;
                        case (short)OrganizationStructureTypeEnum.PayrollCode:
                            strOrganizationStructureUpdate =
                                $"UPDATE Divisions SET MDT=GETDATE(),PayrollCode = {replacementEmployeeCode} WHERE DivisionCode = @OrganizationStructureCode";
                            break;
                        case (short)OrganizationStructureTypeEnum.InformationTechnologyCode:
                            strOrganizationStructureUpdate =
                                $"UPDATE Divisions SET MDT=GETDATE(),InformationTechnologyCode = {replacementEmployeeCode} WHERE DivisionCode = @OrganizationStructureCode";
                            break;
                        case (short)OrganizationStructureTypeEnum.AccountsPayable1Code:
                            strOrganizationStructureUpdate =
                                $"UPDATE Divisions SET MDT=GETDATE(),AccountsPayable1Code = {replacementEmployeeCode} WHERE DivisionCode = @OrganizationStructureCode";
                            break;
                        case (short)OrganizationStructureTypeEnum.AccountsPayable2Code:
                            strOrganizationStructureUpdate =
                                $"UPDATE Divisions SET MDT=GETDATE(),AccountsPayable2Code = {replacementEmployeeCode} WHERE DivisionCode = @OrganizationStructureCode";
                            break;
                        case (short)OrganizationStructureTypeEnum.GeneralType:
                            strOrganizationStructureUpdate =
                                $"UPDATE GeneralTypes SET MDT=GETDATE(),ManagerCode = {replacementEmployeeCode} WHERE GeneralTypeCode = @OrganizationStructureCode";
                            break;
                        case (short)OrganizationStructureTypeEnum.Project:
                            strOrganizationStructureUpdate =
                                $"UPDATE Projects SET MDT=GETDATE(),ManagerCode = {replacementEmployeeCode} WHERE ProjectCode = @OrganizationStructureCode";
                            break;
                        case (short)OrganizationStructureTypeEnum.Fleetiveness:
                            // The Location manager changes only when the configured level equals
                            // OrganizationStructureForColleges; otherwise the statement stays null
                            // and the entry is skipped.
                            if (organizationStructureLevel == (int)ConfigParameterEnum.OrganizationStructureForColleges)
                            {
                                strOrganizationStructureUpdate =
                                    $"UPDATE Location SET MDT=GETDATE(),ManagerCode = {replacementEmployeeCode} WHERE LocationCode = @OrganizationStructureCode";
                            }
                            break;
                        case (short)OrganizationStructureTypeEnum.Org4:
                            // Org4 follows the opposite rule: its manager changes only when the
                            // configured level is not OrganizationStructureForColleges.
                            if (organizationStructureLevel != (int)ConfigParameterEnum.OrganizationStructureForColleges)
                            {
                                strOrganizationStructureUpdate =
                                    $"UPDATE Org4 SET MDT=GETDATE(),ManagerCode = {replacementEmployeeCode} WHERE Org4Code = @OrganizationStructureCode";
                            }
                            break;
                        case (short)OrganizationStructureTypeEnum.Org5:
                            strOrganizationStructureUpdate =
                                $"UPDATE Org5 SET MDT=GETDATE(),ManagerCode = {replacementEmployeeCode} WHERE Org5Code = @OrganizationStructureCode";
                            break;
                        case (short)OrganizationStructureTypeEnum.Org6:
                            strOrganizationStructureUpdate =
                                $"UPDATE Org6 SET MDT=GETDATE(),ManagerCode = {replacementEmployeeCode} WHERE Org6Code = @OrganizationStructureCode";
                            break;
                        case (short)OrganizationStructureTypeEnum.Org7:
                            strOrganizationStructureUpdate =
                                $"UPDATE Org7 SET ManagerCode = {replacementEmployeeCode} WHERE Org7Code = @OrganizationStructureCode";
                            break;
                        case (short)OrganizationStructureTypeEnum.Org8:
                            strOrganizationStructureUpdate =
                                $"UPDATE Org8 SET MDT=GETDATE(),ManagerCode = {replacementEmployeeCode} WHERE Org8Code = @OrganizationStructureCode";
                            break;
                        case (short)OrganizationStructureTypeEnum.Org9:
                            strOrganizationStructureUpdate =
                                $"UPDATE Org9 SET MDT=GETDATE(),ManagerCode = {replacementEmployeeCode} WHERE Org9Code = @OrganizationStructureCode";
                            break;
                    }

                    // A type code with no matching case, or a level rule that left the statement
                    // unset, sends no command and adds nothing to rowUpdated.
                    if (!string.IsNullOrEmpty(strOrganizationStructureUpdate))
                    {
                        rowUpdated += db.Execute(strOrganizationStructureUpdate.ToString(), new { OrganizationStructureCode = replacementOrganizationStructureModel.OrganizationStructureCode });
                    }
                }
            }

            return rowUpdated;
        }

        /// <summary>
        /// Tries to add the decimal(11,0) WebLinkSerial column to Promotions on the given
        /// connection. Any exception is swallowed, including the one SQL Server raises when the
        /// column already exists, so repeated calls go on without error.
        /// </summary>
        private static void AddWebLinkSerialToPromotions(IDbConnection db)
        {
            try
            {
                //in case ALTER TABLE if it is not added before
                string alterQuery = "alter table Promotions  add   WebLinkSerial decimal(11, 0)";
                db.Execute(alterQuery.ToString());
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Posts approved assignment requests to payroll as EmployeesSubContracts rows, using the
        /// same mainType guard, filters and ref requestId handling as SaveTransferRequest.
        /// </summary>
        private void SaveAssignmentRequest(string connectionString, string payrollConnectionString, byte mainType, ref long requestId)
        {
            if (mainType != 0)
            {
                return;
            }

            StringBuilder sbQuery = new StringBuilder();
            // Reads only the assignment fields the insert needs; each column fills the model
            // property that Dapper then binds by name.
            sbQuery.AppendLine(" SELECT WF_AssignmentRequests.MasterRequestCode,EmployeeCode,WF_AssignmentRequests.Notes,ContractStartDate ");
            sbQuery.AppendLine(" ,ContractEndDate,SubContractCode,CurrencyCode,SalaryPayWayCode,BandCode,Amount,SectionCode,CostCenter ");
            sbQuery.AppendLine(" ,ProjectCode,PositionCode ");
            sbQuery.AppendLine(" FROM dbo.WF_MasterRequests  ");
            sbQuery.AppendLine("  inner join WF_AssignmentRequests on WF_AssignmentRequests.MasterRequestCode=WF_MasterRequests.MasterRequestCode ");
            sbQuery.AppendLine("  where  DepartmentApproval=1  and MainType=0 and WF_MasterRequests.IsSynced=0 and  (Canceled is null or Canceled=0)");
            sbQuery.AppendLine($"  and CancelRequestNumber is null and WF_MasterRequests.RequestTypeCode={(byte)RequestTypes.AssignmentRequest} ");
            if (requestId > 0)
                sbQuery.AppendLine($" and WF_MasterRequests.MasterRequestCode={requestId} ");
            List<AssignmentRequestModel> lstAssignmentRequest = DapperDataLayer.Query<AssignmentRequestModel>(connectionString, sbQuery.ToString()).ToList();


            if (lstAssignmentRequest.Count == 0)
                return;



            foreach (var lstItem in lstAssignmentRequest)
            {
                requestId = lstItem.MasterRequestCode;
                // insertRow is declared outside the connection block so it can still be checked
                // after the payroll connection has been disposed.
                int insertRow = 0;
                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    using (IDbConnection payrollDb = new SqlConnection(payrollConnectionString))
                    {
                        // An existing subcontract with the same employee, start date and end date
                        // counts as already posted, so insertRow stays 0.
                        if (payrollDb.Query<int>(" SELECT  Serial from dbo.EmployeesSubContracts where [EmployeeCode]=@EmployeeCode and SubContractDate=@ContractStartDate and SubContractExpireDate =@ContractEndDate ", new { EmployeeCode = lstItem.EmployeeCode, ContractStartDate = lstItem.ContractStartDate, ContractEndDate = lstItem.ContractEndDate }).Count() == 0)//check if not added before to payroll system
                        {

                            // Uses the same max-plus-one numbering as Promotions: a table whose
                            // highest Serial is 9 gives 10, and an empty table gives 1.
                            int serial = payrollDb.Query<int>("SELECT  isnull(max(Serial),0) from dbo.EmployeesSubContracts ").FirstOrDefault() + 1;

                            StringBuilder strQueryInsert = new StringBuilder();
                            strQueryInsert.AppendLine(" INSERT INTO dbo.EmployeesSubContracts  (Serial,EmployeeCode ,SubContractCode,SubContractDate,SubContractExpireDate ");
                            strQueryInsert.AppendLine("  ,AssignmentTitle,RecordAddBy,RecordAddDate,MDT,BandCode,CurrencyCode,SalaryPayWayCode");
                            strQueryInsert.AppendLine(" ,Amount,SectionCode,CostCenter,Closed,SubContractPositionCode )  ");
                            strQueryInsert.AppendLine($" VALUES({serial},@EmployeeCode,@SubContractCode,@ContractStartDate,@ContractEndDate");
                            // RecordAddBy is always the literal 'WEB Request'; the request notes
                            // become AssignmentTitle, and CreationDate and MDT are bound from
                            // model properties of those names.
                            strQueryInsert.AppendLine(" ,@Notes,'WEB Request',@CreationDate,@MDT,@BandCode,@CurrencyCode,@SalaryPayWayCode");
                            strQueryInsert.AppendLine($"  ,@Amount,@SectionCode,@CostCenter,0,@PositionCode) ");

                            insertRow = payrollDb.Execute(strQueryInsert.ToString(), lstItem);
                        }
                    }
                    // When nothing was inserted, continue leaves the using block without Complete,
                    // so the scope rolls back. It also skips the sync update, so the request stays
                    // unsynced and is picked up again on the next run, unlike transfers.
                    if (insertRow == 0)
                    {
                        continue;
                    }
                    scope.Complete();
                }
                // Reached only after a committed insert, and run outside the scope on the workflow
                // connection.
                UpdateMasterRequestIsSync(connectionString, lstItem.MasterRequestCode);//Update Sync
            }
        }
    }
}
