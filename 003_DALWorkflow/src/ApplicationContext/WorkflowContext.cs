/*
 * Gives Entity Framework Core one unit-of-work entry point to the workflow database, listing every
 * mapped entity as a DbSet property that callers query with LINQ and change through the change
 * tracker. A context is built either from injected options or with no arguments, and the DbContext
 * base fills in each DbSet property when the instance is created, so callers never assign them.
 * Queries on a set become SQL only when enumerated, and additions, edits and removals made through
 * any set reach the database together only when SaveChanges runs on the same instance. Tracked
 * entities are state shared by every set of one instance, so a context serves one unit of work and
 * must not be used from two threads at once.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.Entities.General;
using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.ApplicationContext
{
    public partial class WorkflowContext : DbContext
    {
        /// <summary>
        /// With no options passed, the base DbContext has no provider or connection of its own, so
        /// one must be supplied by an OnConfiguring override; if none is, the first query or
        /// SaveChanges throws InvalidOperationException instead of reaching a database.
        /// </summary>
        public WorkflowContext()
        {
        }

        /// <summary>
        /// Options typed to this context are what AddDbContext&lt;WorkflowContext&gt; registers for
        /// dependency injection; handing them to the base applies the provider, connection string
        /// and other settings before any set is touched, and the same options object can be reused
        /// to build many short-lived contexts.
        /// </summary>
        public WorkflowContext(DbContextOptions<WorkflowContext> options)
            : base(options)
        {
        }
        /// <summary>
        /// Sets are virtual so mocking libraries can override them in tests, while EF Core still
        /// discovers them through the public getter and setter. Unless mapping configuration says
        /// otherwise, EF Core uses each property name as the table name, so renaming a property can
        /// point it at a different table.
        /// </summary>
        public virtual DbSet<Academic_AgencyNature> AcademicAgencyNatures { get; set; }
        public virtual DbSet<Academic_ProgramTitleType> AcademicProgramTitleTypes { get; set; }
        public virtual DbSet<Academic_SchoolTitleType> AcademicSchoolTitleTypes { get; set; }
        public virtual DbSet<Academic_AgencyType> AcademicAgencyTypes { get; set; }
        public virtual DbSet<Academic_Award> AcademicAwards { get; set; }
        public virtual DbSet<Academic_AwardType> AcademicAwardTypes { get; set; }
        public virtual DbSet<Academic_BeneficiaryType> AcademicBeneficiaryTypes { get; set; }
        public virtual DbSet<Academic_CoExtraCurricularActivitiesOutComeType> AcademicCoExtraCurricularActivitiesOutcomeTypes { get; set; }
        public virtual DbSet<Academic_CoExtraCurricularActivity> AcademicCoExtraCurricularActivities { get; set; }
        public virtual DbSet<Academic_CoExtraCurricularLocation> AcademicCoExtraCurricularLocations { get; set; }
        public virtual DbSet<Academic_Committee> AcademicCommittees { get; set; }
        public virtual DbSet<Academic_CommitteeAuthorization> AcademicCommitteeAuthorizations { get; set; }
        public virtual DbSet<Academic_CommitteeCategory> AcademicCommitteeCategories { get; set; }
        public virtual DbSet<Academic_CommitteeLevel> AcademicCommitteeLevels { get; set; }
        public virtual DbSet<Academic_CommitteeRole> AcademicCommitteeRoles { get; set; }
        public virtual DbSet<Academic_CommitteeType> AcademicCommitteeTypes { get; set; }
        public virtual DbSet<Academic_Course> AcademicCourses { get; set; }
        public virtual DbSet<Academic_CourseLevel> AcademicCourseLevels { get; set; }
        public virtual DbSet<Academic_CoursesDoctor> AcademicCoursesDoctors { get; set; }
        public virtual DbSet<Academic_CurricularActivityCategory> AcademicCurricularActivityCategories { get; set; }
        public virtual DbSet<Academic_CurricularActivityType> AcademicCurricularActivityTypes { get; set; }
        public virtual DbSet<Academic_FundStatus> AcademicFundStatuses { get; set; }
        public virtual DbSet<Academic_GraduationProject> AcademicGraduationProjects { get; set; }
        public virtual DbSet<Academic_Institute> AcademicInstitutes { get; set; }
        public virtual DbSet<Academic_Logistic> AcademicLogistics { get; set; }
        public virtual DbSet<Academic_NURole> AcademicNuroles { get; set; }
        public virtual DbSet<Academic_OnCampusLocation> AcademicOnCampusLocations { get; set; }
        public virtual DbSet<Academic_OutComeType> AcademicOutcomeTypes { get; set; }
        public virtual DbSet<Academic_Partener> AcademicParteners { get; set; }
        public virtual DbSet<Academic_Pgsupervision> AcademicPgsupervisions { get; set; }
        public virtual DbSet<Academic_PgsupervisionPublication> AcademicPgsupervisionPublications { get; set; }
        public virtual DbSet<Academic_PgsupervisionStatus> AcademicPgsupervisionStatuses { get; set; }
        public virtual DbSet<Academic_ProfDevCommunityService> AcademicProfessionalDevelopmentCommunityServices { get; set; }
        public virtual DbSet<Academic_ProfDevCommunityServiceStatus> AcademicProfessionalDevelopmentCommunityServiceStatuses { get; set; }
        public virtual DbSet<Academic_ProfDevCommunityServiceType> AcademicProfessionalDevelopmentCommunityServiceTypes { get; set; }
        public virtual DbSet<Academic_ProjectType> AcademicProjectTypes { get; set; }
        public virtual DbSet<Academic_Publication> AcademicPublications { get; set; }
        public virtual DbSet<Academic_PublicationStatus> AcademicPublicationStatuses { get; set; }
        public virtual DbSet<Academic_PublicationType> AcademicPublicationTypes { get; set; }
        public virtual DbSet<Academic_RecurrenceType> AcademicRecurrenceTypes { get; set; }
        public virtual DbSet<Academic_ResearchProfile> AcademicResearchProfiles { get; set; }
        public virtual DbSet<Academic_ResearchProfileType> AcademicResearchProfileTypes { get; set; }
        public virtual DbSet<Academic_ScientificActivity> AcademicScientificActivities { get; set; }
        public virtual DbSet<Academic_ScientificActivityType> AcademicScientificActivityTypes { get; set; }
        public virtual DbSet<Academic_Semester> AcademicSemesters { get; set; }
        public virtual DbSet<Academic_Sponser> AcademicSponsers { get; set; }
        public virtual DbSet<Academic_SponserRole> AcademicSponserRoles { get; set; }
        public virtual DbSet<Academic_SubmissionStatus> AcademicSubmissionStatuses { get; set; }
        public virtual DbSet<Academic_ThesisType> AcademicThesisTypes { get; set; }
        public virtual DbSet<Academic_TrackType> AcademicTrackTypes { get; set; }
        public virtual DbSet<Academic_RelevanceType> AcademicRelevanceTypes { get; set; }
        public virtual DbSet<Academic_ScopusCategory> AcademicScopusCategories { get; set; }
        public virtual DbSet<Academic_StructInstCapBuildExpansion> AcademicStructInstCapBuildExpansions { get; set; }
        public virtual DbSet<Academic_ActivityType> AcademicActivityTypes { get; set; }
        public virtual DbSet<Academic_ExpansionItem> AcademicExpansionItems { get; set; }


        public virtual DbSet<OnboardingChecklistType> OnboardingChecklistTypes { get; set; }
        public virtual DbSet<NewHireOnboardingChecklist> NewHireOnboardingChecklists { get; set; }
        public virtual DbSet<NewHireOnboardingChecklistFile> NewHireOnboardingChecklistFiles { get; set; }

        /// <summary>
        /// The order of declarations carries no meaning to EF Core, which builds the model from the
        /// set types rather than their position, so a new set can go anywhere in this list without
        /// altering existing mappings.
        /// </summary>
        public virtual DbSet<Academic_AuthorOrder> AcademicAuthorOrders { get; set; }

        public virtual DbSet<FingerAreaProject> FingerAreaProjects { get; set; }
        public virtual DbSet<FingerAreaPoint> FingerAreaPoints { get; set; }
        public virtual DbSet<FingerArea> FingerAreas { get; set; }
        public virtual DbSet<FingerAreaEmployee> FingerAreaEmployees { get; set; }
        public virtual DbSet<FingerAreaProjectDetail> FingerAreaProjectDetails { get; set; }
        public virtual DbSet<FingerAreaUnit> FingerAreaUnits { get; set; }
        public virtual DbSet<CircularsDecisionType> CircularsDecisionTypes { get; set; }
        public virtual DbSet<CircularsDecision> CircularsDecisions { get; set; }
        public virtual DbSet<CircularsDecisionEmployee> CircularsDecisionEmployees { get; set; }
        public virtual DbSet<CircularsDecisionFile> CircularsDecisionFiles { get; set; }
        public virtual DbSet<WfRequestTypeClosingException> WfRequestTypeClosingExceptions { get; set; }

        public virtual DbSet<EmployeeRuleFilter> EmployeeRuleFilters { get; set; }
        public virtual DbSet<EmployeeRuleFilterDetail> EmployeeRuleFilterDetails { get; set; }

        public virtual DbSet<PrefixTypes> PrefixTypes { get; set; }
        public virtual DbSet<EmployeesData> EmployeesData { get; set; }

        public virtual DbSet<RecruitJob> RecruitJob { get; set; }
        public virtual DbSet<ForeignerUser> ForeignerUser { get; set; }
        public virtual DbSet<EmploymentStatusTypes> EmploymentStatusTypes { get; set; }

        public virtual DbSet<HealthCertificateType> HealthCertificateTypes { get; set; }
        public virtual DbSet<NewEmployeesRequestStatus> NewEmployeesRequestStatuses { get; set; }

        public virtual DbSet<ReplacementOrganizationStructure> ReplacementOrganizationStructures { get; set; }

        public virtual DbSet<ClientCountry> ClientCountries { get; set; }
        public virtual DbSet<CountryConfigration> CountryConfigrations { get; set; }
        public virtual DbSet<CountryConfigrationDetail> CountryConfigrationDetails { get; set; }
        public virtual DbSet<CategoryTask> CategoryTasks { get; set; }
        /// <summary>
        /// The qualified name selects the entity from the General namespace, keeping it apart from
        /// any other type named Task in scope such as System.Threading.Tasks.Task, which async
        /// query code commonly uses.
        /// </summary>
        public virtual DbSet<Entities.General.Task> Tasks { get; set; }
        public virtual DbSet<TaskFile> TaskFiles { get; set; }
        public virtual DbSet<DisclaimerCondition> DisclaimerConditions { get; set; }
        public virtual DbSet<UserTypeDisclaimerCondition> UserTypeDisclaimerConditions { get; set; }
        public virtual DbSet<DisclaimerSignatureCondition> DisclaimerSignatureConditions { get; set; }
        public virtual DbSet<MobileTheme> MobileThemes { get; set; }


        public virtual DbSet<SecurityUser> SecurityUsers { get; set; }
        /// <summary>
        /// Unlike its neighbours this set is not virtual, so a test double that works by overriding
        /// virtual members cannot replace it; EF Core discovers and fills it the same way as the
        /// others.
        /// </summary>
        public DbSet<SystemMenu> SystemMenu { get; set; }
        public virtual DbSet<Location> Locations { get; set; }
        public virtual DbSet<Position> Positions { get; set; }
        public virtual DbSet<Department> Departments { get; set; }
        public virtual DbSet<Section> Sections { get; set; }
        public virtual DbSet<Division> Divisions { get; set; }
        /// <summary>
        /// Add, Attach, Update and Remove on a set only change tracked state; nothing reaches the
        /// database until SaveChanges, and if SaveChanges throws, the entries stay tracked with
        /// their pending states, so calling it again resends them.
        /// </summary>
        public virtual DbSet<Employee> Employees { get; set; }
        public virtual DbSet<EmployeesExtend> EmployeesExtend { get; set; }
        public virtual DbSet<UserType> UserTypes { get; set; }
        public virtual DbSet<SecurityUserEmployee> SecurityUserEmployees { get; set; }
        public virtual DbSet<EmpDelegation> EmpDelegations { get; set; }
        public virtual DbSet<EmpDelegationDetail> EmpDelegationDetails { get; set; }
        public virtual DbSet<EmpDelegationSection> EmpDelegationSections { get; set; }
        public virtual DbSet<Contract> Contract { get; set; }
        public virtual DbSet<EmployeesSubContract> EmployeesSubContracts { get; set; }
        public virtual DbSet<SubContractGroup> SubContractGroups { get; set; }
        public virtual DbSet<WfRequestTypeSubContractGroup> WfRequestTypeSubContractGroups { get; set; }


        public virtual DbSet<WfTrackGeneralTypes> WfTrackGeneralTypes { get; set; }
        /// <summary>
        /// Callers must type these names exactly as written, underscores included, and by the
        /// naming convention they are also the default table names; the entity type names beside
        /// them do not decide either.
        /// </summary>
        public virtual DbSet<WfTrackMaxDay> WF_TrackMaxDays { get; set; }

        public virtual DbSet<WFTrackMaxDaysDetail> WF_TrackMaxDaysDetail { get; set; }

        public virtual DbSet<CostCenter> CostCenter { get; set; }
        /// <summary>
        /// Org4 to Org9 are distinct entity types, each with its own set, so a query on one of them
        /// never returns rows stored for another.
        /// </summary>
        public virtual DbSet<Org4> Org4 { get; set; }

        public virtual DbSet<Org5> Org5 { get; set; }

        public virtual DbSet<Org6> Org6 { get; set; }

        public virtual DbSet<Org7> Org7 { get; set; }

        public virtual DbSet<Org8> Org8 { get; set; }

        public virtual DbSet<Org9> Org9 { get; set; }

        public virtual DbSet<GeneralTypes> GeneralTypes { get; set; }
        public virtual DbSet<Projects> Projects { get; set; }
        public virtual DbSet<Nationality> Nationalities { get; set; }
        public virtual DbSet<LeaveTransaction> LeaveTransaction { get; set; }
        public virtual DbSet<VacationDue> VacationDue { get; set; }

        public virtual DbSet<VacationCalculationWay> VacationCalculationWays { get; set; }
        /// <summary>
        /// Each enumeration of a LINQ query on a set runs a new database query, so values read here
        /// are as fresh as the last query; only Find can return an already tracked entity without
        /// going to the database.
        /// </summary>
        public virtual DbSet<ConfigParameter> ConfigParameters { get; set; }
        public virtual DbSet<EmailNotificationLog> EmailNotificationLog { get; set; }
        public virtual DbSet<SecurityPrivilege> SecurityPrivilege { get; set; }

        public virtual DbSet<SecurityUserSection> SecurityUserSections { get; set; }
        public virtual DbSet<SecurityUserLocation> SecurityUserLocations { get; set; }


        public virtual DbSet<Rec_JobType> JobTypes { get; set; }

        public virtual DbSet<HRStatus> HRStatus { get; set; }
        /// <summary>
        /// Entities read through a set are tracked by default and stay referenced by the context
        /// for its whole life; AsNoTracking on a query skips that for read-only lists, and changes
        /// made to such untracked entities are not saved.
        /// </summary>
        public virtual DbSet<Notification> Notifications { get; set; }
        public virtual DbSet<NotificationUser> NotificationUsers { get; set; }

        public virtual DbSet<EmployeeMobileAppData> EmployeeMobileAppDatas { get; set; }
        public virtual DbSet<WfUserTrackNotification> WfUserTrackNotifications { get; set; }

        public virtual DbSet<ReplacementEmployee> ReplacementEmployees { get; set; }

        /// <summary>
        /// Because all sets share one change tracker, a request added here together with related
        /// rows added through other sets is written by a single SaveChanges call, which on
        /// relational providers runs inside one transaction by default, so either every row is
        /// saved or none is.
        /// </summary>
        public virtual DbSet<WfEmployeeTrack> WfEmployeeTracks { get; set; }
        public virtual DbSet<WfMasterRequest> WfMasterRequests { get; set; }
        public virtual DbSet<WfMasterRequestsSignature> WfMasterRequestsSignatures { get; set; }


        public virtual DbSet<WfOtherEmployeeTrack> WfOtherEmployeeTracks { get; set; }

        public virtual DbSet<WfRequestType> WfRequestTypes { get; set; }
        public virtual DbSet<WFSendEmailSetup> WFSendEmailSetups { get; set; }
        public virtual DbSet<WfTrack> WfTracks { get; set; }

        /// <summary>
        /// Two entities with the same key cannot both be tracked by one context; attaching a second
        /// instance whose key matches an already tracked one throws, so a long-lived context that
        /// loads a row and later attaches a detached copy of it fails.
        /// </summary>
        public virtual DbSet<WfTrackLevel> WfTrackLevels { get; set; }
        public virtual DbSet<WfTrackDetail> WfTrackDetails { get; set; }

        public virtual DbSet<Country> Countries { get; set; }
        public virtual DbSet<Currency> Currencies { get; set; }
        public virtual DbSet<Closing> Closings { get; set; }
        public virtual DbSet<Basis> Basis { get; set; }


        public virtual DbSet<WfMasterRequestsFile> WfMasterRequestsFiles { get; set; }
        public virtual DbSet<TimePermissionsKind> TimePermissionsKinds { get; set; }
        public virtual DbSet<MissionPlace> MissionPlaces { get; set; }
        public virtual DbSet<MissionPlaceLevel> MissionPlaceLevels { get; set; }
        public virtual DbSet<TimePermissionsType> TimePermissionsTypes { get; set; }
        public virtual DbSet<LoanType> LoanTypes { get; set; }
        public virtual DbSet<LoanTypeDetials> LoanTypeDetials { get; set; }
        public virtual DbSet<LoanTypeSplit> LoanTypeSplit { get; set; }

        public virtual DbSet<OvertimeType> OvertimeTypes { get; set; }
        public virtual DbSet<OverTimeEventType> OvertimeEventTypes { get; set; }
        public virtual DbSet<WFRequestTypeGroup> WFRequestTypeGroups { get; set; }
        public virtual DbSet<WfVacationPlan> WfVacationPlans { get; set; }
        //#######################Administrative Requests##########################
        public virtual DbSet<NewSectionDepartRequest> NewSectionDepartRequests { get; set; }
        public virtual DbSet<WF_RehireEmployeeRequest> WF_RehireEmployeeRequests { get; set; }

        public virtual DbSet<ChangeSectionDepartRequest> ChangeSectionDepartRequests { get; set; }

        //Scholarship

        public virtual DbSet<ScholarshipType> ScholarshipTypes { get; set; }
        public virtual DbSet<ScholarshipTypeContract> ScholarshipTypeContracts { get; set; }

        //Medical Insurance

        public virtual DbSet<MedicalInsuranceRequest> MedicalInsuranceRequests { get; set; }
        public virtual DbSet<MedicalInsuranceRequestStatus> MedicalInsuranceRequestStatuses { get; set; }
        public virtual DbSet<MedicalInsuranceRequestFamilyMember> MedicalInsuranceRequestFamilyMembers { get; set; }
        /// <summary>
        /// This set sits under the medical insurance heading, but comment headings group nothing
        /// for EF Core; every set is mapped on its own type regardless of where it is declared.
        /// </summary>
        public virtual DbSet<ScholarshipRequest> ScholarshipRequests { get; set; }

        public virtual DbSet<PrintBusinessCardRequest> PrintBusinessCardRequests { get; set; }

        public virtual DbSet<BackToWorkRequest> BackToWorkRequests { get; set; }

        /// <summary>
        /// The lower-case first letter is part of the member name, and C# names are case-sensitive,
        /// so callers must write letterTypes exactly, and the same spelling is the default table
        /// name.
        /// </summary>
        public virtual DbSet<LetterType> letterTypes { get; set; }
        public virtual DbSet<LetterAuthority> LetterAuthorities { get; set; }
        /// <summary>
        /// A set added at this point joins the model the next time a context is built, but the
        /// database must already hold a matching table and columns, or queries on the new set fail
        /// at run time.
        /// </summary>
        public virtual DbSet<SalaryDetail> SalaryDetails { get; set; }
    }


}
