/*
 * Copies approved workflow requests from a branch database into a payroll database, and computes
 * promotion salary totals. The two public sync methods follow one pattern. Each reads approved,
 * not-yet-synced rows from the branch and resolves the creator and modifier user names. It then
 * either refreshes the cancel number of a matching payroll row or inserts a full copy, and finally
 * marks the branch row IsSynced=1. The ref argument narrows the read to one request when it is
 * positive, and on return holds the code of the last request processed. UpdatePromotionSalary
 * works on an in-memory promotion model instead, summing its detail amounts with a lookup against
 * the Basis table.
 */
using Dapper;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using DALTATO.Dapper;
using System;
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
        /// Adds detail amounts onto the salary fields already on the model rather than resetting
        /// them, so a second call on the same model adds the amounts again. Example: band 1 (new
        /// 5000, old 4000) and band 2 (new 1000, old 800) are both not out of total, and band 3
        /// (new 300) is out of total. Starting from zero, NewSalary becomes 6000, OldSalary becomes
        /// 4800 and IncreasesAmount becomes 1200, with band 3 ignored.
        /// </summary>
        private void UpdatePromotionSalary(PromotionRequestModel promotionRequest, IDbConnection db)
        {
            foreach (var item in promotionRequest.WF_PromotionRequestDetail)
            {
                // One query per detail row on the supplied connection. If Basis has no row for the
                // band, FirstOrDefault yields false and the amount is counted in the totals.
                var outOfTotal = db.Query<bool>($"SELECT  OutofTotal from dbo.Basis where BandCode=@BandCode ", new
                {
                    BandCode = item.BandCode
                }).FirstOrDefault();

                if (!outOfTotal)
                {
                    promotionRequest.NewSalary = promotionRequest.NewSalary + item.NewAmount;
                    promotionRequest.OldSalary = promotionRequest.OldSalary + item.OldAmount;

                    // Currency amounts are summed only for details with a non-zero currency code.
                    // GetValueOrDefault makes null amounts count as zero and lets a null running
                    // total start from zero.
                    if (item.CurrencyCode != 0)
                    {
                        promotionRequest.NewExSalary = promotionRequest.NewExSalary.GetValueOrDefault() + item.NewAmountCurrency.GetValueOrDefault();
                        promotionRequest.OldExSalary = promotionRequest.OldExSalary.GetValueOrDefault() + item.OldAmountCurrency.GetValueOrDefault();
                    }
                }
            }

            // Computed after the loop from the accumulated totals, so they include any starting
            // values the model carried in.
            promotionRequest.IncreasesAmount = promotionRequest.NewSalary - promotionRequest.OldSalary;
            promotionRequest.IncreasesCurrencyAmount = promotionRequest.NewExSalary.GetValueOrDefault() - promotionRequest.OldExSalary.GetValueOrDefault();
            // Basic salary is taken from the first detail with band 1. With no such detail,
            // FirstOrDefault gives the default value of the amount type.
            promotionRequest.NewBasicSalary = promotionRequest.WF_PromotionRequestDetail.Where(w => w.BandCode == 1).Select(p => p.NewAmount)
                .FirstOrDefault();
            promotionRequest.OldBasicSalary = promotionRequest.WF_PromotionRequestDetail.Where(w => w.BandCode == 1).Select(p => p.OldAmount)
                .FirstOrDefault();

            // The currency code comes from GetCurrencyCode for the employee on the same
            // connection, independent of the detail rows.
            promotionRequest.CurrencyCode= GetCurrencyCode(db,promotionRequest.EmployeeCode);
            // Basic currency amounts are set only when some band 1 detail has a non-zero currency
            // code; otherwise they keep whatever the model held. The values are read from the
            // first band 1 detail, which need not be the one that passed the test.
            if (promotionRequest.WF_PromotionRequestDetail.Any(w => w.BandCode == 1 && w.CurrencyCode != 0))
            {
                promotionRequest.NewBasicCurrency = promotionRequest.WF_PromotionRequestDetail.Where(w => w.BandCode == 1).Select(p => p.NewAmountCurrency)
                    .FirstOrDefault();
                promotionRequest.OldBasicCurrency = promotionRequest.WF_PromotionRequestDetail.Where(w => w.BandCode == 1).Select(p => p.OldAmountCurrency)
                    .FirstOrDefault();
            }
        }

        /// <summary>
        /// Pushes approved, unsynced air ticket requests, together with their selected offer, into
        /// payroll. Each request is written with separate statements and no transaction scope. A
        /// request still unsynced in the branch on a later run takes the update path if its payroll
        /// row already exists.
        /// </summary>
        public void SyncAirTicketRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, ref long airTicketRequestCode)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT WF_AirTicketRequest.AirTicketRequestCode,EmployeeCode,TicketFromDate,TicketFromDateHijri,");
            query.Append("TicketToDate,TicketToDateHijri,Comment,TrackCode,DepartmentApproval,CancelRequestNumber,CreatedBy,CreationDate,CreationDateHijri,Closed,PYear,");
            query.Append("Period,MainType,ModifiedBy,ModificationDate,ModificationDateHijri,AirTicketConditionCode,GoingAirlineCode,BackAirlineCode,AdultsCount,");
            query.Append("ChildrensCount,InfantsCount,IsVoucher,AmountBalance,AmountAgreement,PaymentPeriod,PaymentYear,WF_AirTicketOffer.GoingFromDate,");
            query.Append("WF_AirTicketOffer.GoingFromDateHijri,WF_AirTicketOffer.GoingToDate,WF_AirTicketOffer.GoingToDateHijri,WF_AirTicketOffer.BackFromDate,");
            query.Append("WF_AirTicketOffer.BackFromDateHijri,WF_AirTicketOffer.BackToDate,WF_AirTicketOffer.BackToDateHijri,WF_AirTicketOffer.AirlinesCompanyCode,");
            query.Append("WF_AirTicketOffer.AdultPrice,WF_AirTicketOffer.ChildPrice,WF_AirTicketOffer.InfantPrice ");
            query.Append("FROM dbo.WF_AirTicketRequest LEFT JOIN WF_AirTicketOffer ON WF_AirTicketOffer.AirTicketRequestCode=WF_AirTicketRequest.AirTicketRequestCode ");
            // Because the WHERE clause tests the offer's IsSelected, only requests with a selected
            // offer row are returned, and a request with several selected offers appears once per
            // offer.
            query.Append("WHERE DepartmentApproval=1  and IsSynced=0 AND WF_AirTicketOffer.IsSelected=1 ");
            // A positive code restricts the read to that one request; zero or a negative value
            // syncs every pending request.
            if (airTicketRequestCode > 0)
            {
                query.AppendLine($" and WF_AirTicketRequest.AirTicketRequestCode={airTicketRequestCode} ");
            }

            var airTicketRequests = DapperDataLayer.Query<AirTicketRequestModel>(branchConnectionString, query.ToString(), null).ToList();

            // With nothing to sync, the method returns before opening a payroll connection and
            // leaves the ref argument unchanged.
            if (airTicketRequests.Count == 0)
            {
                return;
            }

            foreach (var airTicketRequest in airTicketRequests)
            {
                // The ref argument is overwritten at the start of each iteration. After the loop
                // it holds the last request's code, and if an exception escapes it holds the code
                // of the request being processed.
                airTicketRequestCode = airTicketRequest.AirTicketRequestCode;
                airTicketRequest.Closed = false;
                // Closed is forced to false so the payroll copy starts open whatever the branch
                // state. MDT is stamped with local time just before the write.
                airTicketRequest.MDT = DateTime.Now;
                // User names are looked up in the branch SecurityUser table; if no user matches,
                // FirstOrDefault leaves the name null.
                airTicketRequest.CreatedByUserName = DapperDataLayer.Query<string>(branchConnectionString,
                    $"SELECT  UserName from dbo.SecurityUser where SecurityUserCode={airTicketRequest.CreatedBy}", null).FirstOrDefault();

                // The modifier lookup is skipped when ModifiedBy is null, leaving
                // ModifiedByUserName unset.
                if (airTicketRequest.ModifiedBy != null)
                {
                    airTicketRequest.ModifiedByUserName = DapperDataLayer.Query<string>(branchConnectionString,
                        $"SELECT  UserName from dbo.SecurityUser where SecurityUserCode={airTicketRequest.ModifiedBy}", null).FirstOrDefault();
                }
                using IDbConnection trconnection = new SqlConnection(payrollConnectionString);

                // Existing payroll rows are matched by employee and ticket start date, not by
                // request code. Two branch requests for the same employee and start date therefore
                // map to one payroll row, and a match only refreshes CancelRequestNumber.
                if (trconnection.Query<int>("SELECT  EmployeeCode from dbo.WF_AirTicketRequest where EmployeeCode=@code and TicketFromDate=@TicketFromDate"
                   , new { code = airTicketRequest.EmployeeCode, TicketFromDate = airTicketRequest.TicketFromDate }).Count() > 0)
                {
                    var executeNonQueryUpdate = "Update dbo.WF_AirTicketRequest   set CancelRequestNumber=@CancelRequestNumber  where EmployeeCode=@EmployeeCode and TicketFromDate=@TicketFromDate";
                    // Dapper binds @CancelRequestNumber, @EmployeeCode and @TicketFromDate from
                    // the model's properties of the same names.
                    trconnection.Execute(executeNonQueryUpdate, airTicketRequest);
                }
                else
                {
                    // Apostrophes in the comment are replaced with backticks before the insert.
                    airTicketRequest.Comment = airTicketRequest.Comment.Replace("'", "`");
                    StringBuilder command = new StringBuilder();
                    command.Append("INSERT INTO dbo.WF_AirTicketRequest ");
                    // The offer columns (going and back dates, airline company, prices) go into
                    // the same payroll row as the request, so the payroll table holds the
                    // flattened join result.
                    command.Append("(AirTicketRequestCode,EmployeeCode,TicketFromDate,TicketFromDateHijri,TicketToDate,TicketToDateHijri,Comment,TrackCode,DepartmentApproval,CancelRequestNumber,");
                    command.Append("CreatedByUserName,CreatedBy,CreationDate,CreationDateHijri,Closed,PYear,Period,MainType,ModifiedByUserName,ModifiedBy,ModificationDate,");
                    command.Append("ModificationDateHijri,AirTicketConditionCode,GoingAirlineCode,BackAirlineCode,GoingFromDate,GoingFromDateHijri,GoingToDate,GoingToDateHijri,");
                    command.Append("BackFromDate,BackFromDateHijri,BackToDate,BackToDateHijri,AirlinesCompanyCode,AdultPrice,ChildPrice,InfantPrice,AdultsCount,ChildrensCount,");
                    command.Append("InfantsCount,IsVoucher,AmountBalance,AmountAgreement,PaymentPeriod,PaymentYear,MDT) ");
                    command.Append("VALUES(@AirTicketRequestCode,@EmployeeCode,@TicketFromDate,@TicketFromDateHijri,@TicketToDate,@TicketToDateHijri,@Comment,@TrackCode,@DepartmentApproval,@CancelRequestNumber,");
                    command.Append("@CreatedByUserName,@CreatedBy,@CreationDate,@CreationDateHijri,@Closed,@PYear,@Period,@MainType,@ModifiedByUserName,@ModifiedBy,@ModificationDate,");
                    command.Append("@ModificationDateHijri,@AirTicketConditionCode,@GoingAirlineCode,@BackAirlineCode,@GoingFromDate,@GoingFromDateHijri,@GoingToDate,@GoingToDateHijri,");
                    command.Append("@BackFromDate,@BackFromDateHijri,@BackToDate,@BackToDateHijri,@AirlinesCompanyCode,@AdultPrice,@ChildPrice,@InfantPrice,@AdultsCount,@ChildrensCount,");
                    command.Append("@InfantsCount,@IsVoucher,@AmountBalance,@AmountAgreement,@PaymentPeriod,@PaymentYear,@MDT)");

                    trconnection.Execute(command.ToString(), airTicketRequest);
                }

                // Marks the branch request synced after either path. An exception from the payroll
                // write skips this line, so the request stays pending for the next run.
                DapperDataLayer.Execute(branchConnectionString, $"update WF_AirTicketRequest set  IsSynced =1 where AirTicketRequestCode={airTicketRequest.AirTicketRequestCode}");
            }
        }

        /// <summary>
        /// Pushes approved, unsynced new hire requests and their salary details into payroll. Here
        /// each request's payroll writes run inside a TransactionScope, and existing payroll rows
        /// are matched by NewHireRequestCode.
        /// </summary>
        public void SyncNewHireRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, ref long newHireRequestCode)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT NewHireRequestCode,TrackCode,DepartmentApproval,CancelRequestNumber,CreatedBy,CreationDate,");
            query.Append("CreationDateHijri,Closed,MainType,ModifiedBy,ModificationDate,ModificationDateHijri,EmployeeCode,Name,Arabic_Name,BirthDate,BirthDateHijri,");
            query.Append("NationalityCode,MaritalCode,GenderCode,LocationCode,DivisionCode,DepartmentCode,SectionCode,PositionCode,LevelCode,SecurityLevel,CurrencyCode,");
            query.Append("VacationCalcCode,ContractCode,GeneralTypeCode,HRStatusCode,HiringDate,HiringDateHijri,ContractDate,ContractDateHijri,ProbationEndDate,");
            query.Append("ProbationEndDateHijri,ContractEndDate,ContractEndDateHijri,TotalSalary,TotalSalaryLocal,InsuranceCode,InsurerCode,InsuranceNumber,");
            query.Append("InsuranceDate,InsuranceDateHijri,EmployeeBasic,CompanyBasic,EmployeeVariable,CompanyVariable,EmployeeTotal,CompanyTotal,HRApproval,");
            query.Append("HRApprovalUserCode,HRApprovalDate,HRApprovalComment,HRApprovalDateHijri,BasicMaxLimit,VariableMaxLimit,IDTypeCode,IDCityCode,PassportNumber");
            query.Append(",PassportIssueFromAR,PassportIssueFromEN,PassportIssueDate,PassportIssueDateHijri,PassportExpireDate,PassportExpireDateHijri,IDPoliceStation,");
            query.Append("AirTicketAdultCount,AirTicketChildCount,AirTicketInfantCount,AirTicketForEveryYearCode,TicketTypeCode,ClassTypeCode,EmploymentStatusCode,");
            query.Append("HousingAmount,EducationAllowanceAmount,NoEligibleDependent,OvertimeEligibility,DestinationAirlineCode,TicketReservationTypeCode,ReligionCode,");
            query.Append("CurrentAddress,IDAddress,CubeIssueDate,CubeIssuePlace,CubeSavedDate,MilitaryCityCode,MilitaryDate,MilitaryExpireDate,District,CertificationNumber,");
            query.Append("StandbyExpireDate,MilitaryCode,CurrentAddressAr,CityCode,CubeCardNo,IdNumber,IdIssueFrom,IdIssueFromArabic,IdIssueDate,IdExpireDate,BirthCityCode");
            query.Append(",BirthDestination,BirthDestinationArabic,IdIssueDateHijri,IdExpireDateHijri,ForeignerUserCode,EmployeeImage,CardNumber,IssuePlace,IssueDate");
            query.Append(",IssueDateHijri,ExpireDate,ExpireDateHijri,HealthInsuranceTypeCode,ResidenceCode,ResidenceNumber,ResidenceJob,ResidenceSource,ResidenceIssueDate");
            query.Append(",ResidenceIssueDateHijri,ResidenceExpireDate,ResidenceExpireDateHijri,EntryNumber,EntryPort,EntryDate,EntryDateHijri,EstablishmentCode,VisaNumber");
            query.Append(",Email,Mobile FROM dbo.WF_NewHireRequest ");
            query.Append("WHERE DepartmentApproval=1 and IsSynced=0 ");
            // As with air tickets, a positive code restricts the read to one request, and
            // otherwise every pending request is read.
            if (newHireRequestCode > 0)
            {
                query.AppendLine($" and WF_newHireRequest.NewHireRequestCode={newHireRequestCode} ");
            }
            var newHireRequestModels = DapperDataLayer.Query<NewHireRequestModel>(branchConnectionString, query.ToString(), null).ToList();

            // Returns early without touching the ref argument when no request is pending.
            if (newHireRequestModels.Count == 0)
            {
                return;
            }

            foreach (var newHireRequest in newHireRequestModels)
            {
                newHireRequest.Closed = false;
                // The ref argument tracks the request currently being processed and ends holding
                // the last one's code.
                newHireRequestCode = newHireRequest.NewHireRequestCode;
                newHireRequest.CreatedByUserName = DapperDataLayer.Query<string>(branchConnectionString,
                    $"SELECT  UserName from dbo.SecurityUser where SecurityUserCode={newHireRequest.CreatedBy}", null).FirstOrDefault();

                if (newHireRequest.ModifiedBy != null)
                {
                    newHireRequest.ModifiedByUserName = DapperDataLayer.Query<string>(branchConnectionString,
                        $"SELECT  UserName from dbo.SecurityUser where SecurityUserCode={newHireRequest.ModifiedBy}", null).FirstOrDefault();
                }

                // Salary details are read from the branch before the transaction scope opens, so
                // this read is not part of the payroll transaction.
                var salaryDetails = DapperDataLayer.Query<SalaryDetailModel>(branchConnectionString, "SELECT SalaryDetailCode,BandCode,Amount,CurrencyCode,LocalAmount,Insurable,NewHireRequestCode,"
                    + $"LocalAmountNumberingEn,LocalAmountNumberingAr FROM dbo.WF_SalaryDetail  where  NewHireRequestCode={newHireRequest.NewHireRequestCode} ", null).ToList();

                // Required joins an ambient transaction if the caller has one and otherwise starts
                // a new one. The payroll connection is created inside the scope, so it enlists
                // when Dapper opens it.
                using (TransactionScope ss = new TransactionScope(TransactionScopeOption.Required))
                {
                    using IDbConnection trconnection = new SqlConnection(payrollConnectionString);
                    // Counts the rows written for this request; the scope commits only when the
                    // count ends above zero.
                    var effectedRows = 0;
                    // A payroll row with the same NewHireRequestCode means the request was copied
                    // earlier. Only CancelRequestNumber is refreshed, and the salary details are
                    // left untouched.
                    if (trconnection.Query<int>("SELECT  EmployeeCode from dbo.WF_NewHireRequest where NewHireRequestCode=@code"
                   , new { code = newHireRequest.NewHireRequestCode }).Count() > 0)
                    {
                        var executeNonQueryUpdate = "Update dbo.WF_NewHireRequest   set CancelRequestNumber=@CancelRequestNumber where NewHireRequestCode=@NewHireRequestCode";
                        effectedRows = trconnection.Execute(executeNonQueryUpdate, newHireRequest);
                    }
                    else
                    {
                        StringBuilder command = new StringBuilder();
                        command.Append("INSERT INTO dbo.WF_NewHireRequest ");
                        command.Append("(NewHireRequestCode,TrackCode,DepartmentApproval,CancelRequestNumber,CreatedBy,CreationDate,CreationDateHijri,Closed,MainType,ModifiedBy,ModificationDate,ModificationDateHijri,");
                        command.Append("EmployeeCode,Name,Arabic_Name,BirthDate,BirthDateHijri,NationalityCode,MaritalCode,GenderCode,LocationCode,DivisionCode,DepartmentCode,SectionCode,");
                        command.Append("PositionCode,LevelCode,SecurityLevel,CurrencyCode,VacationCalcCode,ContractCode,GeneralTypeCode,HRStatusCode,HiringDate,HiringDateHijri,ContractDate,");
                        command.Append("ContractDateHijri,ProbationEndDate,ProbationEndDateHijri,ContractEndDate,ContractEndDateHijri,TotalSalary,TotalSalaryLocal,InsuranceCode,InsurerCode,");
                        command.Append("InsuranceNumber,InsuranceDate,InsuranceDateHijri,EmployeeBasic,CompanyBasic,EmployeeVariable,CompanyVariable,EmployeeTotal,CompanyTotal,BasicMaxLimit,");
                        command.Append("VariableMaxLimit,CreatedByUserName,ModifiedByUserName,IDTypeCode,IDCityCode,PassportNumber,PassportIssueFromAR,PassportIssueFromEN,PassportIssueDate,");
                        command.Append("PassportIssueDateHijri,PassportExpireDate,PassportExpireDateHijri,IDPoliceStation,AirTicketAdultCount,AirTicketChildCount,AirTicketInfantCount,");
                        command.Append("AirTicketForEveryYearCode,TicketTypeCode,ClassTypeCode,EmploymentStatusCode,HousingAmount,EducationAllowanceAmount,NoEligibleDependent,OvertimeEligibility,");
                        command.Append("DestinationAirlineCode,TicketReservationTypeCode,ReligionCode,CurrentAddress,IDAddress,CubeIssueDate,CubeIssuePlace,CubeSavedDate,MilitaryCityCode,");
                        command.Append("MilitaryDate,MilitaryExpireDate,District,CertificationNumber,StandbyExpireDate,MilitaryCode,CurrentAddressAr,CityCode,CubeCardNo,IdNumber,IdIssueFrom,");
                        command.Append("IdIssueFromArabic,IdIssueDate,IdExpireDate,BirthCityCode,BirthDestination,BirthDestinationArabic,IdIssueDateHijri,IdExpireDateHijri,ForeignerUserCode,");
                        command.Append("EmployeeImage,CardNumber,IssuePlace,IssueDate,IssueDateHijri,ExpireDate,ExpireDateHijri,HealthInsuranceTypeCode,ResidenceCode,ResidenceNumber,");
                        command.Append("ResidenceJob,ResidenceSource,ResidenceIssueDate,ResidenceIssueDateHijri,ResidenceExpireDate,ResidenceExpireDateHijri,EntryNumber,EntryPort,EntryDate,");
                        command.Append("EntryDateHijri,EstablishmentCode,VisaNumber,Email,Mobile) ");
                        command.Append("VALUES ");
                        command.Append("(@NewHireRequestCode,@TrackCode,@DepartmentApproval,@CancelRequestNumber,@CreatedBy,@CreationDate,@CreationDateHijri,@Closed,@MainType,@ModifiedBy,@ModificationDate,@ModificationDateHijri,");
                        command.Append("@EmployeeCode,@Name,@Arabic_Name,@BirthDate,@BirthDateHijri,@NationalityCode,@MaritalCode,@GenderCode,@LocationCode,@DivisionCode,@DepartmentCode,@SectionCode,");
                        command.Append("@PositionCode,@LevelCode,@SecurityLevel,@CurrencyCode,@VacationCalcCode,@ContractCode,@GeneralTypeCode,@HRStatusCode,@HiringDate,@HiringDateHijri,@ContractDate,");
                        command.Append("@ContractDateHijri,@ProbationEndDate,@ProbationEndDateHijri,@ContractEndDate,@ContractEndDateHijri,@TotalSalary,@TotalSalaryLocal,@InsuranceCode,@InsurerCode,");
                        command.Append("@InsuranceNumber,@InsuranceDate,@InsuranceDateHijri,@EmployeeBasic,@CompanyBasic,@EmployeeVariable,@CompanyVariable,@EmployeeTotal,@CompanyTotal,@BasicMaxLimit,");
                        command.Append("@VariableMaxLimit,@CreatedByUserName,@ModifiedByUserName,@IDTypeCode,@IDCityCode,@PassportNumber,@PassportIssueFromAR,@PassportIssueFromEN,@PassportIssueDate,");
                        command.Append("@PassportIssueDateHijri,@PassportExpireDate,@PassportExpireDateHijri,@IDPoliceStation,@AirTicketAdultCount,@AirTicketChildCount,@AirTicketInfantCount,");
                        command.Append("@AirTicketForEveryYearCode,@TicketTypeCode,@ClassTypeCode,@EmploymentStatusCode,@HousingAmount,@EducationAllowanceAmount,@NoEligibleDependent,@OvertimeEligibility,");
                        command.Append("@DestinationAirlineCode,@TicketReservationTypeCode,@ReligionCode,@CurrentAddress,@IDAddress,@CubeIssueDate,@CubeIssuePlace,@CubeSavedDate,@MilitaryCityCode,");
                        command.Append("@MilitaryDate,@MilitaryExpireDate,@District,@CertificationNumber,@StandbyExpireDate,@MilitaryCode,@CurrentAddressAr,@CityCode,@CubeCardNo,@IdNumber,@IdIssueFrom,");
                        command.Append("@IdIssueFromArabic,@IdIssueDate,@IdExpireDate,@BirthCityCode,@BirthDestination,@BirthDestinationArabic,@IdIssueDateHijri,@IdExpireDateHijri,@ForeignerUserCode,");
                        command.Append("@EmployeeImage,@CardNumber,@IssuePlace,@IssueDate,@IssueDateHijri,@ExpireDate,@ExpireDateHijri,@HealthInsuranceTypeCode,@ResidenceCode,@ResidenceNumber,");
                        command.Append("@ResidenceJob,@ResidenceSource,@ResidenceIssueDate,@ResidenceIssueDateHijri,@ResidenceExpireDate,@ResidenceExpireDateHijri,@EntryNumber,@EntryPort,@EntryDate,");
                        command.Append("@EntryDateHijri,@EstablishmentCode,@VisaNumber,@Email,@Mobile)");

                        // The insert's row count seeds the counter, and each salary detail insert
                        // adds its own count.
                        effectedRows = trconnection.Execute(command.ToString(), newHireRequest);

                        // The Where repeats the filter already applied in the SQL above, so every
                        // fetched detail passes. SalaryDetailCode is not in the column list, so
                        // the payroll rows do not carry the branch keys.
                        foreach (var salaryDetail in salaryDetails.Where(w => w.NewHireRequestCode == newHireRequest.NewHireRequestCode))
                        {
                            StringBuilder querySalary = new StringBuilder();
                            querySalary.Append("  INSERT INTO dbo.WF_SalaryDetail   ");
                            querySalary.Append("  (BandCode,Amount,CurrencyCode,LocalAmount,Insurable,NewHireRequestCode,LocalAmountNumberingEn,LocalAmountNumberingAr) ");
                            querySalary.Append(" VALUES(@BandCode,@Amount,@CurrencyCode,@LocalAmount,@Insurable,@NewHireRequestCode,@LocalAmountNumberingEn,@LocalAmountNumberingAr) ");
                            effectedRows += trconnection.Execute(querySalary.ToString(), salaryDetail);
                        }
                    }
                    // If nothing was written, for example an update that matched no row, Complete
                    // is not called and disposing the scope rolls the writes back.
                    if (effectedRows > 0)
                    {
                        ss.Complete();
                    }
                }

                // Runs after the scope is disposed and on the branch connection, outside the
                // payroll transaction, whether or not Complete was called. The branch row is
                // therefore marked synced whenever the block exits without an exception.
                DapperDataLayer.Execute(branchConnectionString, $"update WF_NewHireRequest set  IsSynced =1 where NewHireRequestCode={newHireRequest.NewHireRequestCode}");
            }
        }
    }
}
