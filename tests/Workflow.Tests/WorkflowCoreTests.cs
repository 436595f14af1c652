using BLL.Workflow._IAppServices;
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.FinancialRequests;
using DAL.Workflow.Entities.General;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.Models;
using DALTATO.Exceptions;
using Microsoft.Extensions.DependencyInjection;
using Models.Workflow;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Workflow.Tests
{
    /// <summary>The workflow core: MasterRequestsAppService and WfCommonAppService, resolved from the program's container.</summary>
    public class WorkflowCoreTests : IClassFixture<WorkflowFactory>
    {
        // Employees/users 1001 (requester), 1002 (section manager), 1003 (department manager),
        // 1004 (division manager), 1005 (delegate), 1006 (inactive), 1007 (academic section manager).
        private const int Requester = 1001, SectionManager = 1002, DepartmentManager = 1003, DivisionManager = 1004, Delegate = 1005, Inactive = 1006, AcademicManager = 1007;
        private const int Track = 1001, ManagersTrack = 1002, EmptyTrack = 1003, RequestTypeCode = 103;
        private readonly WorkflowFactory _factory;

        public WorkflowCoreTests(WorkflowFactory factory)
        {
            _factory = factory;
            _factory.CreateClient();
            using var scope = _factory.Services.CreateScope();
            var context = scope.ServiceProvider.GetRequiredService<WorkflowContext>();
            if (context.WfTracks.Find(Track) != null)
                return;
            foreach (int code in new[] { Requester, SectionManager, DepartmentManager, DivisionManager, Delegate, Inactive, AcademicManager })
            {
                context.Employees.Add(new Employee { EmployeeCode = code, Name = "Employee " + code, SectionCode = "S1001", DepartmentCode = "D1001", DivisionCode = "V1001" });
                context.SecurityUsers.Add(new SecurityUser { SecurityUserCode = code, EmployeeCode = code, Name = "User " + code, Arabic_Name = "مستخدم " + code, Active = (byte)(code == Inactive ? 0 : 1), Email = code + "@example.com" });
            }
            context.Sections.Add(new Section { SectionCode = "S1001", Name = "Section", ManagerCode = SectionManager });
            context.Sections.Add(new Section { SectionCode = "S1002", Name = "Academic section", ManagerCode = AcademicManager });
            context.Sections.Add(new Section { SectionCode = "S1003", Name = "Section of an inactive manager", ManagerCode = Inactive });
            context.Sections.Add(new Section { SectionCode = "S1004", Name = "Section without a manager" });
            context.Departments.Add(new Department { DepartmentCode = "D1001", Name = "Department", ManagerCode = DepartmentManager });
            context.Divisions.Add(new Division { DivisionCode = "V1001", ManagerCode = DivisionManager });
            context.AssignmentRequests.Add(new AssignmentRequest { MasterRequestCode = 1001, SectionCode = "S1002" });
            foreach (var type in new[] { UserTypeEnum.SectionManager, UserTypeEnum.DepartmentManager, UserTypeEnum.DivisionManager, UserTypeEnum.SpecificUser, UserTypeEnum.Employee })
                context.UserTypes.Add(new UserType { UserTypeId = (int)type, Name = type.ToString(), Arabic_Name = type.ToString() });
            context.WfTracks.Add(new WfTrack
            {
                TrackId = Track,
                IsOrdered = true,
                WfTrackDetails = new List<WfTrackDetail>
                {
                    Step(1, UserTypeEnum.SectionManager),
                    Step(2, UserTypeEnum.SpecificUser, Inactive, skippable: true),
                    Step(3, UserTypeEnum.DepartmentManager),
                    Step(4, UserTypeEnum.DivisionManager, recommandOnly: true),
                }
            });
            context.WfTracks.Add(new WfTrack { TrackId = ManagersTrack, IgnoreDuplicateUser = true, WfTrackDetails = new List<WfTrackDetail> { Step(1, UserTypeEnum.DepartmentManager), Step(2, UserTypeEnum.SectionManager), Step(3, UserTypeEnum.DivisionManager) } });
            context.WfTracks.Add(new WfTrack { TrackId = EmptyTrack });
            context.SaveChanges();
        }

        private static WfTrackDetail Step(int number, UserTypeEnum type, int user = 0, bool skippable = false, bool recommandOnly = false) =>
            new WfTrackDetail { StepNumber = number, UserTypeId = (int)type, UserId = user, Skippable = skippable, IsRecommandOnly = recommandOnly };

        private (T, WorkflowContext) Resolve<T>()
        {
            var services = _factory.Services.CreateScope().ServiceProvider;
            return (services.GetRequiredService<T>(), services.GetRequiredService<WorkflowContext>());
        }

        private static WfMasterRequest NewRequest(WorkflowContext context, int track, int employee = Requester)
        {
            var request = new WfMasterRequest { RequestTypeCode = RequestTypeCode, EmployeeCode = employee, TrackCode = track, RequestDate = DateTime.Today, CreationDate = DateTime.Today, CreatedBy = employee };
            context.WfMasterRequests.Add(request);
            context.SaveChanges();
            return request;
        }

        private static List<(int User, int Step, int Turn)> Stored(WorkflowContext context, WfMasterRequest request) =>
            context.WfMasterRequestsSignatures.Where(p => p.MasterRequestCode == request.MasterRequestCode).OrderBy(p => p.StepNumber).AsEnumerable().Select(p => (p.UserCode, p.StepNumber, p.Turn)).ToList();

        [Fact]
        public void BothServicesResolveAndSaveASignatureTrack()
        {
            var (service, context) = Resolve<IMasterRequestsAppService>();
            Assert.NotNull(Resolve<IWfCommonAppService>().Item1);
            var request = NewRequest(context, Track);

            var mail = service.SaveRequestSignatures(request, true, out var addresses);
            context.SaveChanges();

            // The inactive skippable step drops out and the later steps close up; only the first approver is mailed.
            Assert.Equal(new List<(int, int, int)> { (SectionManager, 1, 0), (DepartmentManager, 2, 1), (DivisionManager, 3, 1) }, Stored(context, request));
            Assert.True(context.WfMasterRequestsSignatures.Single(p => p.MasterRequestCode == request.MasterRequestCode && p.StepNumber == 3).IsRecommandOnly);
            Assert.Equal(SectionManager, Assert.Single(addresses).UserId);
            Assert.Same(addresses, mail);
        }

        [Fact]
        public void SignatureVariantsFollowTheirOwnRules()
        {
            var (service, context) = Resolve<IMasterRequestsAppService>();

            // An assignment code takes the approvers from the academic assignment's section.
            var academic = NewRequest(context, Track);
            service.SaveRequestSignatures(academic, true, out _, assignmentCode: 1001);
            context.SaveChanges();
            Assert.Equal(AcademicManager, Stored(context, academic)[0].User);

            // The section manager of the given section signs first (step 0); a duplicate user is left out.
            var sectionApproval = NewRequest(context, ManagersTrack);
            service.SaveRequestSignaturesWithSectionMangerApproval(sectionApproval, true, out var sectionMail, "S1001");
            context.SaveChanges();
            Assert.Equal(new List<(int, int, int)> { (SectionManager, 0, 0), (DepartmentManager, 1, 1), (DivisionManager, 2, 1) }, Stored(context, sectionApproval));
            Assert.Equal(SectionManager, sectionMail.Single().UserId);

            // The requester never signs their own request: the next approver takes step 1.
            var own = NewRequest(context, Track, SectionManager);
            service.SaveRenewContractRequestSignatures(own, true, out var ownMail);
            context.SaveChanges();
            Assert.Equal(new List<(int, int, int)> { (DepartmentManager, 1, 0), (DivisionManager, 2, 1) }, Stored(context, own));
            Assert.Equal(DepartmentManager, ownMail.Single().UserId);

            // On an update with the config flag off nothing is rebuilt; with it on the signatures are replaced.
            var update = NewRequest(context, Track);
            Config(context, ConfigParametersKeys.WFDeleteSignatureAndAddInRequestModified, "false");
            update.ModifiedBy = Requester;
            service.SaveRequestSignatures(update, false, out _);
            context.SaveChanges();
            Assert.Empty(Stored(context, update));
            Config(context, ConfigParametersKeys.WFDeleteSignatureAndAddInRequestModified, "true");
            service.SaveRequestSignatures(update, false, out _);
            context.SaveChanges();
            service.SaveRequestSignatures(update, false, out _);
            context.SaveChanges();
            Assert.Equal(3, Stored(context, update).Count);
        }

        [Fact]
        public void AnActiveDelegationSignsInTheApproversPlace()
        {
            var (service, context) = Resolve<IMasterRequestsAppService>();
            var delegation = new EmpDelegation { EmployeeId = SectionManager, DelegatorId = Delegate, RowStatusCode = (int)RowStatusEnum.Active, FromDate = DateTime.Today.AddDays(-1), ToDate = DateTime.Today.AddDays(1), EmpDelegationDetails = new List<EmpDelegationDetail> { new EmpDelegationDetail { DelegationTypeId = RequestTypeCode } } };
            context.EmpDelegations.Add(delegation);
            context.SaveChanges();
            try
            {
                var request = NewRequest(context, Track);
                service.SaveRequestSignatures(request, true, out var mail);
                context.SaveChanges();
                Assert.Equal(Delegate, Stored(context, request)[0].User);
                Assert.Equal(Delegate, mail.Single().UserId);

                // A delegate that is not active stops the request.
                context.SecurityUsers.Find(Delegate).Active = 0;
                context.SaveChanges();
                var refused = Assert.Throws<CustomException>(() => service.SaveRequestSignatures(NewRequest(context, Track), true, out _));
                Assert.Contains("delegate", refused.Message);
            }
            finally
            {
                context.SecurityUsers.Find(Delegate).Active = 1;
                context.EmpDelegations.Remove(delegation);
                context.SaveChanges();
            }
        }

        [Fact]
        public void ATrackThatCannotBeFilledIsRefused()
        {
            var (service, context) = Resolve<IMasterRequestsAppService>();
            // A track with no step: First() finds nothing.
            Assert.Throws<InvalidOperationException>(() => service.SaveRequestSignatures(NewRequest(context, EmptyTrack), true, out _));
            // A section without a manager: no approver for step 1.
            var noManager = Assert.Throws<CustomException>(() => service.SaveRequestSignaturesWithSectionMangerApproval(NewRequest(context, ManagersTrack), true, out _, "S1004"));
            Assert.Contains(UserTypeEnum.SectionManager.ToString(), noManager.Message);
            // An inactive first approver.
            var inactive = Assert.Throws<CustomException>(() => service.SaveRequestSignaturesWithSectionMangerApproval(NewRequest(context, ManagersTrack), true, out _, "S1003"));
            Assert.Contains(Inactive.ToString(), inactive.Message);
        }

        [Fact]
        public void TheLatestCurrencyRateIsReturned()
        {
            var (service, context) = Resolve<IWfCommonAppService>();
            context.CurrenciesRates.AddRange(
                new CurrenciesRate { CurrencyCode = 101, PYear = 2023, Period = 12, Rate = 3.1 },
                new CurrenciesRate { CurrencyCode = 101, PYear = 2024, Period = 1, Rate = 3.5 },
                new CurrenciesRate { CurrencyCode = 101, PYear = 2024, Period = 2, Rate = 3.75 },
                new CurrenciesRate { CurrencyCode = 102, PYear = 2024, Period = 1, Rate = null });
            context.SaveChanges();
            Assert.Equal(3.75, service.GetCurrenciesRate(101));
            Assert.Equal(0, service.GetCurrenciesRate(102));
            Assert.Equal(1, service.GetCurrenciesRate(103));
        }

        private static void Config(WorkflowContext context, string key, string value)
        {
            var old = context.ConfigParameters.Find(key);
            if (old != null) context.ConfigParameters.Remove(old);
            context.SaveChanges();
            context.ConfigParameters.Add(new ConfigParameter { ConfigKey = key, ConfigValue = value });
            context.SaveChanges();
        }
    }
}
