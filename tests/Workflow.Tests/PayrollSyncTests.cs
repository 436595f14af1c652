using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Models;
using DAL.Workflow.Repositories;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using System;
using Xunit;

namespace Workflow.Tests
{
    /// <summary>
    /// The payroll sync as far as it runs without SQL Server: it reads the branch side on the
    /// stand-in and returns when nothing is pending; a pending request takes it on to the payroll's
    /// SQL Server connection, which the stand-in's connection string cannot open.
    /// </summary>
    public class PayrollSyncTests : IClassFixture<WorkflowFactory>
    {
        private readonly WorkflowFactory _factory;
        private readonly string _branch;
        private readonly string _payroll;

        public PayrollSyncTests(WorkflowFactory factory)
        {
            _factory = factory;
            _factory.CreateClient();
            _branch = ConnectionManager.BranchConnectionString;
            _payroll = ConnectionManager.PayrollConnectionString;
        }

        private SyncWithPayRollRepo Arrange(IServiceScope scope, params (string Key, string Value)[] config)
        {
            var context = scope.ServiceProvider.GetRequiredService<WorkflowContext>();
            context.ChangeTracker.Clear();
            WorkflowFactory.Scalar("DELETE FROM configparameter; DELETE FROM wf_compensationrequestforadayofrest");
            foreach (var (key, value) in config)
                context.Set<ConfigParameter>().Add(new ConfigParameter { ConfigKey = key, ConfigValue = value });
            context.Set<CompensationRequestForADayOfRest>().AddRange(
                new CompensationRequestForADayOfRest { CompensationRequestForADayOfRestId = 5, EmployeeCode = 1, RequestDate = DateTime.Today, DepartmentApproval = 0, FinalApproval = 0 },
                new CompensationRequestForADayOfRest { CompensationRequestForADayOfRestId = 6, EmployeeCode = 1, RequestDate = DateTime.Today, DepartmentApproval = 1, FinalApproval = 1 });
            context.SaveChanges();
            return (SyncWithPayRollRepo)scope.ServiceProvider.GetRequiredService<IUnitOfWork>().SyncWithPayRollRepo;
        }

        private static void AddPendingCompensation(IServiceScope scope, long id)
        {
            var context = scope.ServiceProvider.GetRequiredService<WorkflowContext>();
            context.Set<CompensationRequestForADayOfRest>().Add(new CompensationRequestForADayOfRest
            {
                CompensationRequestForADayOfRestId = id, EmployeeCode = 1, RequestDate = DateTime.Today, DepartmentApproval = 1, FinalApproval = 0, MainType = 1
            });
            context.SaveChanges();
        }

        private void AssertReachesPayroll(SyncWithPayRollRepo sync, RequestTypeEnum type, long requestId)
        {
            var error = Assert.Throws<ArgumentException>(() => sync.SyncWithPayRoll((int)type, _branch, _payroll, 0, requestId));
            Assert.Contains("host", error.Message);
        }

        [Fact]
        public void ASyncReadsTheBranchAndReturnsWhenNothingIsPending()
        {
            using var scope = _factory.Services.CreateScope();
            var sync = Arrange(scope);

            // Neither a request without department approval nor one already finally approved is pending.
            scope.ServiceProvider.GetRequiredService<IUnitOfWork>().SyncWithPayRollRepo
                .SyncRequestWithPayRoll((int)RequestTypeEnum.HourlyCompensationRequest, _branch, _payroll, 0);

            AddPendingCompensation(scope, 7);
            AssertReachesPayroll(sync, RequestTypeEnum.HourlyCompensationRequest, 0);
            AssertReachesPayroll(sync, RequestTypeEnum.HourlyCompensationRequest, 7);
            Assert.Equal(8, sync.SyncWithPayRoll((int)RequestTypeEnum.HourlyCompensationRequest, _branch, _payroll, 0, 8));
        }

        [Fact]
        public void TheRequestTypeChoosesTheSync()
        {
            using var scope = _factory.Services.CreateScope();
            var sync = Arrange(scope);
            AddPendingCompensation(scope, 7);

            // A pending compensation request is left to its own sync.
            Assert.Equal(3, sync.SyncWithPayRoll(0, _branch, _payroll, 0, 3));
            // A beginning balance needs the id of its request: 0 reads nothing, an id reads its budget (T-SQL).
            Assert.Equal(0, sync.SyncWithPayRoll((int)RequestTypeEnum.HrBeginningBalanceRequest, _branch, _payroll, 0, 0));
            Assert.Throws<PostgresException>(() => sync.SyncWithPayRoll((int)RequestTypeEnum.HrBeginningBalanceRequest, _branch, _payroll, 0, 3));
            // WFOvertimeTable 1 takes the normal overtime sync, which leaves a final-approval setup
            // to the final sync; otherwise the Symphony sync reads its table (T-SQL ISNULL).
            Arrange(scope, ("WFOvertimeTable", "1"), ("WFOverTimeFinalRequired", "True"));
            Assert.Equal(3, sync.SyncWithPayRoll((int)RequestTypeEnum.OverTimeRequest, _branch, _payroll, 0, 3));
            Arrange(scope);
            Assert.Throws<PostgresException>(() => sync.SyncWithPayRoll((int)RequestTypeEnum.OverTimeRequest, _branch, _payroll, 0, 3));
        }

        [Fact]
        public void MasterRequestSyncsTakeOnlyNewRequests()
        {
            using var scope = _factory.Services.CreateScope();
            var sync = Arrange(scope);
            RequestTypeEnum[] types =
            {
                RequestTypeEnum.BackToWorkRequest, RequestTypeEnum.SocialCareRequest, RequestTypeEnum.AssignmentRequest,
                RequestTypeEnum.TransferRequest, RequestTypeEnum.MonthlyEffectsRequest, RequestTypeEnum.TimeSheetRequest,
                RequestTypeEnum.BonusRequest, RequestTypeEnum.ChangeEmployeeDataRequest, RequestTypeEnum.RenewContractRequest,
                RequestTypeEnum.NewJobRequest, RequestTypeEnum.RehireEmployeeRequest, RequestTypeEnum.HealthCertificateRequest
            };
            foreach (var type in types)
            {
                Assert.Equal(3, sync.SyncWithPayRoll((int)type, _branch, _payroll, 1, 3));
                // A new request (main type 0) goes on to read WF_MasterRequests, in SQL that only SQL Server runs.
                Assert.Throws<PostgresException>(() => sync.SyncWithPayRoll((int)type, _branch, _payroll, 0, 3));
            }
        }
    }
}
