/*
 * Builds the Entity Framework Core model for WorkflowContext by overriding OnModelCreating, which
 * EF Core runs when the context's model is first needed. The finished model is then cached and
 * reused by later instances of the same context type. Most entities get their mapping from
 * IEntityTypeConfiguration classes passed to ApplyConfiguration, and each of these edits the one
 * shared ModelBuilder in turn. A smaller set is keyed or named inline with HasKey and ToTable, and
 * many tables are marked ExcludeFromMigrations, so queries and saves still reach them while
 * generated migrations leave their schema alone. Two entities end with global query filters that
 * hide rows from ordinary LINQ queries. Calls run in written order, so a later fluent call on the
 * same entity replaces an earlier setting for the same facet.
 */
using Microsoft.EntityFrameworkCore;
using DAL.Workflow.Entities;
using DAL.Workflow.DbConfiguration;
using DAL.Workflow.DbConfiguration.Academic;

namespace DAL.Workflow.ApplicationContext
{
    public partial class WorkflowContext : DbContext
    {
        /// <summary>
        /// Runs once per model build, not once per context instance. The ModelBuilder passed in
        /// collects every entity, key, table mapping and relationship, and the resulting model
        /// serves queries, change tracking, SaveChanges and the migrations tooling alike. An entity
        /// whose configuration class is not applied here gets no mapping from that class in this
        /// method, so it is shaped only by conventions or attributes when reached through a DbSet
        /// or a navigation. Since the built model is cached, edits here take effect in a new
        /// process, and tables still under migrations also need a new migration.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            #region Academic
            // Each call creates a fresh configuration object and has ModelBuilder invoke its
            // Configure method with the EntityTypeBuilder for that object's entity type. This also
            // adds the entity to the model whether or not a DbSet exposes it. The unqualified
            // Academic_ names resolve through the DAL.Workflow.DbConfiguration.Academic using
            // directive. If another imported namespace declared a class with the same name, the
            // call would stop compiling until the name was qualified.
            modelBuilder.ApplyConfiguration(new Academic_AgencyNatureConfig());
            modelBuilder.ApplyConfiguration(new Academic_ProgramTitleTypeConfig());
            modelBuilder.ApplyConfiguration(new Academic_SchoolTitleTypeConfig());
            modelBuilder.ApplyConfiguration(new Academic_AgencyTypeConfig());
            modelBuilder.ApplyConfiguration(new Academic_AwardConfig());
            modelBuilder.ApplyConfiguration(new Academic_AwardTypeConfig());
            modelBuilder.ApplyConfiguration(new Academic_BeneficiaryTypeConfig());
            modelBuilder.ApplyConfiguration(new Academic_CoExtraCurricularActivitiesOutcomeTypeConfig());
            // Calls for different entities may come in any order. A relationship declared in one
            // configuration can point at an entity whose own configuration is applied further
            // down, because EF Core finishes resolving relationships and keys only after
            // OnModelCreating returns. Order matters only when two calls touch the same entity and
            // the same setting, and then the later call wins.
            modelBuilder.ApplyConfiguration(new Academic_CoExtraCurricularActivityConfig());
            modelBuilder.ApplyConfiguration(new Academic_CoExtraCurricularLocationConfig());
            modelBuilder.ApplyConfiguration(new Academic_CommitteeConfig());
            modelBuilder.ApplyConfiguration(new Academic_CommitteeAuthorizationConfig());
            modelBuilder.ApplyConfiguration(new Academic_CommitteeCategoryConfig());
            modelBuilder.ApplyConfiguration(new Academic_CommitteeLevelConfig());
            modelBuilder.ApplyConfiguration(new Academic_CommitteeRoleConfig());
            modelBuilder.ApplyConfiguration(new Academic_CommitteeTypeConfig());
            modelBuilder.ApplyConfiguration(new Academic_CourseConfig());
            modelBuilder.ApplyConfiguration(new Academic_CourseLevelConfig());
            modelBuilder.ApplyConfiguration(new Academic_CoursesDoctorConfig());
            modelBuilder.ApplyConfiguration(new Academic_CurricularActivityCategoryConfig());
            modelBuilder.ApplyConfiguration(new Academic_CurricularActivityTypeConfig());
            modelBuilder.ApplyConfiguration(new Academic_FundStatusConfig());
            modelBuilder.ApplyConfiguration(new Academic_GraduationProjectConfig());
            modelBuilder.ApplyConfiguration(new Academic_InstituteConfig());
            modelBuilder.ApplyConfiguration(new Academic_LogisticConfig());
            modelBuilder.ApplyConfiguration(new Academic_NuroleConfig());
            modelBuilder.ApplyConfiguration(new Academic_OnCampusLocationConfig());
            modelBuilder.ApplyConfiguration(new Academic_OutcomeTypeConfig());
            modelBuilder.ApplyConfiguration(new Academic_PartenerConfig());
            modelBuilder.ApplyConfiguration(new Academic_PgsupervisionConfig());
            modelBuilder.ApplyConfiguration(new Academic_PgsupervisionPublicationConfig());
            modelBuilder.ApplyConfiguration(new Academic_PgsupervisionStatusConfig());
            modelBuilder.ApplyConfiguration(new Academic_ProfDevCommunityServiceConfig());
            modelBuilder.ApplyConfiguration(new Academic_ProfDevCommunityServiceStatusConfig());
            modelBuilder.ApplyConfiguration(new Academic_ProfDevCommunityServiceTypeConfig());
            modelBuilder.ApplyConfiguration(new Academic_ProjectTypeConfig());
            modelBuilder.ApplyConfiguration(new Academic_PublicationConfig());
            modelBuilder.ApplyConfiguration(new Academic_PublicationStatusConfig());
            modelBuilder.ApplyConfiguration(new Academic_PublicationTypeConfig());
            modelBuilder.ApplyConfiguration(new Academic_RecurrenceTypeConfig());
            modelBuilder.ApplyConfiguration(new Academic_ResearchProfileConfig());
            modelBuilder.ApplyConfiguration(new Academic_ResearchProfileTypeConfig());
            modelBuilder.ApplyConfiguration(new Academic_ScientificActivityConfig());
            modelBuilder.ApplyConfiguration(new Academic_ScientificActivityTypeConfig());
            modelBuilder.ApplyConfiguration(new Academic_SemesterConfig());
            modelBuilder.ApplyConfiguration(new Academic_SponserConfig());
            modelBuilder.ApplyConfiguration(new Academic_SponserRoleConfig());
            modelBuilder.ApplyConfiguration(new Academic_SubmissionStatusConfig());
            modelBuilder.ApplyConfiguration(new Academic_ThesisTypeConfig());
            modelBuilder.ApplyConfiguration(new Academic_TrackTypeConfig());
            modelBuilder.ApplyConfiguration(new Academic_ScopusCategoryConfig());
            modelBuilder.ApplyConfiguration(new Academic_RelevanceTypeConfig());
            modelBuilder.ApplyConfiguration(new Academic_ActivityTypeConfig());
            modelBuilder.ApplyConfiguration(new Academic_ExpansionItemConfig());
            modelBuilder.ApplyConfiguration(new Academic_StructInstCapBuildExpansionConfig());
            modelBuilder.ApplyConfiguration(new Academic_AuthorOrderConfig());
            #endregion
            // These unqualified configuration names are looked up in the namespaces named by the
            // using directives at the top. Using directives do not reach nested namespaces, so
            // classes in sub-namespaces such as BasicData or AdministrativeRequests have to be
            // written with their sub-namespace, as the later calls do.
            modelBuilder.ApplyConfiguration(new EmployeeConfig());
            modelBuilder.ApplyConfiguration(new DepartmentConfig());
            modelBuilder.ApplyConfiguration(new DivisionConfig());
            modelBuilder.ApplyConfiguration(new LocationConfig());
            modelBuilder.ApplyConfiguration(new PositionConfig());
            modelBuilder.ApplyConfiguration(new SectionConfig());
            modelBuilder.ApplyConfiguration(new EmployeesExtendConfig());
            modelBuilder.ApplyConfiguration(new SecurityUserConfig());
            modelBuilder.ApplyConfiguration(new UserTypeConfig());
            modelBuilder.ApplyConfiguration(new WfEmployeeTrackConfig());
            modelBuilder.ApplyConfiguration(new WfMasterRequestConfig());
            modelBuilder.ApplyConfiguration(new WfMasterRequestsSignatureConfig());
            modelBuilder.ApplyConfiguration(new WfOtherEmployeeTrackConfig());
            modelBuilder.ApplyConfiguration(new WfRequestTypeConfig());
            modelBuilder.ApplyConfiguration(new WfRequestStatusConfig());
            modelBuilder.ApplyConfiguration(new WfTrackConfig());
            modelBuilder.ApplyConfiguration(new WfTrackMaxDayConfig());
            // C# names are case-sensitive, so the WF prefix here names a class distinct from any
            // Wf-prefixed one. WfTrackMaxDayConfig on the line above is a separate configuration
            // with its own entity.
            modelBuilder.ApplyConfiguration(new WFTrackMaxDaysDetailConfig());
            modelBuilder.ApplyConfiguration(new WfTrackGeneralTypesConfig());
            modelBuilder.ApplyConfiguration(new WfUserTrackNotificationConfig());            
            // The leading DbConfiguration is not imported by a using directive. C# looks for it
            // first in DAL.Workflow.ApplicationContext and then in the enclosing DAL.Workflow,
            // where it finds DAL.Workflow.DbConfiguration. So every DbConfiguration.X.Y name in
            // this method resolves under DAL.Workflow without further imports.
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.WfRequestTypeClosingExceptionConfig());
            modelBuilder.ApplyConfiguration(new WfTrackDetailConfig());
            modelBuilder.ApplyConfiguration(new SecurityUserEmployeeConfig());
            modelBuilder.ApplyConfiguration(new EmpDelegationConfig());
            modelBuilder.ApplyConfiguration(new EmpDelegationDetailConfig());
            modelBuilder.ApplyConfiguration(new EmpDelegationSectionConfig());

            modelBuilder.ApplyConfiguration(new CountryConfig());
            modelBuilder.ApplyConfiguration(new CurrencyConfig());
            modelBuilder.ApplyConfiguration(new ClosingConfig());
            modelBuilder.ApplyConfiguration(new BasisConfig());
            modelBuilder.ApplyConfiguration(new ContractConfig());
            modelBuilder.ApplyConfiguration(new EmployeesSubContractConfig());
            modelBuilder.ApplyConfiguration(new SubContractGroupConfig());
            modelBuilder.ApplyConfiguration(new WfRequestTypeSubContractGroupConfig());
            modelBuilder.ApplyConfiguration(new CostCenterConfig());
            modelBuilder.ApplyConfiguration(new Org4Config());
            modelBuilder.ApplyConfiguration(new Org5Config());
            modelBuilder.ApplyConfiguration(new Org6Config());
            modelBuilder.ApplyConfiguration(new Org7Config());
            modelBuilder.ApplyConfiguration(new Org8Config());
            modelBuilder.ApplyConfiguration(new Org9Config());

            modelBuilder.ApplyConfiguration(new GeneralTypeConfig());

            modelBuilder.ApplyConfiguration(new ProjectConfig());

            modelBuilder.ApplyConfiguration(new WfMasterRequestsFileConfig());
            
            // Nothing in this method adds ExcludeFromMigrations for this entity, so any exclusion
            // has to come from the configuration class itself. The HRStatus and
            // RequestSignaturesFile configurations from the same namespace are followed below by
            // an explicit ExcludeFromMigrations call.
            modelBuilder.ApplyConfiguration(new DbConfiguration.NotDatabaseUpdatedConfigs.WfMasterRequestsSignatureFileConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.TimePermissionsTypeConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.MissionPlaceConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.TimePermissionsKindConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.FingerPrintTypeConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.FingerPrintTypeDepartmentConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.BonusTypePenaltyConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.BonusTypeConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.PenaltyCategoriesConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.PenaltiesListConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.PenaltiesConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.MonthlyEffectTypeConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.FactorTypeConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.LoanTypeConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.LoanTypeDetialsConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.MissionPlaceLevelConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.LoanTypeSplitConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.OvertimeTypeConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.OvertimeEventTypeConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.BudgetConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.ConditionConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.ConditionCategoryConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.NationalityConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.RelativeTypeConfig());

            // EmailNotificationLog is mapped again further down with ToTable and
            // ExcludeFromMigrations. Because that call runs after this one on the same entity, its
            // table name and exclusion take precedence over anything this configuration sets for
            // those two facets. Keys, columns and relationships set by this configuration remain
            // in force.
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.EmailNotificationLogConfig());

            modelBuilder.ApplyConfiguration(new OnboardingChecklistTypeConfig());
            modelBuilder.ApplyConfiguration(new NewHireOnboardingChecklistConfig());
            modelBuilder.ApplyConfiguration(new NewHireOnboardingChecklistFileConfig());

            #region LeaveTransaction
            // Composite key of employee code and start date: EF Core identifies each tracked row
            // by this pair. For example, employee 100 with leaves starting on two different dates
            // gives two distinct keys, while a second row for employee 100 with the same start
            // date would collide in the change tracker. The order of the anonymous-type members
            // also fixes the order in which key values must be passed to Find.
            modelBuilder.Entity<LeaveTransaction>().HasKey(vd => new { vd.EmployeeCode, vd.FromDate });
            // Maps the entity to the existing LeaveTransaction table and excludes it from
            // migrations. Queries and SaveChanges still read and write it, but adding a migration
            // generates no create, alter or drop for it. Its schema must therefore already match
            // the entity in every database this context runs against.
            modelBuilder.Entity<LeaveTransaction>().ToTable("LeaveTransaction", t =>
            {
                t.ExcludeFromMigrations();
            });
            #endregion
            #region VacationCalculationWay
            // A one-member anonymous type gives a single-column key on VacationCalcCode, the same
            // as passing the property directly. The name fits neither the Id nor the
            // type-name-plus-Id convention. Without this call, and without a key attribute on the
            // entity, model validation would fail for lack of a primary key.
            modelBuilder.Entity<Entities.BasicData.VacationCalculationWay>().HasKey(vd => new { vd.VacationCalcCode });
            // Entities.BasicData is written out because the using directive for
            // DAL.Workflow.Entities does not import its nested namespaces. The table name
            // VacationCalculationWays is given explicitly, and the table is left out of migrations
            // like the others in these regions.
            modelBuilder.Entity<Entities.BasicData.VacationCalculationWay>().ToTable("VacationCalculationWays", t =>
            {
                t.ExcludeFromMigrations();
            });
            #endregion
            #region ConfigParameter
            // Same single-column pattern as above, keyed by ConfigKey, so each key string
            // identifies one row. Attaching a second ConfigParameter instance with an
            // already-tracked ConfigKey to the same context makes EF Core throw an identity
            // conflict instead of merging the two.
            modelBuilder.Entity<ConfigParameter>().HasKey(vd => new { vd.ConfigKey });
            modelBuilder.Entity<ConfigParameter>().ToTable("ConfigParameter", t =>
            {
                t.ExcludeFromMigrations();
            });
            #endregion
            #region MobileToken
            // Keyed by MobileTokenCode, again because the name escapes the key convention. The
            // table is read and written normally at run time, but no migration ever produces its
            // schema. A new property on MobileToken therefore needs a matching column added to the
            // database by other means, or queries selecting it will fail in SQL.
            modelBuilder.Entity<MobileToken>().HasKey(x => new { x.MobileTokenCode });
            modelBuilder.Entity<MobileToken>().ToTable("MobileToken", t =>
            {
                t.ExcludeFromMigrations();
            });
            #endregion
            #region VacationDue
            // One tracked row per employee per PYear value. Employee code 7 with two different
            // PYear values yields two keys, while repeating the same PYear for code 7 gives the
            // same key and collides. Like the entities above, the table is used at run time but
            // left out of migrations.
            modelBuilder.Entity<VacationDue>().HasKey(vd => new { vd.EmployeeCode, vd.PYear });
            modelBuilder.Entity<VacationDue>().ToTable("VacationDue", t =>
            {
                t.ExcludeFromMigrations();
            });
            #endregion

            // No key is set inline here, so the key comes from EmailNotificationLogConfig applied
            // earlier or from conventions. This call only fixes the table name and the migration
            // exclusion.
            modelBuilder.Entity<EmailNotificationLog>().ToTable("EmailNotificationLog", t =>
            {
                t.ExcludeFromMigrations();
            });

            // The configuration runs first and the ToTable call after it, so the table name
            // SecurityPrivilege and the exclusion stand even if SecurityPrivilegeConfig maps the
            // entity to another table. Moving ToTable above ApplyConfiguration would let the
            // configuration's own table mapping, if it has one, override it.
            modelBuilder.ApplyConfiguration(new SecurityPrivilegeConfig());
            modelBuilder.Entity<SecurityPrivilege>().ToTable("SecurityPrivilege", t =>
            {
                t.ExcludeFromMigrations();
            });

            // Same order as for SecurityPrivilege: the configuration's key and column settings
            // apply first, then the table is fixed to HRStatus and excluded from migrations.
            modelBuilder.ApplyConfiguration(new DbConfiguration.NotDatabaseUpdatedConfigs.HRStatusConfig());
            modelBuilder.Entity<HRStatus>().ToTable("HRStatus", t =>
            {
                t.ExcludeFromMigrations();
            });

            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.EmployeeLaborOfficeConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.EstablishmentConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.FoundationConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.SecurityUserSectionConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.SecurityUserLocationConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.JobTypeConfig());

            // The table name WF_TrackLevels differs from the entity name WfTrackLevel. Without
            // this call, EF Core would use the configuration's table name, if any, or else a name
            // taken from the DbSet or the type.
            modelBuilder.ApplyConfiguration(new WfTrackLevelsConfig());
            modelBuilder.Entity<WfTrackLevel>().ToTable("WF_TrackLevels", t =>
            {
                t.ExcludeFromMigrations();
            });
            #region Requests' Files


            modelBuilder.ApplyConfiguration(new RequestsFileConfig());
            // Mapped without ExcludeFromMigrations, unlike the neighbouring signatures-file table,
            // so migrations create and change WF_RequestsFile. Changing this string makes the next
            // migration rename the table.
            modelBuilder.Entity<RequestsFile>().ToTable("WF_RequestsFile");
            
            modelBuilder.ApplyConfiguration(new DbConfiguration.NotDatabaseUpdatedConfigs.RequestSignaturesFileConfig());
            // The signatures-file table is excluded, so SaveChanges writes to
            // WF_RequestSignaturesFile as it already exists and migrations never alter it. Any
            // columns or indexes that RequestSignaturesFileConfig declares must already be present
            // in the database.
            modelBuilder.Entity<Entities.AdministrativeRequests.RequestSignaturesFile>().ToTable("WF_RequestSignaturesFile", t =>
            {
                t.ExcludeFromMigrations();
            });

            #endregion

            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.CustomerConfig());
            // Store transaction requests and their details are configured by separate classes. A
            // relationship between them, if either class declares one, is completed once both
            // entities are in the model, whichever call runs first.
            modelBuilder.ApplyConfiguration(new DbConfiguration.InventoryRequests.StoreTransactionRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.InventoryRequests.StoreTransactionRequestsDetailsConfig());

            modelBuilder.ApplyConfiguration(new WfVacationPlanConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.NewSectionDepartRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.ChangeSectionDepartRequestConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.ScholarshipTypeConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.ScholarshipTypeContractConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.MedicalInsuranceRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.MedicalInsuranceRequestStatusConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.MedicalInsuranceRequestFamilyMemberConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.ScholarshipRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.PrintBusinessCardRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.BackToWorkRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.IntroductionletterRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.LetterTypeConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.LetterAuthorityConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.LetterAuthenticationConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.MedicalInquiryRequestConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.ReimbursementRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.ReimbursementDocumentConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.AttendanceRequests.PermissionRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AttendanceRequests.PermissionRequestSignatureConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AttendanceRequests.VacationRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.VacationTypeConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AttendanceRequests.VacationRequestSignatureConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.AttendanceRequests.FingerPrintRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AttendanceRequests.FingerPrintRequestSignatureConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.FinancialRequests.LoanRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.FinancialRequests.LoanRequestSignatureConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.FinancialRequests.LoanRequestSplitDetailConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.FinancialRequests.BonusesRequestConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.OverTimeRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.OverTimeRequestDetailConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.OverTimeRequestSignatureConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.OverTimeSymphonyRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.OverTimeSymphonyRequestSignatureConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.OverTimeRequestFinalSignatureConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.FinancialRequests.TimeSheetRequestDetailConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.PenaltyRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.PenaltyRequestSignatureConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.ChangeEmployeeDataRequestConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.CompensationAllowanceTypeConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.CompensationAllowanceLevelConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.AttendanceRequests.CompensationRequestForADayOfRestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AttendanceRequests.CompensationRequestFinalDayRestSignatureConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.AttendanceRequests.CompensationRequestForADayOfRestSignatureConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.FinancialRequests.PromotionRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.FinancialRequests.PromotionRequestConditionConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.FinancialRequests.PromotionRequestDetailConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.FinancialRequests.PromotionRequestSignatureConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.PositionConditionConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.PromotionReasonConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.LevelsConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.MaintenancesRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.MaintenanceTypeConfig());


            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.GeneralsRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.GeneralRequestTypeConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.GeneralRequestTypeCategoryConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.VehiclesRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.DirectionConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.VehicleTypeConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.ResignationReasonConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.ResignationRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.ResignationRequestSignatureConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.DisclaimerRequestSignatureConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.RecruitRequests.JobOfferRequestConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.AttendanceRequests.FingerAreaEmployeeRequestConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.ResidenceRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.ResidenceTypeConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.TypeResidencyFeeConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.ReplacementEmployeeConfig());
            modelBuilder.ApplyConfiguration(new WfMasterRequestsConditionConfig());
           
            modelBuilder.ApplyConfiguration(new DbConfiguration.FinancialRequests.FinancialPaymentHrRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.FinancialRequests.FinancialPaymentHrRequestDetailConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.FinancialPaymentTypeConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.WfCostCenterConfig());
            
            modelBuilder.ApplyConfiguration(new DbConfiguration.FinancialRequests.FinancialPaymentRequestConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.TargetAchievementStatusConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.TargetRequestConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.RecruitRequests.RenewContractRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.RecruitRequests.ManpowerBudgetRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.RecruitRequests.ManpowerBudgetRequestDetailsConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.HousingEmployeeRequestConfig());
            
            modelBuilder.ApplyConfiguration(new DbConfiguration.AttendanceRequests.ChangeDayOffRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AttendanceRequests.ChangeDayoffRequestSignatureConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.EmployeeDelegationRequestConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.RecommendationTypeConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AttendanceRrequests.PositionTasksConfig());

            modelBuilder.ApplyConfiguration(new EmployeeMobileAppDataConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.TaskForceDirectionConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.TaskForceRequestConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.FinancialRequests.MonthlyEffectsRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.FinancialRequests.MonthlyEffectsHistoryConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.RecruitRequests.HireCandidateRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.RecruitRequests.AssignmentRequestConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.WFRequestTypeGroupConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.WFSendEmailSetupConfig());

            #region Air Tickets
            // Each air-ticket configuration is followed by a ToTable call without
            // ExcludeFromMigrations, so these tables stay under migrations. The explicit names
            // here, such as Airlines or WF_AirTicketRequest, replace any table name the
            // configuration or conventions would give. Changing one of these strings makes the
            // next migration rename that table.
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.AirlineConfig());
            modelBuilder.Entity<Entities.AdministrativeRequests.Airlines>().ToTable("Airlines");
            
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.AirTicketConditionConfig());
            modelBuilder.Entity<Entities.AdministrativeRequests.AirTicketCondition>().ToTable("AirTicketCondition");

            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.AirTicketOfferConfig());
            modelBuilder.Entity<Entities.AdministrativeRequests.WF_AirTicketOffer>().ToTable("WF_AirTicketOffer");
            
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.AirTicketRequestConfig());
            modelBuilder.Entity<Entities.AdministrativeRequests.WF_AirTicketRequest>().ToTable("WF_AirTicketRequest");
            
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.AirTicketRequestSignatureConfig());
            modelBuilder.Entity<Entities.AdministrativeRequests.WF_AirTicketRequestSignature>().ToTable("WF_AirTicketRequestSignature");
            #endregion

            modelBuilder.ApplyConfiguration(new DbConfiguration.RecruitRequests.NewEmployeesRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.RecruitRequests.NewEmployeesRequestSignatureConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.RecruitRequests.StaffReplacementConfig());

            #region Air Tickets
            // A second region with the same name is allowed, because #region only affects editor
            // folding and has no effect on compiled code or the model. The four calls below follow
            // the same configure-then-ToTable pattern and also remain under migrations.
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.AirTicketDueConfig());
            modelBuilder.Entity<Entities.AdministrativeRequests.AirTicketDue>().ToTable("AirTicketDue");
            
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.AirlinesCompanyConfig());
            modelBuilder.Entity<Entities.AdministrativeRequests.AirlinesCompany>().ToTable("AirlinesCompany");

            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.SaveAirTicketConfig());
            modelBuilder.Entity<Entities.AdministrativeRequests.SaveAirTicket>().ToTable("SaveAirTicket");

            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.AirTicketOfferFileConfig());
            modelBuilder.Entity<Entities.AdministrativeRequests.Wf_AirTicketOfferFile>().ToTable("Wf_AirTicketOfferFile");
            #endregion

            // EmployeeGrades is read and written through this context, but its schema is left out
            // of migrations. Its table must already exist, with columns matching
            // EmployeeGradesConfig, wherever the context runs.
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.EmployeeGradesConfig());
            modelBuilder.Entity<Entities.BasicData.EmployeeGrades>().ToTable("EmployeeGrades", t =>
            {
                t.ExcludeFromMigrations();
            });

            // Notification and NotificationUser are both excluded. If a relationship between them
            // is configured, EF Core still applies it in the model and orders inserts so a
            // principal row is saved before rows that depend on it. No migration, however, creates
            // a foreign key constraint for it in the database.
            modelBuilder.ApplyConfiguration(new NotificationConfig());
            modelBuilder.Entity<Notification>().ToTable("Notification", t =>
            {
                t.ExcludeFromMigrations();
            });

            modelBuilder.ApplyConfiguration(new NotificationUserConfig());
            modelBuilder.Entity<NotificationUser>().ToTable("NotificationUser", t =>
            {
                t.ExcludeFromMigrations();
            });

            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.SocialCareTypeConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.SocialCareTypeDetialsConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.FinancialRequests.SocialCareRequestConfig());
            // DocumentsTypesConfig and ProjectContractConfig are taken from the
            // DAL.Workflow.Entities.BasicData namespace rather than from DbConfiguration. The
            // Entities prefix has to stay even though these type names look like the other
            // configurations.
            modelBuilder.ApplyConfiguration(new Entities.BasicData.DocumentsTypesConfig());
            modelBuilder.ApplyConfiguration(new Entities.BasicData.ProjectContractConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.CitiesConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.TicketTypeConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.RequiredDocumentsTypeConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.ClassTypeConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.EmploymentStatuConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.AirTicketForEveryYearConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.TicketReservationTypeConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.FollowRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.FollowVacationRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.FollowResignationRequestConfig());

            modelBuilder.ApplyConfiguration(new WfTrackNationalitiesConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.FinancialRequests.SalaryAdvanceRequestConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.WifiNetworkConfig());

            modelBuilder.ApplyConfiguration(new RecruitJobConfig());
            modelBuilder.ApplyConfiguration(new ForeignerUserConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.RecruitRequests.WF_RehireEmployeeRequestConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.RecruitRequests.TrainingCourseRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.RecruitRequests.CourseConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.HealthCertificateTypeConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.AttendanceRequests.FingerPrintRequestAreaUnitConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.AttendanceRequests.FingerPrintRequestPositionTaskConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.AdministrativeRequests.HealthCertificateRequestConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.HealthCardConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.RecruitRequests.TransferRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.RecruitRequests.NewJobRequestConfig());
            // WF_NewJobRequest and its conditions are configured by their classes, then pinned to
            // existing tables and excluded from migrations. The neighbouring TransferRequest and
            // EmployeesExperience configurations get no such call here, so any exclusion for them
            // would come from their own classes.
            modelBuilder.Entity<Entities.RecruitRequests.WF_NewJobRequest>().ToTable("WF_NewJobRequest", t =>
            {
                t.ExcludeFromMigrations();
            });
            modelBuilder.ApplyConfiguration(new DbConfiguration.RecruitRequests.NewJobRequestConditionConfig());
            modelBuilder.Entity<Entities.RecruitRequests.WF_NewJobRequestCondition>().ToTable("WF_NewJobRequestCondition", t =>
            {
                t.ExcludeFromMigrations();
            });
            modelBuilder.ApplyConfiguration(new DbConfiguration.RecruitRequests.EmployeesExperienceConfig());
            
            modelBuilder.ApplyConfiguration(new DbConfiguration.RecruitRequests.KeepingConfig());
            // KeepingTypeConfig is found through the using directives, while KeepingConfig beside
            // it lives in DbConfiguration.RecruitRequests. Moving either class to another
            // namespace means changing how it is named here.
            modelBuilder.ApplyConfiguration(new KeepingTypeConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.RecruitRequests.NewHireRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.RecruitRequests.NewHireRequestConditionConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.RecruitRequests.NewHireRequestFileConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.RecruitRequests.NewHireRequestSignatureConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.RecruitRequests.SalaryDetailConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.RecruitRequests.CasualRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.RecruitRequests.CasualRequestSignatureConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.RecruitRequests.SetUpTypeConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.RecruitRequests.CasualRequestSectionConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.RecruitRequests.CurrenciesRateConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.PurchasesRequests.PurchasesRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.PurchasesRequests.PurchasesRequestDetailConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.PurchasesRequests.ConslidatedPurchasesRequestConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.PurchasesRequests.ConslidatedPurchasesRequestDetailConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.General.CircularsDecisionTypeConfig());
            // CircularsDecision, configured here, also gets a global query filter at the end of
            // this method. Rows with IsDeleted set to true stay in the table but are no longer
            // returned by ordinary queries on it.
            modelBuilder.ApplyConfiguration(new DbConfiguration.General.CircularsDecisionConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.General.CircularsDecisionEmployeeConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.General.CircularsDecisionFileConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.General.FingerAreaProjectConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.General.FingerAreaProjectDetailConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.General.FingerAreaUnitConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.General.FingerAreaConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.General.FingerAreaRegionConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.General.FingerAreaRegionPointConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.General.FingerAreaPointConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.General.FingerAreaEmployeeConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.General.EmployeeRuleFilterConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.General.EmployeeRuleFilterDetailConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.PrefixTypesConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.EmployeesDataConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.BasicData.EmploymentStatusTypesConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.General.NewEmployeesRequestStatusConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.General.ReplacementOrganizationStructureConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.General.CategoryTaskConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.General.TaskConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.General.TaskFileConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.General.ClientCountryConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.General.CountryConfigrationConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.General.CountryConfigrationDetailConfig());

            modelBuilder.ApplyConfiguration(new Entities.BasicData.DisclaimerConditionConfig());
            modelBuilder.ApplyConfiguration(new DbConfiguration.General.UserTypeDisclaimerConditionConfig());

            modelBuilder.ApplyConfiguration(new DisclaimerSignatureConditionConfig());

            modelBuilder.ApplyConfiguration(new DbConfiguration.General.MobileThemeConfig());
            modelBuilder.ApplyConfiguration(new HelpdeskRequestConfig());
            // This unqualified name resolves through the using directives, not to the
            // DbConfiguration.RecruitRequests.SalaryDetailConfig applied earlier. If both
            // configure the same entity type, this later call's settings win wherever the two
            // overlap.
            modelBuilder.ApplyConfiguration(new SalaryDetailConfig());
            modelBuilder.ApplyConfiguration(new EmailTemplateConfig());
            modelBuilder.ApplyConfiguration(new NotificationTemplateConfig());
            modelBuilder.ApplyConfiguration(new AppModuleConfig());
            modelBuilder.ApplyConfiguration(new SecurityGroupConfig());
            modelBuilder.ApplyConfiguration(new ShiftsTypeConfig());

            #region Query Filters
            // Adds the condition NOT IsDeleted to the SQL of every LINQ query on
            // CircularsDecision, including Include loads and Find calls for entities not already
            // tracked. A row with IsDeleted true remains in the table and can be read only through
            // IgnoreQueryFilters. EF Core keeps one unnamed filter per entity type, so an extra
            // condition has to go into this same lambda, because a second HasQueryFilter call
            // would replace it.
            modelBuilder.Entity<Entities.General.CircularsDecision>().HasQueryFilter(b => !b.IsDeleted);
            // Hides every ResignationRequest whose FromFollowRequest flag is true from ordinary
            // queries, so code that needs those rows must call IgnoreQueryFilters. For example, of
            // two requests with the flag false and true, a plain query returns only the first.
            // Inserts are unaffected: SaveChanges still writes a row with the flag set, and it
            // simply does not appear in later filtered reads.
            modelBuilder.Entity<Entities.AdministrativeRequests.ResignationRequest>().HasQueryFilter(b => !b.FromFollowRequest);
            #endregion
        }        
    }
}
