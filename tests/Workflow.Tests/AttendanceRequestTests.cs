/*
 * Exercises the permission and combined vacation request services against the data behind the
 * shared WorkflowFactory. The constructor seeds people, organisation units, types, a two-step
 * track, templates, balances and settings once. Each test then clears its own requests, builds
 * DTOs with the small builders and saves, edits, reads or cancels them through a service resolved
 * in a fresh scope. It checks the stored rows or the exact exception message. Settings are
 * switched inside tests through Config, so a test sees the data as earlier tests left it, apart
 * from what its Clear helper resets.
 */
using BLL.Workflow._IAppServices;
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
using System.Threading.Tasks;
using Xunit;

namespace Workflow.Tests
{
    /// <summary>The permission and combined vacation request services, resolved from the program's container.</summary>
    public class AttendanceRequestTests : IClassFixture<WorkflowFactory>
    {
        // Employees/users 2101 (requester), 2102 (section manager), 2103 (department manager), 2104 (another section's employee),
        // 2105 (who takes vacations).
        private const int Emp = 2101, SectionManager = 2102, DepartmentManager = 2103, Other = 2104, Vacationer = 2105, Track = 2101;
        // Vacation types: 211 annual (from the annual balance), 212 sick (from no balance), 213 with its own rules.
        private const byte Annual = 211, Sick = 212, Ruled = 213;
        // Permission types: 2101 plain, 2102 with the count and minute limits, 2103 taken from the annual vacation
        // balance, 2104 guarded (not on holidays, after a vacation, with a fingerprint and an attachment).
        private const int Plain = 2101, Limited = 2102, FromBalance = 2103, Guarded = 2104;
        /// <summary>
        /// Read once when the class is first used, so every date in every test is relative to the
        /// same day.
        /// </summary>
        private static readonly DateTime Today = DateTime.Today;
        private readonly WorkflowFactory _factory;

        public AttendanceRequestTests(WorkflowFactory factory)
        {
            _factory = factory;
            // Called before Services is first read; the client it returns isn't kept.
            _factory.CreateClient();
            var context = Context();
            // Seeding runs only while employee 2101 is missing. xUnit builds a new instance of
            // this class for each test while the factory is shared, so without this check every
            // row would be added again.
            if (context.Employees.Find(Emp) != null)
                return;
            // Each of the five people is both an employee and an active user with the same code.
            // Only Other sits in section S2102 and was hired one month ago, so Other fails the
            // Limited type's three-month hiring rule. The others, hired five months ago, pass it.
            foreach (int code in new[] { Emp, SectionManager, DepartmentManager, Other, Vacationer })
            {
                context.Employees.Add(new Employee { EmployeeCode = code, Name = "Employee " + code, ArabicName = "موظف " + code, SectionCode = code == Other ? "S2102" : "S2101", DepartmentCode = "D2101", PositionCode = "P2101", HiringDate = Today.AddMonths(code == Other ? -1 : -5), VacationCalcCode = 2101 });
                context.SecurityUsers.Add(new SecurityUser { SecurityUserCode = code, EmployeeCode = code, Name = "User " + code, Arabic_Name = "مستخدم " + code, Active = 1 });
            }
            // Both sections name SectionManager and the one department names DepartmentManager;
            // these are the users the tests expect on the track's two signature steps.
            context.Sections.AddRange(new Section { SectionCode = "S2101", Name = "Section", ArabicName = "قسم", ManagerCode = SectionManager }, new Section { SectionCode = "S2102", Name = "Other section", ManagerCode = SectionManager });
            context.Departments.Add(new Department { DepartmentCode = "D2101", Name = "Department", ArabicName = "إدارة", ManagerCode = DepartmentManager });
            context.Positions.Add(new Position { PositionCode = "P2101", Name = "Clerk", ArabicName = "كاتب" });
            // Kind 1 holds the Arabic name the details test expects, because the Permission
            // builder always sets ComeLateOrOutEarly to 1.
            context.TimePermissionsKinds.AddRange(new TimePermissionsKind { ComeLateOrOutEarly = 1, Name = "Late", Arabic_Name = "تأخير" }, new TimePermissionsKind { ComeLateOrOutEarly = 2, Name = "Early" });
            // With Limited, 60 minutes sits inside the 60 to 120 minute range; the refusal test
            // sends 0, 90 and 180 minutes and a second request on the same day against it.
            context.TimePermissionsTypes.AddRange(
                new TimePermissionsType { TimePermissionCode = Plain, Name = "Personal", Arabic_Name = "شخصي" },
                new TimePermissionsType { TimePermissionCode = Limited, Name = "Limited", CanNotBreakClock = true, ReasonRequired = true, MaximumCountPerDay = 1, MaximumCountPerMonth = 2, MaximumCountPerMonthActionCode = 3, MaximumMinutes = 120, MinimumMinutes = 60, HiringFromMonths = 3 },
                new TimePermissionsType { TimePermissionCode = FromBalance, Name = "From balance", VacationAffectionCode = 1 },
                new TimePermissionsType { TimePermissionCode = Guarded, Name = "Guarded", IsBlockedOnHolidays = true, MustHaveVacationBefor = true, CantAddRequestForEmpNotHaveFingerPrint = true, IsAttachmentRequired = true });
            // Request type 2 is the one named Permission. The employee tracks tie Emp and Other to
            // it, and Vacationer and Other to type 11, all on the same track.
            context.WfRequestTypes.Add(new WfRequestType { RequestTypeId = 2, RequestTypeName = "استئذان", RequestTypeNameEn = "Permission", SignatureUrl = "/permission" });
            // The ordered track has step 1 for user type 1 and step 2 for user type 2. It names
            // user type 2 to be told before the track starts, with template 2201, whose rendering
            // the combined vacation test finds in the newest notification, addressed to
            // DepartmentManager.
            context.WfTracks.Add(new WfTrack { TrackId = Track, IsOrdered = true, SendEmailBeforTrackToUserTypes = "2", EmailUserTypeBeforTrackTemplateCode = 2201, WfTrackDetails = new List<WfTrackDetail> { new WfTrackDetail { StepNumber = 1, UserTypeId = 1 }, new WfTrackDetail { StepNumber = 2, UserTypeId = 2 } } });
            context.WfEmployeeTracks.AddRange(new WfEmployeeTrack { UserId = Emp, RequestTypeId = 2, TrackId = Track }, new WfEmployeeTrack { UserId = Other, RequestTypeId = 2, TrackId = Track });
            // Ruled demands a comment, exactly two days and at most three days a month, and checks
            // residence expiry; the vacation refusal test trips each rule in turn.
            context.VacationTypes.AddRange(new VacationType { VacationCode = Annual, Name = "Annual", Arabic_Name = "سنوية", VacationCollectCode = 1 }, new VacationType { VacationCode = Sick, Name = "Sick", Arabic_Name = "مرضية" },
                new VacationType { VacationCode = Ruled, Name = "Ruled", MandatoryComment = true, FixedNumberOfDays = 2, MaxDaysPerMonth = 3, CheckResidenceExpireDate = true });
            context.WfEmployeeTracks.AddRange(new WfEmployeeTrack { UserId = Vacationer, RequestTypeId = 11, TrackId = Track }, new WfEmployeeTrack { UserId = Other, RequestTypeId = 11, TrackId = Track });
            context.WfRequestTypes.Add(new WfRequestType { RequestTypeId = 11, RequestTypeName = "إجازة", RequestTypeNameEn = "Vacation", SendEmailNotification = true });
            // Renders the employee name, the vacation type names and the day count. For a
            // three-day annual part plus a two-day sick part the test expects "Employee 2105:
            // Annual, Sick, 5".
            context.EmailTemplates.Add(new EmailTemplate { EmailTemplateCode = 2201, TemplateTypeCode = 2201, Subject = "Vacation", Body = "<p>@Model.EmployeeName: @Model.VacationTypes, @Model.DaysCount</p>" });
            // Seeded with ConfigCategory 2, which Config never sets; the vacation refusal test
            // re-adds VacVacationAboveBalance the same way when it turns it on.
            context.ConfigParameters.AddRange(new ConfigParameter { ConfigKey = "VacVacationAboveBalance", ConfigValue = "false", ConfigCategory = 2 }, new ConfigParameter { ConfigKey = "VacAboveAnnualBalanceDaysCount", ConfigValue = "2", ConfigCategory = 2 });
            // Due rows cover this year and the next because vacation tests start two months ahead,
            // so a run in November or December puts their dates in January or February of the next
            // year.
            var due = new VacationDue { EmployeeCode = Vacationer, PYear = (short)Today.Year, Open_Balanc = 5 };
            var nextDue = new VacationDue { EmployeeCode = Vacationer, PYear = (short)(Today.Year + 1), Open_Balanc = 5 };
            // Reflection sets AnnualBalance1 through AnnualBalance12 to 5 on both rows, so any
            // month reads the 5-day balance the tests expect. A property name missing from
            // VacationDue would make GetProperty return null and SetValue throw.
            for (int month = 1; month <= 12; month++)
                foreach (var row in new[] { due, nextDue })
                    typeof(VacationDue).GetProperty("AnnualBalance" + month).SetValue(row, 5.0);
            context.VacationDue.AddRange(due, nextDue);
            // One template for each of these three codes, with the code as both template and type
            // code, the code's name as subject and only the employee name in the body.
            foreach (var code in new[] { EmailTemplateCodes.PermissionSubmitted, EmailTemplateCodes.PermissionRequestDelete, EmailTemplateCodes.CancelRequest })
                context.EmailTemplates.Add(new EmailTemplate { EmailTemplateCode = (int)code, TemplateTypeCode = (int)code, Subject = code.ToString(), Body = "<p>@Model.EmployeeName</p>" });
            context.NotificationTemplates.Add(new NotificationTemplate { NotificationTypeCode = (int)NotificationTemplateEnum.CancelRequest, RequestTypeCode = 2, Body = "@Model.EmployeeName", Arabic_Body = "@Model.EmployeeNameAr" });
            // Months1 of 9999 is the value the balance test lowers to 12 and then puts back.
            context.VacationCalculationWays.Add(new VacationCalculationWay { VacationCalcCode = 2101, Months1 = 9999 });
            // Mission place 2101 maps a mission to the Plain permission type and to the Sick
            // vacation type, as both mission tests assert.
            context.MissionPlaces.Add(new MissionPlace { MissionPlaceCode = 2101, Name = "Branch", TimePermissionCode = Plain, VacationCode = Sick });
            context.SaveChanges();
            // Statuses are inserted by raw SQL after SaveChanges; ON CONFLICT DO NOTHING skips any
            // row whose key is already present instead of failing the insert.
            WorkflowFactory.Scalar("INSERT INTO wfrequeststatus (requeststatuscode, requeststatusname, requeststatusnameen) VALUES (0, 'قيد الانتظار', 'Pending'), (1, 'مقبول', 'Accepted'), (2, 'مرفوض', 'Refused') ON CONFLICT DO NOTHING");
            // Periods start on day 1; tests that move WFStartPeriodTransaction set it back to 1.
            Config("WFStartPeriodTransaction", "1");
            Config("WFPermissionCalcMinute", "1");
        }

        /// <summary>
        /// Each call opens a new scope, so the context tracks nothing yet and reads what earlier
        /// calls saved. A test that keeps one context can still edit rows it loaded through it,
        /// with Find and SaveChanges.
        /// </summary>
        private WorkflowContext Context() => _factory.Services.CreateScope().ServiceProvider.GetRequiredService<WorkflowContext>();

        /// <summary>
        /// A fresh scope per call gives each service call its own instance.
        /// </summary>
        private IPermissionRequestAppService Permissions() => _factory.Services.CreateScope().ServiceProvider.GetRequiredService<IPermissionRequestAppService>();

        /// <summary>
        /// Replaces a setting by key: any old row is removed and, unless value is null, a new row
        /// is added, so null deletes the setting. Find treats ConfigKey as the key, and the new row
        /// gets no ConfigCategory.
        /// </summary>
        private void Config(string key, string value)
        {
            var context = Context();
            var old = context.ConfigParameters.Find(key);
            if (old != null) context.ConfigParameters.Remove(old);
            if (value != null) context.ConfigParameters.Add(new ConfigParameter { ConfigKey = key, ConfigValue = value });
            context.SaveChanges();
        }

        /// <summary>
        /// Builds a request for one employee who is also its adder. TimeTo is TimeFrom plus the
        /// minutes: fromHour 9 with 90 minutes gives 09:00 to 10:30 and TotalMinutes 90.
        /// </summary>
        private static PermissionRequestDto Permission(int type, DateTime date, int fromHour, int minutes, int employee = Emp, string reason = "doctor") => new PermissionRequestDto
        {
            EmployeeCodesList = new List<int> { employee }, EmployeeId = employee, AddBy = employee, AddDate = DateTime.Now, TimePermissionCode = type, ComeLateOrOutEarly = 1,
            PermissionsDate = date, TimeFrom = TimeSpan.FromHours(fromHour), TimeTo = TimeSpan.FromHours(fromHour).Add(TimeSpan.FromMinutes(minutes)), TotalMinutes = minutes, Reason = reason
        };

        private long Add(PermissionRequestDto dto)
        {
            // The save writes the new id back into the DTO; Value throws if it was left null.
            Permissions().SavePermissionRequest(dto);
            return dto.PermissionRequestId.Value;
        }

        /// <summary>
        /// An id of 0 saves a new request and any other id edits that request. The message must
        /// equal the expected text exactly.
        /// </summary>
        private void Refused(string message, PermissionRequestDto dto, long id = 0) =>
            Assert.Equal(message, Assert.Throws<CustomException>(() => Permissions().SavePermissionRequest(dto, id)).Message);

        // The caller tells the service whether to mail, as the program's controllers do; here it doesn't.
        private ICombinedVacationRequestAppService Vacations()
        {
            var service = _factory.Services.CreateScope().ServiceProvider.GetRequiredService<ICombinedVacationRequestAppService>();
            service.SendMailData = new SendMailData();
            return service;
        }

        /// <summary>
        /// ToDate counts the first day, so 3 days from the 1st run to the 3rd. DaysCount and
        /// EffectDaysCount both hold the day count, cast to byte.
        /// </summary>
        private static CombinedVacationsRequestDetailDto Part(byte type, DateTime from, int days) =>
            new CombinedVacationsRequestDetailDto { VacationTypeId = type, FromDate = from, ToDate = from.AddDays(days - 1), DaysCount = (byte)days, EffectDaysCount = (byte)days };

        /// <summary>
        /// Every request built here is Vacationer's own, added by Vacationer with a comment; only
        /// tests that null the comment or change the employee hit those rules.
        /// </summary>
        private static CombinedVacationRequestDto VacationRequest(params CombinedVacationsRequestDetailDto[] parts) => new CombinedVacationRequestDto
        {
            EmployeeId = Vacationer, AddBy = Vacationer, AddDate = DateTime.Now, Comment = "family", CombinedVacationsRequestDetails = parts.ToList()
        };

        /// <summary>
        /// Only the start of the message must match, so text appended after it doesn't fail the
        /// check. The expected exception is the DALTATO.Exceptions type, not the SST one that
        /// Refused expects.
        /// </summary>
        private async Task VacationRefused(string message, CombinedVacationRequestDto dto) =>
            Assert.StartsWith(message, (await Assert.ThrowsAsync<DALTATO.Exceptions.CustomException>(() => Vacations().SaveVacationRequest(dto))).Message);

        private void ClearVacations()
        {
            // Removes all vacation signatures but only the vacation requests not owned by Emp, so
            // the vacations the permission tests add for Emp stay. It then puts the balance period
            // back to VIAHRPAY_FromVacationFirstDay and the balance source back to 1, which the
            // permission balance test changes.
            var context = Context();
            context.VacationRequestSignatures.RemoveRange(context.VacationRequestSignatures);
            context.VacationRequests.RemoveRange(context.VacationRequests.Where(p => p.EmployeeId != Emp));
            context.SaveChanges();
            Config("VacBalanceCalcPeriod", ((int)WorkflowEnums.VacationBalanceCalculationPeriod.VIAHRPAY_FromVacationFirstDay).ToString());
            Config("WFVacationBalanceSource", "1");
        }

        private void ClearPermissions()
        {
            // Every permission test starts with no permission requests at all, so counts such as
            // the month's three permissions in the last test include only that test's rows.
            var context = Context();
            context.PermissionRequestSignatures.RemoveRange(context.PermissionRequestSignatures);
            context.PermissionRequests.RemoveRange(context.PermissionRequests);
            context.SaveChanges();
        }

        [Fact]
        public async Task APermissionRequestIsAddedEditedSearchedReadDeletedAndCancelled()
        {
            ClearPermissions();
            long id = Add(Permission(Plain, Today, 9, 60));

            // Its signatures follow the track: the section manager's turn first, then the department manager.
            var context = Context();
            var stored = context.PermissionRequests.Single(p => p.PermissionRequestId == id);
            // The saved row takes Track from Emp's employee track, and its year and period from
            // today, with periods starting on day 1.
            Assert.Equal((Track, (short)Today.Year, (byte)Today.Month), (stored.TrackCode, stored.PYear, stored.Period));
            Assert.Equal(new[] { (SectionManager, 1, 0), (DepartmentManager, 2, 2) },
                context.PermissionRequestSignatures.Where(p => p.PermissionRequestId == id).OrderBy(p => p.StepNumber).AsEnumerable().Select(p => (p.UserId, p.StepNumber, p.Turn)));

            // An edit goes through GetById and the same save with the id; the editor and the
            // employee list are set on the DTO again before saving.
            var edit = Permissions().GetById(id);
            edit.Reason = "dentist";
            edit.LastChangeBy = Emp;
            edit.EmployeeCodesList = new List<int> { Emp };
            Permissions().SavePermissionRequest(edit, id);

            // Names come in the default language, Arabic.
            var page = Permissions().GetAll(new RequestSearchDto { SrchUserId = Emp, DeptPending = true, PagingRequest = new PagingRequest() });
            // DeptPending finds the request waiting on the section manager, whose Arabic name
            // comes back as the pending name. IsEdit is true after the edit, and DeptAccepted
            // finds nothing because nobody approved it.
            var row = Assert.Single(page.Items);
            Assert.Equal((id, "dentist", "موظف " + SectionManager, true), (row.PermissionRequestId, row.Reason, row.UserPendingName, row.IsEdit));
            Assert.Empty(Permissions().GetAll(new RequestSearchDto { SrchUserId = Emp, DeptAccepted = true, PagingRequest = new PagingRequest() }).Items);

            // The 60 minutes saved from 09:00 come back as "09:00" and "10:00", beside the Arabic
            // names of the type, kind, section, department and position.
            var details = Permissions().GetDetails(id);
            Assert.Equal(("موظف 2101", "شخصي", "تأخير", "09:00", "10:00", "قسم", "إدارة", "كاتب"),
                (details.EmployeeName, details.PermissionType, details.PermissionKind, details.TimeFrom, details.TimeTo, details.SectionName, details.DepartmentName, details.PositionName));

            // Only the requester deletes, and only before anyone signed.
            Assert.Equal(WorkflowCommonRes.MsgCantDeleteRequestHaveAction,
                (await Assert.ThrowsAsync<CustomException>(() => Permissions().Remove(id, SectionManager))).Message);
            // The requester's own delete succeeds, and GetById then throws NotExistException.
            await Permissions().Remove(id, Emp);
            Assert.Throws<NotExistException>(() => Permissions().GetById(id));

            // An approved request is cancelled by a new request that cancels it; it can't be cancelled twice.
            long approved = Add(Permission(Plain, Today, 11, 30));
            // Cancelling a request that isn't approved throws NotExistException, so
            // DepartmentApproval is set to 1 directly before cancelling again.
            Assert.Throws<NotExistException>(() => Permissions().CancelRequest(approved, Emp, DateTime.Now));
            context = Context();
            context.PermissionRequests.Find(approved).DepartmentApproval = 1;
            context.SaveChanges();
            Permissions().CancelRequest(approved, Emp, DateTime.Now);
            context = Context();
            // The cancellation is a new pending request of the CancellationOfPrevious type that
            // points at the approved one by CancelRequestNumber and gets its own two track
            // signatures. The approved request is now Closed, and a second cancel throws.
            var cancellation = context.PermissionRequests.Single(p => p.CancelRequestNumber == approved);
            Assert.Equal(((int)RequestMainType.CancellationOfPrevious, (byte)0, true), (cancellation.MainType, cancellation.DepartmentApproval, context.PermissionRequests.Find(approved).Closed.Value));
            Assert.Equal(2, context.PermissionRequestSignatures.Count(p => p.PermissionRequestId == cancellation.PermissionRequestId));
            Assert.Throws<NotExistException>(() => Permissions().CancelRequest(approved, Emp, DateTime.Now));
        }

        [Fact]
        public void PermissionRulesRefuseARequestWithTheirMessages()
        {
            ClearPermissions();
            // Dates start on the first of next month, a month with no closing and ahead of today.
            DateTime next = new DateTime(Today.Year, Today.Month, 1).AddMonths(1);
            // A 90-minute Limited request fails the clock rule. The test expects 60 and 180
            // minutes to get past that rule and fail on the missing reason and on the 120-minute
            // maximum. Other, hired one month ago, fails the hiring rule, with its code before the
            // message.
            Refused(PermissionRequestRes.MsgTotalMinutShouldbeMoreThanZero, Permission(Plain, next, 9, 0));
            Refused(PermissionRequestRes.CanNotBreakClockLabel, Permission(Limited, next, 9, 90));
            Refused(PermissionRequestRes.MsgReasonRequired, Permission(Limited, next, 9, 60, reason: null));
            Refused(string.Format(PermissionRequestRes.MsgMaxMinutesForPermissionRequest, 120), Permission(Limited, next, 9, 180));
            Refused($"{Other} : {string.Format(PermissionRequestRes.MsgHiringFromMonthsNotValid, 3)}", Permission(Limited, next, 9, 60, Other));
            // Emp adding a request for Other, who has a track of their own, is refused.
            var forOther = Permission(Plain, next, 9, 60, Other);
            forOther.AddBy = Emp;
            Refused(WorkflowCommonRes.MsgCantAddRequestForThisEmployee, forOther);

            // One a day and two a month of the limited type; no two requests of a day overlap.
            Add(Permission(Limited, next, 8, 60));
            // After one Limited request from 08:00 to 09:00 on the 1st, a second Limited request
            // that day breaks the daily limit of 1, and a Plain one from 08:00 to 08:30 overlaps
            // the first.
            Refused(PermissionRequestRes.MsgMaxPermissionRequestsPerDay, Permission(Limited, next, 13, 60));
            Refused(PermissionRequestRes.MsgEmployeeHaveOverlappedRequests, Permission(Plain, next, 8, 30));
            // The 2nd gives two Limited requests this month, so one on the 3rd breaks the monthly
            // limit of 2.
            Add(Permission(Limited, next.AddDays(1), 8, 60));
            Refused(PermissionRequestRes.MsgMaxPermissionRequestsPerMonth, Permission(Limited, next.AddDays(2), 8, 60));
            // Months are payroll periods that start on WFStartPeriodTransaction: from the 2nd, the 1st is last month's.
            Config("WFStartPeriodTransaction", "2");
            // With periods starting on the 2nd, the 1st's request falls in the previous period and
            // only the 2nd's counts, so the 3rd is accepted.
            Add(Permission(Limited, next.AddDays(2), 8, 60));
            Config("WFStartPeriodTransaction", "1");

            // A permission on a vacation day, in a closed month, or submitted too long after its day.
            var context = Context();
            // An approved annual vacation on next+5 and next+6 for Emp, and a closing three months
            // back.
            context.VacationRequests.Add(new VacationRequest { EmployeeId = Emp, AddBy = Emp, VacationTypeId = 211, FromDate = next.AddDays(5), ToDate = next.AddDays(6), DaysCount = 2, DepartmentApproval = 1 });
            context.Closings.Add(new Closing { Pyear = (short)Today.AddMonths(-3).Year, Period = (byte)Today.AddMonths(-3).Month });
            context.SaveChanges();
            // A permission on next+6 falls in that vacation, and one three months back falls in
            // the closed month. One dated five days ago is past the deadline, which the message
            // gives as three days before today in dd/MM/yyyy.
            Refused($"{Emp} :" + PermissionRequestRes.MsgHaveConflictWithVacation, Permission(Plain, next.AddDays(6), 9, 60));
            Refused(WorkflowCommonRes.MsgPeriodClosed, Permission(Plain, Today.AddMonths(-3), 9, 60));
            Refused(string.Format(WorkflowCommonRes.MsgRequestMustBeSubmittedBeforeDate, Today.AddDays(-3).ToString("dd/MM/yyyy")), Permission(Plain, Today.AddDays(-5), 9, 60));
            // The closing is removed again so it doesn't block later requests in that month.
            context.Closings.RemoveRange(context.Closings.Where(p => p.Pyear == (short)Today.AddMonths(-3).Year));
            context.SaveChanges();

            // The guarded type: not on a holiday, only after an approved vacation, with a fingerprint that day and an attachment.
            context.Holidays.Add(new Holiday { FromDate = next.AddDays(10), ToDate = next.AddDays(10) });
            context.SaveChanges();
            // The holiday is next+10. next+8 has no approved vacation before it, while next+7, the
            // day after the vacation ending on next+6, passes that rule and fails on the missing
            // fingerprint.
            Refused(PermissionRequestRes.MsgThisTypeOfPermissionCannotBeSubmittedOnHolidays, Permission(Guarded, next.AddDays(10), 9, 60));
            Refused(PermissionRequestRes.MustHaveApprovedVacationBeforPermition, Permission(Guarded, next.AddDays(8), 9, 60));
            Refused(PermissionRequestRes.CantAddRequestForEmpNotHaveFingerPrint, Permission(Guarded, next.AddDays(7), 9, 60));
            // With an arrival recorded on next+7, only the attachment rule is left to refuse it.
            context.TimeAttendances.Add(new TimeAttendance { EmployeeCode = Emp, AttendanceDate = next.AddDays(7), AcTimeIn = "08:00" });
            context.SaveChanges();
            Refused(WorkflowCommonRes.AttachmentMandatory, Permission(Guarded, next.AddDays(7), 9, 60));

            // The most hours of one permission (WFPermissionMaxHour); a request that someone signed can't be edited.
            Config("WFPermissionMaxHour", "1");
            // A 90-minute request exceeds a one-hour maximum; once the key is removed, the same
            // request is saved.
            Refused(string.Format(PermissionRequestRes.MsgPermissionHoursIsExceedMaxHourShouldBeMakeVacationRequest, 1), Permission(Plain, next.AddDays(12), 9, 90));
            Config("WFPermissionMaxHour", null);
            long signed = Add(Permission(Plain, next.AddDays(12), 9, 90));
            // Marking the first signature Approved, through the context held since the vacation
            // step, blocks even the requester's own edit.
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
            // Only VacCheckCalculationWays is removed in the finally block; VacBalanceCalcPeriod
            // stays at 10 after this test.
            Config("VacCheckCalculationWays", "true");
            Config("VacBalanceCalcPeriod", "10");
            var context = Context();
            try
            {
                // Balances from VacationsBalances: none this month, then one; in the first months after hiring
                // (calculation way Months1) the year's balance less the vacations taken and pending must stay above 0.
                Config("WFVacationBalanceSource", "2");
                // With source 2 and no VacationsBalances row for this month, the request is
                // refused.
                Refused(PermissionRequestRes.MsgEmployeeNotHavePermissionBalanceInThisMonth, Permission(FromBalance, Today, 9, 60));
                context.VacationsBalances.Add(new VacationsBalances { EmployeeCode = Emp, PYear = Today.Year, Period = Today.Month, TAnnual = 2 });
                // January's row is added too, except in January, when it would be this month's row
                // a second time.
                if (Today.Month != 1)
                    context.VacationsBalances.Add(new VacationsBalances { EmployeeCode = Emp, PYear = Today.Year, Period = 1, TAnnual = 2 });
                // Months1 of 12 puts the five-month-old hire under the first-months rule. A 2-day
                // TAnnual less the 2-day pending vacation leaves 0, which is not above 0, so the
                // request is refused until the pending vacation is removed.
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
                // After Months1 goes back to 9999, the new VacationDue row has no AnnualDue for
                // this month, so the request is refused.
                context.VacationCalculationWays.Find(2101).Months1 = 9999;
                var due = new VacationDue { EmployeeCode = Emp, PYear = (short)Today.Year };
                context.VacationDue.Add(due);
                context.SaveChanges();
                Refused(PermissionRequestRes.MsgEmployeeNotHavePermissionBalanceInThisMonth, Permission(FromBalance, Today, 11, 60));
                // Setting this month's AnnualDue to 2.5 by reflection lets the second request be
                // saved; it starts at 11:00 so it doesn't overlap the 09:00 one.
                typeof(VacationDue).GetProperty("AnnualDue" + Today.Month).SetValue(due, 2.5);
                context.SaveChanges();
                Add(Permission(FromBalance, Today, 11, 60));
            }
            finally
            {
                Config("VacCheckCalculationWays", null);
            }
        }

        [Fact]
        public async Task ACombinedVacationRequestIsAddedReadAndEditedWithItsBalances()
        {
            ClearVacations();
            // The first day two months ahead, the same start the vacation refusal test uses.
            DateTime start = new DateTime(Today.Year, Today.Month, 1).AddMonths(2);
            // A three-day annual part from start and a two-day sick part from start+10 go in one
            // request; the save returns the unit number both rows share.
            long unit = (long)await Vacations().SaveVacationRequest(VacationRequest(Part(Annual, start, 3), Part(Sick, start.AddDays(10), 2)));

            // One row a part, in the one unit; the last part saved carries the signatures along the track; the department
            // manager, whom the track names before it starts, is told in the program.
            var context = Context();
            var rows = context.VacationRequests.Where(p => p.UnitNumber == unit).OrderBy(p => p.FromDate).ToList();
            // Both rows take year and period from start because the sick part, start+10 to
            // start+11, stays in the same month.
            Assert.Equal(new[] { (Annual, 3, (short?)start.Year, (byte?)start.Month), (Sick, 2, (short?)start.Year, (byte?)start.Month) }, rows.Select(p => (p.VacationTypeId, (int)p.DaysCount, p.Pyear, p.Period)));
            Assert.Equal(Track, rows[0].TrackCode);
            Assert.Equal(new[] { (SectionManager, 0), (DepartmentManager, 2) }, context.VacationRequestSignatures.Where(p => p.VacationRequestId == rows[1].VacationRequestId).OrderBy(p => p.StepNumber).AsEnumerable().Select(p => (p.UserId, p.Turn)));
            var notice = context.Notifications.OrderByDescending(p => p.NotificationCode).First();
            // The notice renders template 2201 with the English name, both type names and 3 + 2 =
            // 5 days, and points at the last part's row.
            Assert.Equal(("<p>Employee 2105: Annual, Sick, 5</p>", rows[1].VacationRequestId), (notice.Body, notice.RequestId));
            Assert.Equal(DepartmentManager, context.NotificationUsers.Single(p => p.NotificationCode == notice.NotificationCode).UserId);

            // Read with the requester's balances: 5 annual days, 2 after the 3 of this request.
            var details = await Vacations().GetDetails(rows[0].VacationRequestId, Vacationer);
            // The read spans start to start+11 over both parts. The estimated annual balance is
            // the 5-day balance less this request's 3 days.
            Assert.Equal((start, start.AddDays(11), 5, "موظف 2105"), (details.FromDate.Value, details.ToDate.Value, details.DaysCount, details.EmployeeName));
            Assert.Equal(new[] { "سنوية", "مرضية" }, details.CombinedVacationsRequestDetails.Select(p => p.VacationTypeName));
            Assert.Equal((5.0, 2.0), (details.VacationCurrentBalance.Annual, details.VacationEstimatedBalance.Annual));
            // Reading by the second row still returns both parts of the unit; GetByIdForCancel
            // throws while nothing is approved.
            Assert.Equal(2, Vacations().GetWithOutSigById(rows[1].VacationRequestId).CombinedVacationsRequestDetails.Count);
            await Assert.ThrowsAsync<NotExistException>(() => Vacations().GetByIdForCancel(rows[0].VacationRequestId));

            // An edit keeps the parts sent: the annual part shortened, the sick part gone.
            var edit = await Vacations().GetById(rows[0].VacationRequestId);
            // The edit is saved with only the annual part, now start to start+1 and 2 days. The
            // sick row is dropped and the annual row keeps its id.
            edit.ModifiedBy = Vacationer;
            edit.CombinedVacationsRequestDetails = edit.CombinedVacationsRequestDetails.Where(p => p.VacationTypeId == Annual).ToList();
            edit.CombinedVacationsRequestDetails[0].ToDate = start.AddDays(1);
            edit.CombinedVacationsRequestDetails[0].DaysCount = 2;
            await Vacations().SaveVacationRequest(edit);
            context = Context();
            Assert.Equal((rows[0].VacationRequestId, start.AddDays(1), (byte)2), context.VacationRequests.Where(p => p.UnitNumber == unit).AsEnumerable().Select(p => (p.VacationRequestId, p.ToDate, p.DaysCount)).Single());

            // Someone else can't edit it; once approved, it can be read for cancelling.
            edit.ModifiedBy = SectionManager;
            // The same DTO saved with another modifier is refused. Once DepartmentApproval is set
            // to 1 directly, the cancel read returns the unit.
            await VacationRefused(CombinedVacationRequestRes.MsgCantEditRequestHaveAction, edit);
            context.VacationRequests.Find(rows[0].VacationRequestId).DepartmentApproval = 1;
            context.SaveChanges();
            Assert.Equal(unit, (await Vacations().GetByIdForCancel(rows[0].VacationRequestId)).UnitNumber);

            // A mission's days become a vacation of its place's type.
            await Vacations().SaveVacationRequestFromMission(new MissionRequestDto { MissionPlaceCode = 2101, EmployeeId = Vacationer, AddBy = Vacationer, AddDate = DateTime.Now, VacFromDate = start.AddDays(60), VacToDate = start.AddDays(61) });
            // Place 2101 maps a mission to Sick, so start+60 to start+61 is stored as a two-day
            // Sick vacation carrying the place code.
            Assert.Equal((Sick, (byte)2, (int?)2101), Context().VacationRequests.Where(p => p.FromDate == start.AddDays(60)).AsEnumerable().Select(p => (p.VacationTypeId, p.DaysCount, p.MissionPlaceCode)).Single());
        }

        [Fact]
        public async Task CombinedVacationRulesRefuseARequestWithTheirMessages()
        {
            ClearVacations();
            DateTime start = new DateTime(Today.Year, Today.Month, 1).AddMonths(2);
            // Appended after the messages that name the employee, as the label, a colon and 2105
            // in parentheses.
            string employee = "(" + CombinedVacationRequestRes.EmployeeCodeLabel + ":" + Vacationer + ")";

            // The annual balance is 5 days; with VacVacationAboveBalance, VacAboveAnnualBalanceDaysCount (2) more.
            await VacationRefused(string.Format(CombinedVacationRequestRes.MsgBalanceNotEnough, 6, 5), VacationRequest(Part(Annual, start, 6)));
            // Six days against the 5-day balance are refused with 6 and 5 in the message. The key
            // is then removed and re-added as true with ConfigCategory 2, the same six days are
            // saved, and the same row is set back to false.
            Config("VacVacationAboveBalance", null);
            var context = Context();
            context.ConfigParameters.Add(new ConfigParameter { ConfigKey = "VacVacationAboveBalance", ConfigValue = "true", ConfigCategory = 2 });
            context.SaveChanges();
            await Vacations().SaveVacationRequest(VacationRequest(Part(Annual, start, 6)));
            context.ConfigParameters.Find("VacVacationAboveBalance").ConfigValue = "false";
            context.SaveChanges();

            // Parts of a request don't overlap, nor other requests, nor recorded leave.
            await VacationRefused(CombinedVacationRequestRes.MsgCantOverlappingVacation, VacationRequest(Part(Sick, start.AddDays(10), 3), Part(Sick, start.AddDays(12), 2)));
            // The first request's two parts overlap on start+12. A sick day at start+5 hits the
            // six-day annual request saved above, which runs from start to start+5. start+21 falls
            // inside the leave from start+20 to start+22.
            await VacationRefused(CombinedVacationRequestRes.MsgEmployeeHaveOverlappedRequests + employee, VacationRequest(Part(Sick, start.AddDays(5), 2)));
            context.LeaveTransaction.Add(new LeaveTransaction { EmployeeCode = Vacationer, FromDate = start.AddDays(20), ToDate = start.AddDays(22) });
            context.SaveChanges();
            await VacationRefused(CombinedVacationRequestRes.MsgEmployeeHaveOverlappedLeaveTransaction + employee, VacationRequest(Part(Sick, start.AddDays(21), 1)));

            // A type's own rules: a comment, a fixed number of days, days a month, and an end well before the residence expires.
            var noComment = VacationRequest(Part(Ruled, start.AddDays(30), 2));
            // Two Ruled days meet its fixed count of 2, so only the missing comment is expected to
            // refuse them. Three days then break the fixed count, and two two-day parts are
            // expected to break the three-days-a-month limit.
            noComment.Comment = null;
            await VacationRefused(CombinedVacationRequestRes.MsgCommentRequired, noComment);
            await VacationRefused(string.Format(CombinedVacationRequestRes.MsgFixedNumberOfDays, 2), VacationRequest(Part(Ruled, start.AddDays(30), 3)));
            await VacationRefused(string.Format(CombinedVacationRequestRes.MsgMaxDaysPerMonth, 3), VacationRequest(Part(Ruled, start.AddDays(30), 2), Part(Ruled, start.AddDays(33), 2)));
            // With 30 days required, a vacation ending on start+31 leaves 19 days before the
            // residence expires on start+50, so it is refused.
            Config("MinVacationEndBeforeResidenceExpiryDays", "30");
            context.EmployeesExtend.Add(new EmployeesExtend { EmployeeCode = Vacationer, ResidenceExpireDate = start.AddDays(50) });
            context.SaveChanges();
            await VacationRefused(string.Format(CombinedVacationRequestRes.MsgMinVacationEndBeforeResidenceExpiryDays, 30), VacationRequest(Part(Ruled, start.AddDays(30), 2)));
            Config("MinVacationEndBeforeResidenceExpiryDays", null);

            // A replacement who has a request of their own then; a request for someone the user may not act for; a closed month.
            Config("WFReplacementApprove", "true");
            // Other has a sick request of their own on start+40 and start+41, so naming Other as
            // replacement for start+40 is refused while WFReplacementApprove is on.
            context.VacationRequests.Add(new VacationRequest { EmployeeId = Other, AddBy = Other, VacationTypeId = Sick, FromDate = start.AddDays(40), ToDate = start.AddDays(41), DaysCount = 2 });
            context.SaveChanges();
            var replaced = VacationRequest(Part(Sick, start.AddDays(40), 1));
            replaced.ReplacementEmployeeCode = Other;
            await VacationRefused(CombinedVacationRequestRes.ReplacementHaveRequest, replaced);
            Config("WFReplacementApprove", null);
            // Vacationer adding for Other is refused. A closing of start's month then blocks a day
            // in it, and that closing is removed again.
            var forOther = VacationRequest(Part(Sick, start.AddDays(45), 1));
            forOther.EmployeeId = Other;
            await VacationRefused(WorkflowCommonRes.MsgCantAddRequestForThisEmployee, forOther);
            context.Closings.Add(new Closing { Pyear = (short)start.Year, Period = (byte)start.Month });
            context.SaveChanges();
            await VacationRefused(WorkflowCommonRes.MsgPeriodClosed, VacationRequest(Part(Sick, start.AddDays(1), 1)));
            context.Closings.Remove(context.Closings.Single(p => p.Pyear == (short)start.Year && p.Period == (byte)start.Month));
            context.SaveChanges();
        }

        [Fact]
        public void PermissionsAreSavedInListsAndFromMissionsAndReadWithTheDaysAttendance()
        {
            ClearPermissions();
            // The 15th of next month, with one request from 08:00 to 09:00 and one from 12:00 to
            // 12:30, both given the track before the list is saved.
            DateTime day = new DateTime(Today.Year, Today.Month, 1).AddMonths(1).AddDays(14);
            var first = Permission(Plain, day, 8, 60);
            var second = Permission(Plain, day, 12, 30);
            first.TrackCode = second.TrackCode = Track;
            Permissions().SaveListPermissionRequest(new List<PermissionRequestDto> { first, second });
            var context = Context();
            Assert.Equal(new[] { 60, 30 }, context.PermissionRequests.Where(p => p.PermissionsDate == day).OrderBy(p => p.TimeFrom).Select(p => p.TotalMinutes));

            // A mission's departure becomes a permission of its place's type; a mission with no day is refused.
            Permissions().SavePermissionRequestFromMission(new MissionRequestDto { MissionPlaceCode = 2101, EmployeeId = Emp, AddBy = Emp, AddDate = DateTime.Now, PermissionsDate = day.AddDays(1), TimeFrom = TimeSpan.FromHours(10), TimeTo = TimeSpan.FromHours(11), TotalMinutes = 60, ComeLateOrOutEarly = 2 });
            // The mission on the 16th is stored as a Plain permission from place 2101 with
            // DirectionCode Departure; a mission with no PermissionsDate is refused.
            Assert.Equal((Plain, (int?)PermissionFromTypeEnum.Departure), context.PermissionRequests.Where(p => p.PermissionsDate == day.AddDays(1)).AsEnumerable().Select(p => (p.TimePermissionCode, p.DirectionCode)).Single());
            Assert.Equal(PermissionRequestRes.PermissionsDateRequired, Assert.Throws<CustomException>(() => Permissions().SavePermissionRequestFromMission(new MissionRequestDto { MissionPlaceCode = 2101, EmployeeId = Emp })).Message);

            // The day's attendance gives a late arrival's times; beside a request for signing show the month's count of
            // permissions, the shift of its day and the attendance of the day it was made.
            context.TimeAttendances.Add(new TimeAttendance { EmployeeCode = Emp, AttendanceDate = day, ShiftType = "Morning", ShiftTimeFrom = "08:00", ShiftTimeTo = "16:00", AcTimeIn = "09:10" });
            context.TimeAttendances.Add(new TimeAttendance { EmployeeCode = Emp, AttendanceDate = Today, AcTimeIn = "08:05" });
            context.SaveChanges();
            // The late arrival runs from the shift start to the arrival, 08:00 to 09:10. Asking
            // for early leaving throws, because no check-out time is recorded that day.
            var late = Permissions().GetPermissionFromToTimeAttendance(day, Emp, (byte)TimePermissionsKindEnum.ComeLateMinutes);
            Assert.Equal((TimeSpan.FromHours(8), new TimeSpan(9, 10, 0)), (late.TimeFrom, late.TimeTo));
            Assert.Equal(ValidationMessageRes.NoCheckOutRecordForTodayLabel, Assert.Throws<NotExistException>(() => Permissions().GetPermissionFromToTimeAttendance(day, Emp, (byte)TimePermissionsKindEnum.OutEarlyMinutes)).Message);
            // For the first list request, the month's count is 3: the two list requests plus the
            // mission on the 16th. The shift is that day's and the attendance is today's.
            var forSignature = Permissions().GetDetailsForSaveNavigation(first.PermissionRequestId.Value);
            Assert.Equal(("Morning", 3, "08:05"), (forSignature.ShiftType, forSignature.PermissionCountPerMonth, forSignature.TimeAttendance.AcTimeIn));
        }
    }
}
