/*
 * Exposes the workflow module's request, signature, detail and lookup entities as Entity Framework
 * Core sets on WorkflowContext, and chooses the database provider for each context instance.
 * Callers query or add through these DbSet properties. EF Core fills the properties in when the
 * context is created and sends tracked changes to the branch database on SaveChanges.
 * OnConfiguring runs before the first query or save and reads AppConfiguration.IsPostgreSql and
 * ConnectionManager.BranchConnectionString at that moment, so both must hold their values before a
 * context is first used. On the SQL Server path, queries that load collections are split into
 * several statements.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.Entities.FinancialRequests;
using DAL.Workflow.Entities.InventoryRequests;
using DAL.Workflow.Entities.PurchasesRequests;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.Entities.TrainingCoursesRequests;
using Microsoft.EntityFrameworkCore;
using SST.Dapper.Query;
using SST.ExtensionMethods;
using System;

namespace DAL.Workflow.ApplicationContext
{
    public partial class WorkflowContext : DbContext
    {
        /// <summary>
        /// EF Core finds each public DbSet property with a setter when the context is constructed
        /// and assigns it a set, so none of these needs initializing by hand; each property's
        /// element type also enters the model.
        /// </summary>
        public virtual DbSet<LetterAuthentication> LetterAuthentications { get; set; }
        /// <summary>
        /// The properties are virtual, so a derived context, such as a test double, can override a
        /// set and return substitute data without touching the database.
        /// </summary>
        public virtual DbSet<IntroductionletterRequest> IntroductionletterRequests { get; set; }
        /// <summary>
        /// Adding to or removing from any of these sets only changes the context's tracked state;
        /// nothing reaches the database until SaveChanges is called on the same context.
        /// </summary>
        public virtual DbSet<MedicalInquiryRequest> MedicalInquiryRequests { get; set; }
        public virtual DbSet<ReimbursementRequest> ReimbursementRequests { get; set; }
        public virtual DbSet<ReimbursementDocument> ReimbursementDocuments { get; set; }
        public virtual DbSet<PermissionRequest> PermissionRequests { get; set; }
        public virtual DbSet<PermissionRequestSignature> PermissionRequestSignatures { get; set; }
        public virtual DbSet<VacationType> VacationTypes { get; set; }
        public virtual DbSet<VacationRequest> VacationRequests { get; set; }
        public virtual DbSet<VacationRequestSignature> VacationRequestSignatures { get; set; }
        /// <summary>
        /// Removing one of these properties does not on its own drop the entity from the model if
        /// another entity still reaches it through a navigation property; it stays mapped, but its
        /// conventional table name becomes the class name instead of the property name.
        /// </summary>
        public virtual DbSet<FingerPrintRequest> FingerPrintRequests { get; set; }
        public virtual DbSet<FingerPrintRequestAreaUnit> FingerPrintRequestAreaUnits { get; set; }
        public virtual DbSet<FingerPrintRequestPositionTask> FingerPrintRequestPositionTasks { get; set; }
        public virtual DbSet<FingerPrintRequestSignature> FingerPrintRequestSignatures { get; set; }
        public virtual DbSet<FingerPrintType> FingerPrintTypes { get; set; }
        public virtual DbSet<FingerPrintTypeDepartment> FingerPrintTypeDepartments { get; set; }
        public virtual DbSet<BonusTypePenalty> BonusTypePenalties { get; set; }
        public virtual DbSet<BonusesRequest> BonusesRequests { get; set; }
        /// <summary>
        /// The property shares its name with its entity type; inside this class C# resolves the
        /// simple name PenaltyCategories to the property or to the type depending on use, so static
        /// members and constructor calls still reach the type.
        /// </summary>
        public virtual DbSet<PenaltyCategories> PenaltyCategories { get; set; }
        public virtual DbSet<BonusType> BonusTypes { get; set; }
        public virtual DbSet<PenaltiesList> PenaltiesLists { get; set; }
        public virtual DbSet<Penalties> Penaltieies { get; set; }
        public virtual DbSet<LoanRequest> LoanRequests { get; set; }
        public virtual DbSet<LoanRequestSignature> LoanRequestSignatures { get; set; }
        public virtual DbSet<LoanRequestSplitDetail> LoanRequestSplitDetails { get; set; }
        public virtual DbSet<OverTimeRequest> OverTimeRequests { get; set; }
        public virtual DbSet<OverTimeRequestDetails> OverTimeRequestDetails { get; set; }
        public virtual DbSet<OverTimeRequestSignature> OverTimeRequestSignatures { get; set; }
        public virtual DbSet<OverTimeRequestFinalSignature> OverTimeRequestFinalSignatures { get; set; }
        public virtual DbSet<FactorType> FactorTypes { get; set; }
        public virtual DbSet<MonthlyEffectType> MonthlyEffectTypes { get; set; }
        public virtual DbSet<TimeSheetRequestDetail> TimeSheetRequestDetails { get; set; }
        public virtual DbSet<PenaltyRequest> PenaltyRequests { get; set; }
        public virtual DbSet<PenaltyRequestSignature> PenaltyRequestSignatures { get; set; }
        public virtual DbSet<ChangeEmployeeDataRequest> ChangeEmployeeDataRequests { get; set; }
        /// <summary>
        /// By EF Core convention the table name comes from this property name, not the class, so
        /// Wf_ChangeDayoffRequest maps to ChangeDayoffRequests unless the model configures a name;
        /// renaming the property can therefore point the entity at a different table.
        /// </summary>
        public virtual DbSet<Wf_ChangeDayoffRequest> ChangeDayoffRequests { get; set; }
        public virtual DbSet<WF_ChangeDayoffRequestSignature> ChangeDayoffRequestSignatures { get; set; }
        public virtual DbSet<MasterRequestsSignatureFile> MasterRequestsSignatureFiles { get; set; }
        public virtual DbSet<RequestsFile> RequestsFiles { get; set; }
        public virtual DbSet<PositionTasks> PositionTaskss { get; set; }

        //Compensation Request For A Day Of Rest
        public virtual DbSet<CompensationAllowanceLevels> CompensationAllowanceLevels { get; set; }
        public virtual DbSet<CompensationAllowanceType> CompensationAllowanceTypes { get; set; }
        public virtual DbSet<CompensationRequestForADayOfRest> CompensationRequestForADayOfRests { get; set; }
        public virtual DbSet<CompensationRequestForADayOfRestSignature> CompensationRequestForADayOfRestSignatures { get; set; }
        public virtual DbSet<CompensationRequestFinalDayRestSignature> CompensationRequestFinalDayRestSignatures { get; set; }

        //Promotion Request
        public virtual DbSet<PromotionRequest> PromotionRequests { get; set; }
        public virtual DbSet<PromotionRequestCondition> PromotionRequestConditions { get; set; }
        public virtual DbSet<PromotionRequestDetail> PromotionRequestDetails { get; set; }
        public virtual DbSet<PromotionRequestSignature> PromotionRequestSignatures { get; set; }
        public virtual DbSet<PositionCondition> PositionConditions { get; set; }
        public virtual DbSet<PromotionReasons> PromotionReasones { get; set; }
        public virtual DbSet<Levels> Leveles { get; set; }
        public virtual DbSet<Budget> Budgets { get; set; }

        public virtual DbSet<Condition> Conditions { get; set; }
        public virtual DbSet<ConditionCategory> ConditionCategories { get; set; }

        public virtual DbSet<MaintenanceType> MaintenanceTypes { get; set; }
        public virtual DbSet<MaintenancesRequest> MaintenancesRequests { get; set; }
        //Generals Request
        public virtual DbSet<GeneralsRequest> GeneralsRequests { get; set; }
        public virtual DbSet<GeneralRequestType> GeneralRequestTypes { get; set; }
        public virtual DbSet<GeneralRequestTypeCategory> GeneralRequestTypeCategories { get; set; }

        //vehicles reservation

        public virtual DbSet<VehiclesRequest> VehiclesRequests { get; set; }
        public virtual DbSet<Direction> Directions { get; set; }
        public virtual DbSet<VehicleType> VehicleTypes { get; set; }
        //finger area unit
        public virtual DbSet<FingerAreaEmployeeRequest> FingerAreaEmployeeRequests { get; set; }
        //resignation Request
        public virtual DbSet<ResignationReason> ResignationReasons { get; set; }
        public virtual DbSet<ResignationRequest> ResignationRequests { get; set; }
        public virtual DbSet<ResignationRequestSignature> ResignationRequestSignatures { get; set; }
        public virtual DbSet<DisclaimerRequestSignature> DisclaimerRequestSignatures { get; set; }

        //Residence Request
        public virtual DbSet<ResidenceRequest> ResidenceRequests { get; set; }
        public virtual DbSet<ResidenceType> ResidenceTypes { get; set; }
        public virtual DbSet<TypeResidencyFee> TypeResidencyFees { get; set; }

        //Relative Type
        public virtual DbSet<RelativeType> RelativeTypes { get; set; }

        //masterRequestCondition
        public virtual DbSet<WfMasterRequestsCondition> WfMasterRequestsConditions { get; set; }
        //FinancialPayment Request
        public virtual DbSet<FinancialPaymentHrRequest> FinancialPaymentHrRequests { get; set; }
        public virtual DbSet<FinancialPaymentHrRequestDetail> FinancialPaymentHrRequestDetails { get; set; }
        public virtual DbSet<FinancialPaymentType> FinancialPaymentTypes { get; set; }
        public virtual DbSet<WfCostCenter> WfCostCenters { get; set; }
        public virtual DbSet<FinancialPaymentRequest> FinancialPaymentRequests { get; set; }
        public virtual DbSet<EmployeeLaborOffice> EmployeeLaborOffices { get; set; }
        public virtual DbSet<Establishment> Establishments { get; set; }
        public virtual DbSet<Foundation> Foundations { get; set; }
        //Traveling_Tickets
        public virtual DbSet<Airlines> Airlines { get; set; }
        /// <summary>
        /// The WF_ prefix on these types does not appear in the default table names, since the
        /// property name is used: WF_AirTicketRequest maps to AirTicketRequests unless configured
        /// otherwise.
        /// </summary>
        public virtual DbSet<WF_AirTicketOffer> AirTicketOffers { get; set; }
        public virtual DbSet<WF_AirTicketRequest> AirTicketRequests { get; set; }
        public virtual DbSet<WF_AirTicketRequestSignature> AirTicketRequestSignatures { get; set; }
        public virtual DbSet<AirTicketCondition> AirTicketConditions { get; set; }
        public virtual DbSet<AirTicketDue> AirTicketDues { get; set; }
        public virtual DbSet<AirlinesCompany> AirlinesCompanies { get; set; }
        public virtual DbSet<SaveAirTicket> SaveAirTickets { get; set; }
        public virtual DbSet<Wf_AirTicketOfferFile> WfAirTicketOfferFiles { get; set; }


        //Employee_Grades
        public virtual DbSet<EmployeeGrades> EmployeeGradess { get; set; }
        //New_Job_Request

        public virtual DbSet<WF_NewJobRequest> NewJobRequests { get; set; }

        public virtual DbSet<WF_NewJobRequestCondition> NewJobRequestConditions { get; set; }

        //Employee_Experiences

        public virtual DbSet<WF_EmployeesExperiences> WfEmployeesExperiences { get; set; }
        
        //Keeping

        public virtual DbSet<WF_Keeping> WfKeepings { get; set; }

        public virtual DbSet<WF_KeepingTypes> WfKeepingTypes { get; set; }

        //New_Hire_Request

        public virtual DbSet<WF_NewHireRequest> WfNewHireRequests { get; set; }

        public virtual DbSet<WF_NewHireRequestCondition> WfNewHireRequestConditions { get; set; }

        public virtual DbSet<WF_NewHireRequestFiles> WfNewHireRequestFiles { get; set; }

        public virtual DbSet<WF_NewHireRequestSignature> WfNewHireRequestSignatures { get; set; }

        public virtual DbSet<WF_SalaryDetail> WfSalaryDetails { get; set; }

        //Target_Request
        public virtual DbSet<TargetAchievementStatus> TargetAchievementStatus { get; set; }
        /// <summary>
        /// Tracking queries through any of these sets return the same object for the same key
        /// within one context, so an entity loaded twice, or reached through a navigation, reflects
        /// edits already made in memory.
        /// </summary>
        public virtual DbSet<TargetRequest> TargetRequests { get; set; }

        //Housing Employee Request
        public virtual DbSet<HousingEmployeeRequest> HousingEmployeeRequests { get; set; }

        //Employee Delegation Request
        public virtual DbSet<EmployeeDelegationRequest> EmployeeDelegationRequests { get; set; }

        //SocialCare Request
        public virtual DbSet<RecommendationType> RecommendationTypes { get; set; }
        public virtual DbSet<SocialCareType> SocialCareTypes { get; set; }
        public virtual DbSet<SocialCareTypeDetials> SocialCareTypeDetials { get; set; }
        public virtual DbSet<SocialCareRequest> SocialCareRequests { get; set; }

        //Task Force
        public virtual DbSet<TaskForceRequest> TaskForceRequests { get; set; }
        public virtual DbSet<TaskForceDirection> TaskForceDirections { get; set; }

        //Monthly Effect Request

        public virtual DbSet<MonthlyEffectsRequest> MonthlyEffectsRequests { get; set; }
        public virtual DbSet<MonthlyEffectsHistory> MonthlyEffectsHistories { get; set; }

        //SignatuteRequestFile

        public virtual DbSet<RequestSignaturesFile> RequestSignaturesFiles { get; set; }
        //WfRequestStatus
        public virtual DbSet<WfRequestStatus> WfRequestStatus { get; set; }
       //UploadUnifiedDocumentsSAP
        public virtual DbSet<DocumentsTypes> DocumentsTypes { get; set; }

        public virtual DbSet<ProjectContract> ProjectContracts { get; set; }

        //CurrenciesRate
        public virtual DbSet<CurrenciesRate> CurrenciesRates { get; set; }
       //Cities
        public virtual DbSet<Cities> Cities { get; set; }
        //TicketType
        public virtual DbSet<TicketType> TicketTypes { get; set; }
        //RequiredDocumentsType
        public virtual DbSet<RequiredDocumentsType> RequiredDocumentsTypes { get; set; }
        //ClassType
        public virtual DbSet<ClassType> ClassTypes { get; set; }
        //EmploymentStatu
        public virtual DbSet<EmploymentStatu> EmploymentStatus { get; set; }
        //AirTicketForEveryYear
        public virtual DbSet<AirTicketForEveryYear> AirTicketForEveryYear { get; set; }
        
        //AirTicketReservationType
        public virtual DbSet<TicketReservationType> TicketReservationType { get; set; }
        //TrackNationalitie
        public virtual DbSet<WfTrackNationalities> WfTrackNationalities { get; set; }
        //WifiNetwork
        public virtual DbSet<WifiNetwork> WifiNetworks { get; set; }
        //TransferRequest
        public virtual DbSet<TransferRequest> TransferRequests { get; set; }
        // Employees Request  

        public virtual DbSet<WF_NewEmployeesRequestSignature> NewEmployeesRequestSignatures { get; set; }
       
        public virtual DbSet<WF_NewEmployeesRequest> NewEmployeesRequests { get; set; }
       
       public virtual DbSet<WF_StaffReplacement> StaffReplacements { get; set; }

        //JobOfferRequest

        public virtual DbSet<JobOfferRequest> JobOfferRequests { get; set; }

      
        //AssignmentRequest   
        public virtual DbSet<AssignmentRequest> AssignmentRequests { get; set; }

        //RenewContractRequest
        public virtual DbSet<RenewContractRequest> RenewContractRequests { get; set; }

        //HireCandidateRequests
        public virtual DbSet<WF_HireCandidateRequest> HireCandidateRequests { get; set; }
      
        //WF_ManpowerBudgetRequests

        public virtual DbSet<WF_ManpowerBudgetRequest> WF_ManpowerBudgetRequests { get; set; }

        /// <summary>
        /// Here the property name repeats the type name, so the conventional table name and the
        /// class name are identical.
        /// </summary>
        public virtual DbSet<WF_ManpowerBudgetRequestDetails> WF_ManpowerBudgetRequestDetails { get; set; }

        //Customer
        public virtual DbSet<Customer> Customers { get; set; }
        //StoreTransactionRequests
        public virtual DbSet<StoreTransactionRequestsDetails> StoreTransactionRequestsDetails { get; set; }
        public virtual DbSet<StoreTransactionRequest> StoreTransactionRequests { get; set; }
        // Follow Up Request  
        public virtual DbSet<FollowRequest> FollowRequests { get; set; }
        /// <summary>
        /// These two property names are singular, so by the same convention their default tables
        /// are FollowVacationRequest and FollowResignationRequest, unlike the plural names used for
        /// most sets.
        /// </summary>
        public virtual DbSet<FollowVacationRequest> FollowVacationRequest { get; set; }
        public virtual DbSet<FollowResignationRequest> FollowResignationRequest { get; set; }

        //SalaryAdvanceRequest
        public virtual DbSet<SalaryAdvanceRequest> SalaryAdvanceRequests { get; set; }

        //Training Course Request And Course 
        public virtual DbSet<TrainingCourseRequest> TrainingCourseRequests { get; set; }
        /// <summary>
        /// Find on any of these sets first checks entities already tracked by the context and only
        /// queries the database when none matches the key.
        /// </summary>
        public virtual DbSet<Course> Courses { get; set; }

        //Health Certificate Request And HealthCard 
        public virtual DbSet<HealthCertificateRequest> HealthCertificateRequests { get; set; }
        public virtual DbSet<HealthCard> HealthCards { get; set; }
        //Purcahses Request And Purcahses Request Details 
        public virtual DbSet<PurchasesRequest> PurchasesRequests { get; set; }
        public virtual DbSet<PurchasesRequestDetail> PurchasesRequestDetails { get; set; }
        //Conslidtaed Purcahses Request And Conslidtaed Purcahses Request Detail
        public virtual DbSet<ConslidatedPurchasesRequest> ConslidatedPurchasesRequests { get; set; }
        public virtual DbSet<ConslidatedPurchasesRequestDetail> ConslidatedPurchasesRequestDetails { get; set; }

        //Casual Request
        public virtual DbSet<WF_CasualRequest> CasualRequests { get; set; }
        public virtual DbSet<WF_CasualRequestSection> WF_CasualRequestSection { get; set; }
        //OverTimeSymphonyRequest
        public virtual DbSet<OverTimeSymphonyRequest> OverTimeSymphonyRequests { get; set; }

        public virtual DbSet<OverTimeSymphonyRequestSignature> OverTimeSymphonyRequestSignatures { get; set; }
        public virtual DbSet<WF_CasualRequestSignature> CasualRequestSignatures { get; set; }
        /// <summary>
        /// A context instance, and so every set on it, must not run two operations at once;
        /// overlapping async queries on one instance throw, so parallel work needs separate
        /// contexts.
        /// </summary>
        public virtual DbSet<HelpdeskRequest> HelpdeskRequests { get; set; }
        public virtual DbSet<EmailTemplate> EmailTemplates { get; set; }
        public virtual DbSet<NotificationTemplate> NotificationTemplates { get; set; }
        public virtual DbSet<AppModule> AppModules { get; set; }
        /// <summary>
        /// EF Core calls this once for each context instance, before its first query or save. There
        /// is no IsConfigured check, so the branch connection (SQL Server, or the PostgreSQL stand-in
        /// that the DatabaseProvider setting picks) applies even when options come in through a
        /// constructor. A different provider registered that way would clash with
        /// this one instead of replacing it.
        /// </summary>
        protected override void OnConfiguring(Microsoft.EntityFrameworkCore.DbContextOptionsBuilder optionsBuilder)
        {
            // The base DbContext implementation adds no options, so calling it first leaves the
            // provider chosen below as the only one this method sets.
            base.OnConfiguring(optionsBuilder);

            // The flag and the connection string are read each time a new context is configured,
            // so changing them affects only contexts created afterwards. The else has no braces,
            // so only the UseSqlServer call belongs to it; both branches pass the same
            // BranchConnectionString, which therefore has to be in the format the selected
            // provider accepts.
            if (AppConfiguration.IsPostgreSql)
                optionsBuilder.UseWorkflowDatabase(ConnectionManager.BranchConnectionString);
            else
            optionsBuilder.UseSqlServer(
                ConnectionManager.BranchConnectionString
                , o => {
                    // With split queries, a query that includes collections runs one SQL statement
                    // per collection instead of one joined statement: loading a parent with 10
                    // detail rows and 20 signatures returns 1 + 10 + 20 rows rather than 10 × 20 =
                    // 200 joined rows. The statements run separately, so data changed between them
                    // can look inconsistent unless a transaction wraps the query. A single query
                    // can opt back in with AsSingleQuery, and the PostgreSQL branch does not set
                    // this option here.
                    o.UseQuerySplittingBehavior(QuerySplittingBehavior.SplitQuery);
                    
                });


        }


    }
}
