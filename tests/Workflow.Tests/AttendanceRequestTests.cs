using BLL.Workflow._IAppServices.AttendanceRequests;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Entities.BasicData;
using Microsoft.Extensions.DependencyInjection;
using Models.Workflow;
using Models.Workflow.AttendanceRequests.Dto;
using Models.Workflow.AttendanceRequests.Resource;
using Models.Workflow.Resource;
using SST.Exceptions;
using SST.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Workflow.Tests
{
    /// <summary>The permission and combined vacation request services, resolved from the program's container.</summary>
    public class AttendanceRequestTests : IClassFixture<WorkflowFactory>
    {
        // Employees/users 2101 (requester), 2102 (section manager), 2103 (department manager), 2104 (another section's employee).
        private const int Emp = 2101, SectionManager = 2102, DepartmentManager = 2103, Other = 2104, Track = 2101;
        // Permission types: 2101 plain, 2102 with the count and minute limits, 2103 taken from the annual vacation
        // balance, 2104 guarded (not on holidays, after a vacation, with a fingerprint and an attachment).
        private const int Plain = 2101, Limited = 2102, FromBalance = 2103, Guarded = 2104;
        private static readonly DateTime Today = DateTime.Today;
        private readonly WorkflowFactory _factory;

        public AttendanceRequestTests(WorkflowFactory factory)
        {
            _factory = factory;
            _factory.CreateClient();
            var context = Context();
            if (context.Employees.Find(Emp) != null)
                return;
            foreach (int code in new[] { Emp, SectionManager, DepartmentManager, Other })
            {
                context.Employees.Add(new Employee { EmployeeCode = code, Name = "Employee " + code, ArabicName = "موظف " + code, SectionCode = code == Other ? "S2102" : "S2101", DepartmentCode = "D2101", PositionCode = "P2101", HiringDate = Today.AddMonths(code == Other ? -1 : -5), VacationCalcCode = 2101 });
                context.SecurityUsers.Add(new SecurityUser { SecurityUserCode = code, EmployeeCode = code, Name = "User " + code, Arabic_Name = "مستخدم " + code, Active = 1 });
            }
            context.Sections.AddRange(new Section { SectionCode = "S2101", Name = "Section", ArabicName = "قسم", ManagerCode = SectionManager }, new Section { SectionCode = "S2102", Name = "Other section", ManagerCode = SectionManager });
            context.Departments.Add(new Department { DepartmentCode = "D2101", Name = "Department", ArabicName = "إدارة", ManagerCode = DepartmentManager });
            context.Positions.Add(new Position { PositionCode = "P2101", Name = "Clerk", ArabicName = "كاتب" });
            context.TimePermissionsKinds.AddRange(new TimePermissionsKind { ComeLateOrOutEarly = 1, Name = "Late", Arabic_Name = "تأخير" }, new TimePermissionsKind { ComeLateOrOutEarly = 2, Name = "Early" });
            context.TimePermissionsTypes.AddRange(
                new TimePermissionsType { TimePermissionCode = Plain, Name = "Personal", Arabic_Name = "شخصي" },
                new TimePermissionsType { TimePermissionCode = Limited, Name = "Limited", CanNotBreakClock = true, ReasonRequired = true, MaximumCountPerDay = 1, MaximumCountPerMonth = 2, MaximumCountPerMonthActionCode = 3, MaximumMinutes = 120, MinimumMinutes = 60, HiringFromMonths = 3 },
                new TimePermissionsType { TimePermissionCode = FromBalance, Name = "From balance", VacationAffectionCode = 1 },
                new TimePermissionsType { TimePermissionCode = Guarded, Name = "Guarded", IsBlockedOnHolidays = true, MustHaveVacationBefor = true, CantAddRequestForEmpNotHaveFingerPrint = true, IsAttachmentRequired = true });
            context.WfRequestTypes.Add(new WfRequestType { RequestTypeId = 2, RequestTypeName = "استئذان", RequestTypeNameEn = "Permission", SignatureUrl = "/permission" });
            context.WfTracks.Add(new WfTrack { TrackId = Track, IsOrdered = true, WfTrackDetails = new List<WfTrackDetail> { new WfTrackDetail { StepNumber = 1, UserTypeId = 1 }, new WfTrackDetail { StepNumber = 2, UserTypeId = 2 } } });
            context.WfEmployeeTracks.AddRange(new WfEmployeeTrack { EmployeeCode = Emp, RequestTypeId = 2, TrackId = Track }, new WfEmployeeTrack { EmployeeCode = Other, RequestTypeId = 2, TrackId = Track });
            context.VacationTypes.Add(new VacationType { VacationCode = 211, Name = "Annual", VacationCollectCode = 1 });
            foreach (var code in new[] { EmailTemplateCodes.PermissionSubmitted, EmailTemplateCodes.PermissionRequestDelete, EmailTemplateCodes.CancelRequest })
                context.EmailTemplates.Add(new EmailTemplate { EmailTemplateCode = (int)code, Subject = code.ToString(), Body = "<p>@Model.EmployeeName</p>" });
            context.MobileNotificationTemplates.Add(new MobileNotificationTemplate { NotificationTypeCode = (int)NotificationTemplateEnum.CancelRequest, RequestTypeCode = 2, Body = "@Model.EmployeeName", Arabic_Body = "@Model.EmployeeNameAr" });
            context.VacationCalculationWays.Add(new VacationCalculationWay { VacationCalcCode = 2101, Months1 = 9999 });
            context.SaveChanges();
            WorkflowFactory.Scalar("INSERT INTO wfrequeststatus (requeststatuscode, requeststatusname, requeststatusnameen) VALUES (0, 'قيد الانتظار', 'Pending'), (1, 'مقبول', 'Accepted'), (2, 'مرفوض', 'Refused') ON CONFLICT DO NOTHING");
            Config("WFStartPeriodTransaction", "1");
            Config("WFPermissionCalcMinute", "1");
        }

        private WorkflowContext Context() => _factory.Services.CreateScope().ServiceProvider.GetRequiredService<WorkflowContext>();

        private IPermissionRequestAppService Permissions() => _factory.Services.CreateScope().ServiceProvider.GetRequiredService<IPermissionRequestAppService>();

        private void Config(string key, string value)
        {
            var context = Context();
            var old = context.ConfigParameters.Find(key);
            if (old != null) context.ConfigParameters.Remove(old);
            if (value != null) context.ConfigParameters.Add(new ConfigParameter { ConfigKey = key, ConfigValue = value });
            context.SaveChanges();
        }

        private static PermissionRequestDto Permission(int type, DateTime date, int fromHour, int minutes, int employee = Emp, string reason = "doctor") => new PermissionRequestDto
        {
            EmployeeCodesList = new List<int> { employee }, EmployeeId = employee, AddBy = employee, AddDate = DateTime.Now, TimePermissionCode = type, ComeLateOrOutEarly = 1,
            PermissionsDate = date, TimeFrom = TimeSpan.FromHours(fromHour), TimeTo = TimeSpan.FromHours(fromHour).Add(TimeSpan.FromMinutes(minutes)), TotalMinutes = minutes, Reason = reason
        };

        private long Add(PermissionRequestDto dto)
        {
            Permissions().SavePermissionRequest(dto);
            return dto.PermissionRequestId.Value;
        }

        private void Refused(string message, PermissionRequestDto dto, long id = 0) =>
            Assert.Equal(message, Assert.Throws<CustomException>(() => Permissions().SavePermissionRequest(dto, id)).Message);

        private void ClearPermissions()
        {
            var context = Context();
            context.PermissionRequestSignatures.RemoveRange(context.PermissionRequestSignatures);
            context.PermissionRequests.RemoveRange(context.PermissionRequests);
            context.SaveChanges();
        }

        [Fact]
        public void APermissionRequestIsAddedEditedSearchedReadDeletedAndCancelled()
        {
            ClearPermissions();
            long id = Add(Permission(Plain, Today, 9, 60));

            // Its signatures follow the track: the section manager's turn first, then the department manager.
            var context = Context();
            var stored = context.PermissionRequests.Single(p => p.PermissionRequestId == id);
            Assert.Equal((Track, (short)Today.Year, (byte)Today.Month), (stored.TrackCode, stored.PYear, stored.Period));
            Assert.Equal(new[] { (SectionManager, 1, 0), (DepartmentManager, 2, 2) },
                context.PermissionRequestSignatures.Where(p => p.PermissionRequestId == id).OrderBy(p => p.StepNumber).AsEnumerable().Select(p => (p.UserId, p.StepNumber, p.Turn)));

            var edit = Permissions().GetById(id);
            edit.Reason = "dentist";
            edit.LastChangeBy = Emp;
            edit.EmployeeCodesList = new List<int> { Emp };
            Permissions().SavePermissionRequest(edit, id);

            // Names come in the default language, Arabic.
            var page = Permissions().GetAll(new RequestSearchDto { SrchUserId = Emp, DeptPending = true, PagingRequest = new PagingRequest() });
            var row = Assert.Single(page.Items);
            Assert.Equal((id, "dentist", "موظف " + SectionManager, true), (row.PermissionRequestId, row.Reason, row.UserPendingName, row.IsEdit));
            Assert.Empty(Permissions().GetAll(new RequestSearchDto { SrchUserId = Emp, DeptAccepted = true, PagingRequest = new PagingRequest() }).Items);

            var details = Permissions().GetDetails(id);
            Assert.Equal(("موظف 2101", "شخصي", "تأخير", "09:00", "10:00", "قسم", "إدارة", "كاتب"),
                (details.EmployeeName, details.PermissionType, details.PermissionKind, details.TimeFrom, details.TimeTo, details.SectionName, details.DepartmentName, details.PositionName));

            // Only the requester deletes, and only before anyone signed.
            Assert.Equal(WorkflowCommonRes.MsgCantDeleteRequestHaveAction,
                Assert.Throws<CustomException>(() => Permissions().Remove(id, SectionManager).GetAwaiter().GetResult()).Message);
            Permissions().Remove(id, Emp).GetAwaiter().GetResult();
            Assert.Throws<NotExistException>(() => Permissions().GetById(id));

            // An approved request is cancelled by a new request that cancels it; it can't be cancelled twice.
            long approved = Add(Permission(Plain, Today, 11, 30));
            Assert.Throws<NotExistException>(() => Permissions().CancelRequest(approved, Emp, DateTime.Now));
            context = Context();
            context.PermissionRequests.Find(approved).DepartmentApproval = 1;
            context.SaveChanges();
            Permissions().CancelRequest(approved, Emp, DateTime.Now);
            context = Context();
            var cancellation = context.PermissionRequests.Single(p => p.CancelRequestNumber == approved);
            Assert.Equal(((int)RequestMainType.CancellationOfPrevious, (byte)0, true), (cancellation.MainType, cancellation.DepartmentApproval, context.PermissionRequests.Find(approved).Closed.Value));
            Assert.Equal(2, context.PermissionRequestSignatures.Count(p => p.PermissionRequestId == cancellation.PermissionRequestId));
            Assert.Throws<NotExistException>(() => Permissions().CancelRequest(approved, Emp, DateTime.Now));
        }

        [Fact]
        public void PermissionRulesRefuseARequestWithTheirMessages()
        {
            ClearPermissions();
            DateTime next = new DateTime(Today.Year, Today.Month, 1).AddMonths(1);
            Refused(PermissionRequestRes.MsgTotalMinutShouldbeMoreThanZero, Permission(Plain, next, 9, 0));
            Refused(PermissionRequestRes.CanNotBreakClockLabel, Permission(Limited, next, 9, 90));
            Refused(PermissionRequestRes.MsgReasonRequired, Permission(Limited, next, 9, 60, reason: null));
            Refused(string.Format(PermissionRequestRes.MsgMaxMinutesForPermissionRequest, 120), Permission(Limited, next, 9, 180));
            Refused($"{Other} : {string.Format(PermissionRequestRes.MsgHiringFromMonthsNotValid, 3)}", Permission(Limited, next, 9, 60, Other));
            var forOther = Permission(Plain, next, 9, 60, Other);
            forOther.AddBy = Emp;
            Refused(WorkflowCommonRes.MsgCantAddRequestForThisEmployee, forOther);

            // One a day and two a month of the limited type; no two requests of a day overlap.
            Add(Permission(Limited, next, 8, 60));
            Refused(PermissionRequestRes.MsgMaxPermissionRequestsPerDay, Permission(Limited, next, 13, 60));
            Refused(PermissionRequestRes.MsgEmployeeHaveOverlappedRequests, Permission(Plain, next, 8, 30));
            Add(Permission(Limited, next.AddDays(1), 8, 60));
            Refused(PermissionRequestRes.MsgMaxPermissionRequestsPerMonth, Permission(Limited, next.AddDays(2), 8, 60));
            // Months are payroll periods that start on WFStartPeriodTransaction: from the 2nd, the 1st is last month's.
            Config("WFStartPeriodTransaction", "2");
            Add(Permission(Limited, next.AddDays(2), 8, 60));
            Config("WFStartPeriodTransaction", "1");

            // A permission on a vacation day, in a closed month, or submitted too long after its day.
            var context = Context();
            context.VacationRequests.Add(new VacationRequest { EmployeeId = Emp, AddBy = Emp, VacationTypeId = 211, FromDate = next.AddDays(5), ToDate = next.AddDays(6), DaysCount = 2, DepartmentApproval = 1 });
            context.Closings.Add(new Closing { Pyear = (short)Today.AddMonths(-3).Year, Period = (byte)Today.AddMonths(-3).Month });
            context.SaveChanges();
            Refused($"{Emp} :" + PermissionRequestRes.MsgHaveConflictWithVacation, Permission(Plain, next.AddDays(6), 9, 60));
            Refused(WorkflowCommonRes.MsgPeriodClosed, Permission(Plain, Today.AddMonths(-3), 9, 60));
            Refused(string.Format(WorkflowCommonRes.MsgRequestMustBeSubmittedBeforeDate, Today.AddDays(-3).ToString("dd/MM/yyyy")), Permission(Plain, Today.AddDays(-5), 9, 60));
            context.Closings.RemoveRange(context.Closings.Where(p => p.Pyear == (short)Today.AddMonths(-3).Year));
            context.SaveChanges();

            // The guarded type: not on a holiday, only after an approved vacation, with a fingerprint that day and an attachment.
            context.Holidays.Add(new Holiday { FromDate = next.AddDays(10), ToDate = next.AddDays(10) });
            context.SaveChanges();
            Refused(PermissionRequestRes.MsgThisTypeOfPermissionCannotBeSubmittedOnHolidays, Permission(Guarded, next.AddDays(10), 9, 60));
            Refused(PermissionRequestRes.MustHaveApprovedVacationBeforPermition, Permission(Guarded, next.AddDays(8), 9, 60));
            Refused(PermissionRequestRes.CantAddRequestForEmpNotHaveFingerPrint, Permission(Guarded, next.AddDays(7), 9, 60));
            context.TimeAttendances.Add(new TimeAttendance { EmployeeCode = Emp, AttendanceDate = next.AddDays(7), AcTimeIn = "08:00" });
            context.SaveChanges();
            Refused(WorkflowCommonRes.AttachmentMandatory, Permission(Guarded, next.AddDays(7), 9, 60));

            // The most hours of one permission (WFPermissionMaxHour); a request that someone signed can't be edited.
            Config("WFPermissionMaxHour", "1");
            Refused(string.Format(PermissionRequestRes.MsgPermissionHoursIsExceedMaxHourShouldBeMakeVacationRequest, 1), Permission(Plain, next.AddDays(12), 9, 90));
            Config("WFPermissionMaxHour", null);
            long signed = Add(Permission(Plain, next.AddDays(12), 9, 90));
            context.PermissionRequestSignatures.First(p => p.PermissionRequestId == signed).Approved = 1;
            context.SaveChanges();
            var edit = Permissions().GetById(signed);
            edit.LastChangeBy = Emp;
            edit.EmployeeCodesList = new List<int> { Emp };
            Refused(WorkflowCommonRes.MsgCantEditRequestHaveAction, edit, signed);
        }

        [Fact]
        public void APermissionFromTheVacationBalanceNeedsBalanceLeft()
        {
            ClearPermissions();
            Config("VacCheckCalculationWays", "true");
            Config("VacBalanceCalcPeriod", "10");
            var context = Context();
            try
            {
                // Balances from VacationsBalances: none this month, then one; in the first months after hiring
                // (calculation way Months1) the year's balance less the vacations taken and pending must stay above 0.
                Config("WFVacationBalanceSource", "2");
                Refused(PermissionRequestRes.MsgEmployeeNotHavePermissionBalanceInThisMonth, Permission(FromBalance, Today, 9, 60));
                context.VacationsBalances.Add(new VacationsBalances { EmployeeCode = Emp, PYear = Today.Year, Period = Today.Month, TAnnual = 2 });
                if (Today.Month != 1)
                    context.VacationsBalances.Add(new VacationsBalances { EmployeeCode = Emp, PYear = Today.Year, Period = 1, TAnnual = 2 });
                context.VacationCalculationWays.Find(2101).Months1 = 12;
                var pending = new VacationRequest { EmployeeId = Emp, AddBy = Emp, VacationTypeId = 211, FromDate = Today.AddDays(40), ToDate = Today.AddDays(41), DaysCount = 2 };
                context.VacationRequests.Add(pending);
                context.SaveChanges();
                Refused(PermissionRequestRes.MsgEmployeeNotHavePermissionBalanceInThisMonth, Permission(FromBalance, Today, 9, 60));
                context.VacationRequests.Remove(pending);
                context.SaveChanges();
                Add(Permission(FromBalance, Today, 9, 60));

                // Balances from VacationDue: the month must have an annual due.
                Config("WFVacationBalanceSource", "1");
                context.VacationCalculationWays.Find(2101).Months1 = 9999;
                var due = new VacationDue { EmployeeCode = Emp, PYear = (short)Today.Year };
                context.VacationDue.Add(due);
                context.SaveChanges();
                Refused(PermissionRequestRes.MsgEmployeeNotHavePermissionBalanceInThisMonth, Permission(FromBalance, Today, 11, 60));
                typeof(VacationDue).GetProperty("AnnualDue" + Today.Month).SetValue(due, 2.5);
                context.SaveChanges();
                Add(Permission(FromBalance, Today, 11, 60));
            }
            finally
            {
                Config("VacCheckCalculationWays", null);
            }
        }
    }
}
