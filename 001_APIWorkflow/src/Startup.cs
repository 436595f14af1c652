/*
 * Sets up the workflow web service. The constructor publishes the configuration and an Npgsql
 * switch. ConfigureServices registers the database context, the unit of work, the integration
 * manager, the app services and repositories, controllers, AutoMapper and Hangfire. Configure then
 * prepares the database and builds the request pipeline. The host calls these three in that order,
 * so anything set in the constructor is already in place while services are registered. The
 * explicit registrations are scoped, so within one request the app services that take IUnitOfWork
 * all get the same instance.
 */
using API.Workflow.Filters;
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.Academic;
using BLL.Workflow._IAppServices.AttendanceRequests;
using BLL.Workflow.AppServices;
using BLL.Workflow._IAppServices.BasicData;
using BLL.Workflow.AppServices.Academic;
using BLL.Workflow.AppServices.AttendanceRequests;
using BLL.Workflow.AppServices.BasicData;
using BLL.Workflow.Mapping;
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Repositories;
using DAL.Workflow.IRepositories.BasicData;
using DAL.Workflow.IRepositories.General;
using DAL.Workflow.Repositories.BasicData;
using DAL.Workflow.IRepositories.AttendanceRequests;
using DAL.Workflow.Repositories.AttendanceRequests;
using Hangfire;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using SST.Integration;
using System;
using BLL.Workflow._IAppServices.AdministrativeRequests;
using BLL.Workflow.AppServices.AdministrativeRequests;
using BLL.Workflow._IAppServices.Helpdesk;
using BLL.Workflow.AppServices.Helpdesk;
using BLL.Workflow._IAppServices.RecruitRequests;
using BLL.Workflow.AppServices.RecruitRequests;

namespace API.Workflow
{
    public class Startup
    {
        /// <summary>
        /// Also copies the configuration into the static AppConfiguration, so code that reads
        /// AppConfiguration sees the same settings as code that takes IConfiguration.
        /// </summary>
        public Startup(IConfiguration configuration)
        {
            Configuration = configuration;
            AppConfiguration.Configuration = configuration;
            // Turns on Npgsql's legacy timestamp behaviour for the whole process, so timestamp
            // columns keep the older DateTime mapping; it is set here, before any database context
            // is built.
            AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
        }

        public IConfiguration Configuration { get; }

        public void ConfigureServices(IServiceCollection services)
        {
            // The connection string comes from a new AppConfiguration, which is read only after
            // the constructor has set the static configuration.
            services.AddDbContext<WorkflowContext>(options => options.UseWorkflowDatabase(new AppConfiguration().sqlConnectionString));
            // Scoped, so one unit of work serves a whole request; the app services reach their
            // repositories through it and call its Commit.
            services.AddScoped<IUnitOfWork, UnitOfWork>();
            services.AddScoped<IIntegrationManagerForCore, IntegrationManagerForCore>();
            // Each app service and repository is created once per request and shares that
            // request's scoped dependencies.
            services.AddScoped<IAcademicActivityTypeAppService, AcademicActivityTypeAppService>();
            services.AddScoped<IAcademicAgencyNatureAppService, AcademicAgencyNatureAppService>();
            services.AddScoped<IAcademicAgencyTypeAppService, AcademicAgencyTypeAppService>();
            services.AddScoped<IAcademicAuthorOrderAppService, AcademicAuthorOrderAppService>();
            services.AddScoped<IPositionTaskAppService, PositionTasksAppService>();
            services.AddScoped<ISyncWithPayRollRepo, SyncWithPayRollRepo>();
            services.AddScoped<ICircularsDecisionRepo, CircularsDecisionRepo>();
            services.AddScoped<ICircularsDecisionTypeRepo, CircularsDecisionTypeRepo>();
            services.AddScoped<IDocumentsTypesRepo, DocumentsTypesRepo>();
            services.AddScoped<IEmployeeRuleFilterRepo, EmployeeRuleFilterRepo>();
            services.AddScoped<IEmployeeRuleFilterDetailRepo, EmployeeRuleFilterDetailRepo>();
            services.AddScoped<IEmploymentStatusTypesRepo, EmploymentStatusTypesRepo>();
            services.AddScoped<IFinancialPaymentTypeRepo, FinancialPaymentTypeRepo>();
            services.AddScoped<IFingerPrintTypeRepo, FingerPrintTypeRepo>();
            services.AddScoped<IGeneralRequestTypeCategoryRepo, GeneralRequestTypeCategoryRepo>();
            services.AddScoped<IGeneralRequestTypeRepo, GeneralRequestTypeRepo>();
            services.AddScoped<IGeneralTypeRepo, GeneralTypeRepo>();
            services.AddScoped<ILetterAuthorityRepo, LetterAuthorityRepo>();
            services.AddScoped<ILetterTypeRepo, LetterTypeRepo>();
            services.AddScoped<ILoanTypeRepo, LoanTypeRepo>();
            services.AddScoped<IMaintenanceTypeRepo, MaintenanceTypeRepo>();
            services.AddScoped<IOverTimeTypeRepo, OverTimeTypeRepo>();
            services.AddScoped<IMasterRequestsAppService, MasterRequestsAppService>();
            services.AddScoped<IWfCommonAppService, WfCommonAppService>();
            services.AddScoped<ITypeResidencyFeeAppService, TypeResidencyFeeAppService>();
            services.AddScoped<IVacationTypeAppService, VacationTypeAppService>();
            services.AddScoped<ITypeResidencyFeeRepo, TypeResidencyFeeRepo>();
            services.AddScoped<IVacationTypeRepo, VacationTypeRepo>();
            services.AddScoped<IWfEmployeeTrackRepo, WfEmployeeTrackRepo>();
            services.AddScoped<IOverTimeRequestAppService, OverTimeRequestAppService>();
            services.AddScoped<IUserRequestTrackAppService, UserRequestTrackAppService>();
            services.AddScoped<IResidenceRequestAppService, ResidenceRequestAppService>();
            services.AddScoped<IHealthCertificateRequestAppService, HealthCertificateRequestAppService>();
            services.AddScoped<IEmployeeDelegationRequestAppService, EmployeeDelegationRequestAppService>();
            services.AddScoped<IHelpdeskRequestAppService, HelpdeskRequestAppService>();
            services.AddScoped<INewJobRequestAppService, NewJobRequestAppService>();
            services.AddScoped<IPermissionRequestAppService, PermissionRequestAppService>();
            services.AddScoped<IPermissionRequestRepo, PermissionRequestRepo>();
            services.AddScoped<IPermissionRequestSignatureRepo, PermissionRequestSignatureRepo>();
            services.AddScoped<ICombinedVacationRequestRepo, CombinedVacationRequestRepo>();
            services.AddScoped<ICompensationDayOfRequestRepo, CompensationDayOfRequestRepo>();
            services.AddScoped<ITimePermissionsTypeRepo, TimePermissionsTypeRepo>();
            services.AddScoped<IMissionPlaceRepo, MissionPlaceRepo>();
            services.AddScoped<IOtherEmployeeTrackRepo, OtherEmployeeTrackRepo>();
            services.AddScoped<ICombinedVacationRequestAppService, CombinedVacationRequestAppService>();
            services.AddScoped<ICombinedVacationsRequestSignatureRepo, CombinedVacationsRequestSignatureRepo>();
            services.AddScoped<IOverTimeRequestFinalSignaturesAppService, OverTimeRequestFinalSignaturesAppService>();
            services.AddScoped<IDisclaimerRequestAppService, DisclaimerRequestAppService>();
            services.AddScoped<IResignationRequestAppService, ResignationRequestAppService>();
            services.AddControllers();
            // AutoMapper scans this assembly and the one holding AcademicProfile for profiles, so
            // every mapping the app services use, such as DTO to Academic_ActivityType, must live
            // in one of them.
            services.AddAutoMapper(cfg => { }, typeof(Startup).Assembly, typeof(AcademicProfile).Assembly);
            // Jobs are kept in memory, so queued or scheduled jobs are lost on restart and are not
            // shared between instances.
            services.AddHangfire(config => config.UseInMemoryStorage());
            // Runs a Hangfire background server inside this process to execute those jobs.
            services.AddHangfireServer();
        }

        public void Configure(IApplicationBuilder app, IWebHostEnvironment env)
        {
            // EnsureCreated builds the database and its tables from the model only when the
            // database does not exist; it leaves an existing database untouched.
            if (AppConfiguration.CreateDatabaseSchema)
            {
                // WorkflowContext is scoped, so it is resolved from a scope made here and disposed
                // at the end of the block, not from the root provider.
                using var scope = app.ApplicationServices.CreateScope();
                scope.ServiceProvider.GetRequiredService<WorkflowContext>().Database.EnsureCreated();
            }
            // Both run on every start, after the optional schema step and before the pipeline is
            // built.
            UpdateDataBaseWithFile.Update();
            UpdateDataBaseWithFile.CopyEmpPicture();

            // UseRouting must precede UseEndpoints, or the controllers would not be matched.
            app.UseRouting();
            // Setting Authorization replaces Hangfire's default local-requests-only check with
            // HangFireAuthorizationFilter for the dashboard at /hangfire.
            app.UseHangfireDashboard("/hangfire", new DashboardOptions
            {
                Authorization = new[] { new HangFireAuthorizationFilter() }
            });
            app.UseEndpoints(endpoints => endpoints.MapControllers());
        }
    }
}
