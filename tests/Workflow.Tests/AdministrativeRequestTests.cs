/*
 * Covers overtime requests, their final approval signatures and resignation requests through
 * services resolved from the program's container, on a database seeded once per fixture. The
 * constructor stores the people, sections, track, overtime type, salary and cost settings every
 * overtime test uses; FinalRequest and Resignation add their extra tracks and types on their first
 * call. Config and WorkflowFactory.Scalar change settings and rows directly by SQL, and each test
 * that turns a setting on clears it again in a finally block, so the next test sees the defaults.
 * The helpers Request, Sign and Resignation build dtos that each test varies one field at a time
 * to break one rule.
 */
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.AdministrativeRequests;
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.Models;
using Microsoft.Extensions.DependencyInjection;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;
using OfficeOpenXml;
using SST.Exceptions;
using SST.ExtensionMethods.Paging;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace Workflow.Tests
{
    /// <summary>Administrative requests (overtime), resolved from the program's container.</summary>
    public class AdministrativeRequestTests : IClassFixture<WorkflowFactory>
    {
        // Employee/user 2001 files overtime; 2002 manages their section and signs; 2003 is another section's employee.
        private const int Requester = 2001, Manager = 2002, Stranger = 2003, Track = 2001, OverTimeType = 2001;
        private readonly WorkflowFactory _factory;

        /// <summary>
        /// xUnit builds a new instance for each test, so the track is looked up first and the seed
        /// runs only when it is absent.
        /// </summary>
        public AdministrativeRequestTests(WorkflowFactory factory)
        {
            _factory = factory;
            _factory.CreateClient();
            var context = Get<WorkflowContext>();
            if (context.WfTracks.Find(Track) != null)
                return;
            foreach (int code in new[] { Requester, Manager, Stranger })
            {
                // Requester and Manager sit in S2001, which Manager heads; Stranger sits alone in
                // S2002, heading it, so a request Requester files for Stranger is refused.
                context.Employees.Add(new Employee { EmployeeCode = code, Name = "Employee " + code, ArabicName = "موظف " + code, SectionCode = code == Stranger ? "S2002" : "S2001", CostCenterCode = "C1" });
                context.SecurityUsers.Add(new SecurityUser { SecurityUserCode = code, EmployeeCode = code, Name = "User " + code, Arabic_Name = "مستخدم " + code, Active = 1 });
            }
            context.Sections.Add(new Section { SectionCode = "S2001", Name = "Overtime section", ArabicName = "قسم", ManagerCode = Manager });
            context.Sections.Add(new Section { SectionCode = "S2002", Name = "Other section", ManagerCode = Stranger });
            context.WfTracks.Add(new WfTrack { TrackId = Track, TrackName = "مسار", WfTrackDetails = new System.Collections.Generic.List<WfTrackDetail> { new WfTrackDetail { StepNumber = 1, UserTypeId = (int)UserTypeEnum.SectionManager } } });
            // Requester's overtime track has one SectionManager step, so Manager is the one signer
            // of each saved request.
            context.WfEmployeeTracks.Add(new WfEmployeeTrack { UserId = Requester, RequestTypeId = (int)RequestTypeEnum.OverTimeRequest, TrackId = Track });
            context.OvertimeTypes.Add(new OvertimeType { OvertimeTypeCode = OverTimeType, Factor = 1.5, Name = "Normal", Arabic_Name = "عادي" });
            if (context.WfRequestStatus.Find((byte)0) == null)
                context.WfRequestStatus.Add(new WfRequestStatus { RequestStatusCode = 0, RequestStatusName = "قيد الانتظار", RequestStatusNameEn = "Pending" });
            // Request type 3 is reused when it exists, and its names are set either way; the
            // change is saved with the rest below.
            var overtime = context.WfRequestTypes.Find(3) ?? context.WfRequestTypes.Add(new WfRequestType { RequestTypeId = 3 }).Entity;
            (overtime.RequestTypeName, overtime.RequestTypeNameEn) = ("عمل إضافي", "Overtime");
            context.Basis.Add(new Basis { BandCode = 1, Name = "Basic", Arabic_Name = "أساسي" });
            // The one basic salary band, 4800, with the month days and daily hours below, is what
            // the overtime cost is worked from.
            context.SalaryDetails.Add(new SalaryDetail { EmployeeCode = Requester, BandCode = 1, Amount = 4800 });
            foreach (var (key, value) in new[] { ("WFMonthelyWorkingDays", "30"), ("WFDailyWorkingHours", "8"), ("WFCanShowCost", "true") })
                context.ConfigParameters.Add(new ConfigParameter { ConfigKey = key, ConfigValue = value });
            context.SaveChanges();
        }

        /// <summary>
        /// A new scope per call, so each resolved service or context works apart from earlier ones
        /// and reads what was saved.
        /// </summary>
        private T Get<T>() => _factory.Services.CreateScope().ServiceProvider.GetRequiredService<T>();

        /// <summary>
        /// Deletes any row for the key and inserts the value only when it isn't null, so passing
        /// null puts the setting back to absent; the key and value go into the SQL text as they
        /// are.
        /// </summary>
        private static void Config(string key, string value)
        {
            WorkflowFactory.Scalar($"DELETE FROM dbo.configparameter WHERE configkey = '{key}'");
            if (value != null)
                WorkflowFactory.Scalar($"INSERT INTO dbo.configparameter (configkey, configvalue) VALUES ('{key}', '{value}')");
        }

        /// <summary>
        /// A one-day overtime dto from 16:00 to 18:00 by default, filed by Requester for themself;
        /// the optional arguments change the times, the employee or who files it.
        /// </summary>
        private static OverTimeRequestDto Request(DateTime day, int from = 16, int to = 18, int employee = Requester, int by = Requester) => new OverTimeRequestDto
        {
            EmployeeId = employee, RecordAddBy = by, RecordAddDate = DateTime.Now, RequestDate = day, OvertimeTypeCode = OverTimeType, TimeFrom = new TimeSpan(from, 0, 0), TimeTo = new TimeSpan(to, 0, 0), RequestReason = "Closing"
        };

        [Fact]
        public async Task OverTimeRequestIsAddedEditedAndRead()
        {
            var service = Get<IOverTimeRequestAppService>();
            var request = Request(new DateTime(2031, 1, 5));
            // The save writes the new id back into request.OverTimeRequestId, which the reads
            // below use.
            await service.SaveOverTimeRequest(request);

            // Two hours at factor 1.5 of 4800 / 30 days / 8 hours = 60; the section manager signs.
            var stored = Get<IUnitOfWork>().OverTimeRequestRepo.GetById(request.OverTimeRequestId.Value);
            Assert.Equal((120.0, OverTimeType, 60.0, "C1"), (stored.MinutesCount, stored.OvertimeTypeCode.Value, stored.Cost.Value, stored.CostCenter));
            var signature = Assert.Single(stored.WfOverTimeRequestSignatures);
            // Manager's signature is at turn 0, the one awaited.
            Assert.Equal((Manager, 0), (signature.UserId, (int)signature.Turn));

            // With the end moved to 19:00 and MinutesCount cleared, the stored 180 minutes show
            // the save works the minutes out from the times rather than keeping the value given.
            request.TimeTo = new TimeSpan(19, 0, 0);
            request.MinutesCount = 0;
            request.ModifiedBy = Requester;
            await service.SaveOverTimeRequest(request);
            Assert.Equal(180, Get<IUnitOfWork>().OverTimeRequestRepo.GetById(request.OverTimeRequestId.Value).MinutesCount);

            // The cost shows only to a user with full options over the employee (their manager).
            var details = await service.GetDetails(request.OverTimeRequestId.Value, Requester);
            Assert.Equal(("موظف 2001", "Overtime section", "عادي", 3.0, 0.0), (details.EmployeeName, details.SectionName, details.OverTimeTypeName, details.HoursCount, details.Cost));
            // Manager sees 90: three hours at factor 1.5, 3 × 1.5 × 20 an hour.
            Assert.Equal(90.0, (await service.GetDetails(request.OverTimeRequestId.Value, Manager)).Cost);

            // With the to-date shown and a final approval required, each day of a range is its own request.
            Config(ConfigParametersKeys.WFDisplayOverTimeRequestToDate, "true");
            Config(ConfigParametersKeys.WFOverTimeFinalRequired, "true");
            try
            {
                // February 1 to 3, counted inclusively, make three requests, one per day.
                var range = Request(new DateTime(2031, 2, 1));
                range.RequestDateTo = new DateTime(2031, 2, 3);
                await service.SaveOverTimeRequest(range);
                Assert.Equal(3, Get<WorkflowContext>().OverTimeRequests.Count(p => p.EmployeeId == Requester && p.RequestDate >= new DateTime(2031, 2, 1) && p.RequestDate <= new DateTime(2031, 2, 3)));
            }
            finally
            {
                // Both settings are cleared even if an assert fails, so the other tests file
                // single-day requests.
                Config(ConfigParametersKeys.WFDisplayOverTimeRequestToDate, null);
                Config(ConfigParametersKeys.WFOverTimeFinalRequired, null);
            }
        }

        [Fact]
        public async Task OverTimeRequestRulesStopTheSave()
        {
            var service = Get<IOverTimeRequestAppService>();
            // ThrowsAsync needs exactly CustomException, not a subclass; the message is returned
            // for comparison.
            async Task<string> Refused(OverTimeRequestDto dto) => (await Assert.ThrowsAsync<CustomException>(() => service.SaveOverTimeRequest(dto))).Message;

            Assert.Equal("You cannot add a request for this employee.", await Refused(Request(new DateTime(2031, 3, 1), employee: Stranger)));
            Assert.Equal("The overtime must end after it starts.", await Refused(Request(new DateTime(2031, 3, 1), from: 18, to: 16)));
            // The comment rule and a 3-hour maximum are on only inside the try; 12:00 to 18:00 is
            // 6 hours, over that maximum.
            Config("WfOverTimeRequestCommentMandatory", "true");
            Config(ConfigParametersKeys.WFMaxOverTimeHoursCount, "3");
            try
            {
                // Only the reason is removed, so the comment rule is the one that fails.
                var noComment = Request(new DateTime(2031, 3, 1));
                noComment.RequestReason = null;
                Assert.Equal("The comment is required.", await Refused(noComment));
                Assert.Equal("The overtime must not exceed 3 hours.", await Refused(Request(new DateTime(2031, 3, 1), from: 12, to: 18)));
            }
            finally
            {
                Config("WfOverTimeRequestCommentMandatory", null);
                Config(ConfigParametersKeys.WFMaxOverTimeHoursCount, null);
            }

            // The refused attempts above used March 1 and saved nothing, so March 2 holds no
            // request yet; once one is saved, a second that day is refused even at other hours,
            // 20:00 to 21:00.
            var first = Request(new DateTime(2031, 3, 2));
            await service.SaveOverTimeRequest(first);
            Assert.Equal("The employee already has an overtime request on 2031-03-02.", await Refused(Request(new DateTime(2031, 3, 2), from: 20, to: 21)));

            // Only who added it edits or deletes it, and only while nobody has acted on it.
            first.ModifiedBy = Manager;
            // Saved again with ModifiedBy Manager, the same dto is refused with the edit message,
            // as Manager didn't add it.
            Assert.Equal("The request cannot be edited: it has been acted on, or you did not add it.", await Refused(first));
            var conflict = Assert.Throws<ConflictException>(() => service.Remove(first.OverTimeRequestId.Value, Manager));
            Assert.Equal("The request cannot be deleted: it has been acted on, or you did not add it.", conflict.Message);
            // Remove returns a count above zero for the creator; the removed request then reads as
            // NotExistException.
            Assert.Equal(1, service.Remove(first.OverTimeRequestId.Value, Requester) > 0 ? 1 : 0);
            Assert.Throws<NotExistException>(() => service.GetWithOutSigById(first.OverTimeRequestId.Value));
        }

        [Fact]
        public async Task OverTimeUploadReadsTheUsersSheet()
        {
            var service = Get<IOverTimeRequestAppService>();
            // A fresh folder under the system temp path, named by a new GUID, so runs don't read
            // each other's files.
            string temp = Path.Combine(Path.GetTempPath(), "wf-upload-" + Guid.NewGuid().ToString("N"));
            // TempArchiveFolder is pointed at that folder, ending with the separator, and ActionBy
            // is set to Requester.
            AppConfiguration.Configuration["TempArchiveFolder"] = temp + Path.DirectorySeparatorChar;
            ConnectionManager.ActionBy = Requester;
            // The user's files sit in a subfolder named by their code padded to seven digits, here
            // 0002001; the workbook is written there.
            string folder = Path.Combine(temp, Requester.ToString("0000000"));
            Directory.CreateDirectory(folder);
            using (var package = new ExcelPackage(new FileInfo(Path.Combine(folder, "overtime.xlsx"))))
            {
                // Row 1 is a header; row 2 holds the employee, the day and the times from and to
                // in columns 1 to 4.
                var sheet = package.Workbook.Worksheets.Add("Overtime");
                sheet.Cells[1, 1].Value = "Employee";
                sheet.Cells[2, 1].Value = Requester;
                sheet.Cells[2, 2].Value = new DateTime(2031, 4, 1);
                sheet.Cells[2, 3].Value = "16:00";
                sheet.Cells[2, 4].Value = "18:00";
                package.Save();
            }

            // A name outside the user's folder, or not a workbook, imports nothing.
            Assert.Empty(await service.UploadFile("../overtime.xlsx", Requester));
            Assert.Empty(await service.UploadFile("overtime.csv", Requester));
            // The basic salaries come from a T-SQL query ([dbo].[Salary_Details]) that only SQL Server runs.
            await Assert.ThrowsAsync<Npgsql.PostgresException>(() => service.UploadFile("overtime.xlsx", Requester));
        }

        // Overtime final approval: Manager then Stranger sign along an ordered track, the request dated yesterday.
        private const int FinalTrack = 2002, AfterTrackTrack = 2003;

        /// <summary>
        /// Stores an overtime request for Requester dated yesterday, already approved by the
        /// department, with one final signature per signer in the order given. The two final
        /// tracks, the statuses and the final request type are seeded on the first call only.
        /// Minutes, hours and cost are set as if already worked out: 120 minutes become 180 after
        /// factor 1.5, at cost 60.
        /// </summary>
        private OverTimeRequest FinalRequest(int track, params int[] signers)
        {
            var context = Get<WorkflowContext>();
            if (context.WfTracks.Find(FinalTrack) == null)
            {
                context.WfTracks.Add(new WfTrack { TrackId = FinalTrack, TrackName = "اعتماد", IsOrdered = true });
                // AfterTrackTrack lists the DivisionManager user type as one to tell after the
                // track ends.
                context.WfTracks.Add(new WfTrack { TrackId = AfterTrackTrack, TrackName = "إبلاغ", IsOrdered = true, SendEmailAfterTrackToUserTypes = ((int)UserTypeEnum.DivisionManager).ToString() });
                Statuses(context);
                if (context.WfRequestTypes.Find((int)RequestTypeEnum.FinalOverTimeRequest) == null)
                    context.WfRequestTypes.Add(new WfRequestType { RequestTypeId = (int)RequestTypeEnum.FinalOverTimeRequest, RequestTypeName = "اعتماد نهائي" });
            }
            // The first signer's row gets turn 0 and the rest turn 2; as the tests show, 0 is the
            // signature now awaited, 2 one not yet reached, and a signed row reads 1.
            var request = new OverTimeRequest
            {
                EmployeeId = Requester, RecordAddBy = Requester, RecordAddDate = DateTime.Now, RequestDate = DateTime.Today.AddDays(-1), TrackCode = track, FinalApprovalTrackCode = track, DepartmentApproval = 1,
                OvertimeTypeCode = OverTimeType, MinutesCount = 120, HoursCount = 2, MinutesCountAfterFactor = 180, HoursCountAfterFactor = 3, Cost = 60, CostCenter = "C1",
                WfOverTimeRequestFinalSignatures = signers.Select((user, i) => new OverTimeRequestFinalSignature { UserId = user, StepNumber = i + 1, Turn = (byte)(i == 0 ? 0 : 2) }).ToList()
            };
            context.OverTimeRequests.Add(request);
            context.SaveChanges();
            return request;
        }

        /// <summary>
        /// Adds status 1 (Approved) and 2 (Refused) when absent; the final decision is stored as
        /// these codes, 1 after the last approval and 2 after a refusal.
        /// </summary>
        private static void Statuses(WorkflowContext context)
        {
            foreach (var (code, name) in new[] { ((byte)1, "Approved"), ((byte)2, "Refused") })
                if (context.WfRequestStatus.Find(code) == null)
                    context.WfRequestStatus.Add(new WfRequestStatus { RequestStatusCode = code, RequestStatusName = name, RequestStatusNameEn = name });
        }

        /// <summary>
        /// Builds a signature dto for the signer at the given step, looked up by StepNumber so its
        /// id is the one SaveChanges gave; approved is 1 to approve or 2 to refuse, and minutes is
        /// the actual overtime.
        /// </summary>
        private static OverTimeRequestFinalSignatureDto Sign(OverTimeRequest request, int step, int user, byte approved, double? minutes) => new OverTimeRequestFinalSignatureDto
        {
            OverTimeRequestId = request.OverTimeRequestId, OverTimeRequestFinalSignatureId = request.WfOverTimeRequestFinalSignatures.Single(p => p.StepNumber == step).OverTimeRequestFinalSignatureId,
            UserId = user, Approved = approved, ActualMinutes = minutes, SignatureDate = DateTime.Now, SignatureComment = "ok", CostCenter = "C1"
        };

        /// <summary>
        /// Sets the final overtime request type's mail flag and its refusal-comment rule; the rule
        /// test puts both back to false in its finally block.
        /// </summary>
        private void FinalType(bool sendEmailNotification, bool refusedCommentMandatory)
        {
            var context = Get<WorkflowContext>();
            var type = context.WfRequestTypes.Find((int)RequestTypeEnum.FinalOverTimeRequest);
            (type.SendEmailNotification, type.SignatureRefusedComentMandatory) = (sendEmailNotification, refusedCommentMandatory);
            context.SaveChanges();
        }

        [Fact]
        public void OverTimeFinalSignaturesAreSearchedSignedAndRefused()
        {
            var request = FinalRequest(FinalTrack, Manager, Stranger);
            // Manager's pending list, narrowed to this request's id so rows from other tests don't
            // count.
            var search = new RequestSearchDto { SrchUserId = Manager, DeptPending = true, SrchMasterRequestCode = (int)request.OverTimeRequestId, PagingRequest = new PagingRequest() };
            var row = Assert.Single(Get<IOverTimeRequestFinalSignaturesAppService>().GetOverTimeRequestFinalSignaturesByUser(search).Items);
            // TotalHours is the stored 2 hours, and the row's signature id leads back to Manager.
            Assert.Equal((request.OverTimeRequestId, "موظف 2001", 2.0, Manager), (row.OverTimeRequestId, row.EmployeeName, row.TotalHours.Value, Get<IOverTimeRequestFinalSignaturesAppService>().GetFinalSignatureById(row.OverTimeRequestFinalSignatureId).UserId));
            // The second signer's row waits for its turn, so their list is empty: an empty page is "not found".
            search.SrchUserId = Stranger;
            Assert.ThrowsAny<NotExistException>(() => Get<IOverTimeRequestFinalSignaturesAppService>().GetOverTimeRequestFinalSignaturesByUser(search));

            // A maximum of 8 hours lets 90 minutes pass; with no maximum any approved hours are
            // refused, as the rule test shows.
            Config(ConfigParameters.WFMaxOverTimeHoursCount, "8");
            try
            {
                // The first approval moves the turn on and keeps the cost centre given; the last decides the request.
                var first = Sign(request, 1, Manager, 1, 90);
                first.CostCenter = "C2";
                // The save returns whose turn comes next, here Stranger, and 0 once the last step
                // is signed.
                Assert.Equal(Stranger, Get<IOverTimeRequestFinalSignaturesAppService>().SaveOverTimeFinalSignature(first));
                var signed = Get<IOverTimeRequestFinalSignaturesAppService>().GetFinalSignatureById(first.OverTimeRequestFinalSignatureId.Value);
                // The signed row reads turn 1 with its 90 actual minutes.
                Assert.Equal(((byte)1, 90.0, "C2"), (signed.Turn, signed.ActualMinutes.Value, Get<IUnitOfWork>().OverTimeRequestRepo.GetWithOutSigById(request.OverTimeRequestId).CostCenter));
                Assert.Equal(0, Get<IOverTimeRequestFinalSignaturesAppService>().SaveOverTimeFinalSignature(Sign(request, 2, Stranger, 1, 90)));
                var approved = Get<IUnitOfWork>().OverTimeRequestRepo.GetWithOutSigById(request.OverTimeRequestId);
                // 90 minutes at factor 180/120 are 135 factored minutes; at 60 per 3 factored hours they cost 45.
                Assert.Equal(((byte)1, 90.0, 45.0), (approved.FinalApproval, approved.FinalMinutes.Value, approved.FinalCost.Value));

                // A refusal at any step refuses the request. With mail on, the refusal's template is rendered and mailed
                // to who filed the request once it is saved (no SMTP server is set here).
                var refused = FinalRequest(FinalTrack, Manager, Stranger);
                var context = Get<WorkflowContext>();
                // The template renders the employee's name, and Requester is given an email
                // address as the recipient.
                context.EmailTemplates.Add(new EmailTemplate { EmailTemplateCode = 2002, TemplateTypeCode = (int)EmailTemplates.OvertimeFinalRequestRefused, Subject = "Refused", Body = "@Model.EmployeeName" });
                context.SecurityUsers.Find(Requester).Email = "2001@example.com";
                context.SaveChanges();
                var service = Get<IOverTimeRequestFinalSignaturesAppService>();
                // Mail is turned on for this service instance only, through its SendMailData.
                service.SendMailData = new SendMailData { IsSendMail = true };
                // The save throws InvalidOperationException naming the request, yet the next read
                // finds FinalApproval 2, so the refusal was stored before the throw.
                Assert.Contains($"request {refused.OverTimeRequestId} of type", Assert.Throws<InvalidOperationException>(() => service.SaveOverTimeFinalSignature(Sign(refused, 1, Manager, 2, null))).Message);
                Assert.Equal((byte)2, Get<IUnitOfWork>().OverTimeRequestRepo.GetWithOutSigById(refused.OverTimeRequestId).FinalApproval);
            }
            finally
            {
                // Clearing the maximum again lets the rule test start from no maximum.
                Config(ConfigParameters.WFMaxOverTimeHoursCount, null);
            }
        }

        [Fact]
        public void OverTimeFinalSignatureRulesStopTheSignature()
        {
            var request = FinalRequest(FinalTrack, Manager, Stranger);
            // Each call signs through a newly resolved service and returns the message of the
            // CustomException kind it throws.
            string Refused(OverTimeRequestFinalSignatureDto dto) => Assert.ThrowsAny<CustomException>(() => Get<IOverTimeRequestFinalSignaturesAppService>().SaveOverTimeFinalSignature(dto)).Message;

            // Only the signer whose turn it is signs, once.
            Assert.Equal("This signature is not your turn yet.", Refused(Sign(request, 2, Stranger, 1, 90)));
            // Stranger tries step 1, which is Manager's, and is told it isn't pending on them.
            Assert.Equal("This signature is not pending on you.", Refused(Sign(request, 1, Stranger, 1, 90)));
            // With no maximum set, any approved hour is too many; a refusal is not held to the hours.
            Assert.Equal("The actual overtime must not exceed 0 hours.", Refused(Sign(request, 1, Manager, 1, 90)));
            Config(ConfigParameters.WFMaxOverTimeHoursCount, "3");
            Config(ConfigParameters.WFMinOverTimeHoursCount, "1");
            Config(ConfigParameters.WFOverTimeNumberShiftHours, "2.5");
            try
            {
                // 240 minutes are 4 hours, over the 3-hour maximum; 30 minutes fall below the
                // 1-hour minimum.
                Assert.Equal("The actual overtime must not exceed 3 hours.", Refused(Sign(request, 1, Manager, 1, 240)));
                Assert.Equal("The actual overtime is less than the minimum hours.", Refused(Sign(request, 1, Manager, 1, 30)));
                var balance = Sign(request, 1, Manager, 1, 120);
                // With the effect set to balance, 120 minutes are 2 hours, short of the 2.5 shift
                // hours, though within the minimum and maximum.
                balance.OvertimeEffectCode = (byte)OvertimeEffect.Balance;
                Assert.Equal("The actual overtime must be at least the shift's 2.5 hours.", Refused(balance));

                // From the list, a refusal needs a comment when the request type asks for it.
                FinalType(false, true);
                var refusal = Sign(request, 1, Manager, 2, null);
                (refusal.FromSaveIndex, refusal.SignatureComment) = (true, null);
                Assert.Equal("A comment is required to refuse.", Refused(refusal));
                // From the list, an approval first reads the day's attendance (none here, so no overtime was worked).
                var fromList = Sign(request, 1, Manager, 1, 90);
                fromList.FromSaveIndex = true;
                Assert.Equal("The actual overtime is less than the minimum hours.", Refused(fromList));

                // With mails on for the type, the last approval needs the users its track tells afterwards (here a division manager, whom the employee lacks).
                FinalType(true, false);
                // A single-signer request on AfterTrackTrack, so Manager's approval is the last
                // one.
                var told = FinalRequest(AfterTrackTrack, Manager);
                Assert.Equal("The signature cannot be saved: a user to tell after the track does not exist.", Refused(Sign(told, 1, Manager, 1, 90)));

                // Manager signs step 1 for real: 90 minutes, 1.5 hours, lie within the 1 to 3 hour
                // limits, and this step isn't the last.
                Get<IOverTimeRequestFinalSignaturesAppService>().SaveOverTimeFinalSignature(Sign(request, 1, Manager, 1, 90));
                Assert.Equal("This signature has already been acted on.", Refused(Sign(request, 1, Manager, 1, 90)));

                // The payroll has closed the request's month.
                var context = Get<WorkflowContext>();
                var day = DateTime.Today.AddDays(-1);
                // The closing row takes yesterday's year and month, the request's date; Stranger's
                // step 2, now the turn after Manager's signature, is refused with the
                // closed-period message.
                var closing = context.Closings.Add(new Closing { Pyear = (short)day.Year, Period = (byte)day.Month }).Entity;
                context.SaveChanges();
                Assert.Equal(Models.Workflow.Resource.WorkflowCommonRes.MsgPeriodClosed, Refused(Sign(request, 2, Stranger, 1, 90)));
                // The closing is removed at once so later tests can sign in that month.
                context.Closings.Remove(closing);
                context.SaveChanges();
            }
            finally
            {
                FinalType(false, false);
                // Clears every setting this test may set, plus WFDependsOnTheMonthOfClosure, so
                // none outlives it.
                foreach (var key in new[] { ConfigParameters.WFMaxOverTimeHoursCount, ConfigParameters.WFMinOverTimeHoursCount, ConfigParameters.WFOverTimeNumberShiftHours, "WFDependsOnTheMonthOfClosure" })
                    Config(key, null);
            }
        }

        // Resignation: employees 2004 and 2005 of Requester's section (managed by Manager) file along ResignTrack.
        private const int Resigner = 2004, OtherResigner = 2005, ResignTrack = 2004, Reason = 2001;

        /// <summary>
        /// Seeds the resignation track, type, reason, template and two employees of S2001 on the
        /// first call, then builds a dto for the employee dated the given days from today, filed by
        /// that employee unless by names someone else. Both employees get the resignation track,
        /// whose one ordered step is the section manager, Manager.
        /// </summary>
        private ResignationRequestDto Resignation(int employee, int days = 5, int? by = null)
        {
            var context = Get<WorkflowContext>();
            if (context.WfTracks.Find(ResignTrack) == null)
            {
                Statuses(context);
                context.Positions.Add(new Position { PositionCode = "P2004", Name = "Clerk", ArabicName = "كاتب" });
                context.Departments.Add(new Department { DepartmentCode = "D2004", Name = "Services", ArabicName = "الخدمات" });
                foreach (int code in new[] { Resigner, OtherResigner })
                {
                    context.Employees.Add(new Employee { EmployeeCode = code, Name = "Employee " + code, ArabicName = "موظف " + code, SectionCode = "S2001", DepartmentCode = "D2004", PositionCode = "P2004" });
                    context.SecurityUsers.Add(new SecurityUser { SecurityUserCode = code, EmployeeCode = code, Name = "User " + code, Arabic_Name = "مستخدم " + code, Active = 1 });
                    context.WfEmployeeTracks.Add(new WfEmployeeTrack { UserId = code, RequestTypeId = (int)RequestTypeEnum.ResignationRequest, TrackId = ResignTrack });
                }
                context.WfTracks.Add(new WfTrack { TrackId = ResignTrack, TrackName = "استقالة", IsOrdered = true, WfTrackDetails = new System.Collections.Generic.List<WfTrackDetail> { new WfTrackDetail { StepNumber = 1, UserTypeId = (int)UserTypeEnum.SectionManager } } });
                context.WfRequestTypes.Add(new WfRequestType { RequestTypeId = (int)RequestTypeEnum.ResignationRequest, RequestTypeName = "استقالة", RequestTypeNameEn = "Resignation" });
                context.ResignationReasons.Add(new ResignationReason { ResignationReasonCode = Reason, Name = "Studies", Arabic_Name = "دراسة" });
                // The template's body fills in the employee's name and resignation date from the
                // model.
                context.EmailTemplates.Add(new EmailTemplate { EmailTemplateCode = 2001, TemplateTypeCode = (int)EmailTemplateCodes.ResignationRequest, Subject = "Resignation", Body = "@Model.EmployeeName leaves on @Model.ResignationDate" });
                context.SaveChanges();
            }
            return new ResignationRequestDto
            {
                EmployeeCode = employee, CreatedBy = by ?? employee, CreationDate = DateTime.Now, ResignationDate = DateTime.Today.AddDays(days), PostingDate = DateTime.Today, ResignationReasonCode = Reason, Comment = "Leaving"
            };
        }

        /// <summary>
        /// Runs the async save to completion inside a synchronous lambda so ThrowsAny can catch the
        /// CustomException kind, and returns its message.
        /// </summary>
        private string ResignationRefused(ResignationRequestDto dto) => Assert.ThrowsAny<CustomException>(() => Get<IResignationRequestAppService>().SaveResignationRequest(dto).GetAwaiter().GetResult()).Message;

        [Fact]
        public async Task ResignationRequestIsAddedEditedSearchedAndRead()
        {
            // With the disclaimer opened on submission, its signatures follow the disclaimer track (here the resignation's).
            var request = Resignation(Resigner);
            // The disclaimer setting is on only for this save, which is enough for the stored
            // request to keep its disclaimer track.
            Config("WFResignationAddDisclaimerRequest", ((int)DisclaimerRequest.AfterSubmittingResignationRequest).ToString());
            try
            {
                await Get<IResignationRequestAppService>().SaveResignationRequest(request);
            }
            finally
            {
                Config("WFResignationAddDisclaimerRequest", null);
            }

            // Along the employee's track: the section manager signs first.
            int code = request.ResignationRequestCode.Value;
            var stored = Get<IUnitOfWork>().ResignationRequestRepo.GetById(code);
            // Track and disclaimer track are both ResignTrack, and the one signature is Manager's
            // at turn 0.
            Assert.Equal((ResignTrack, ResignTrack, Manager, (byte)0), (stored.TrackCode, stored.DisclaimerTrackCode.Value, Assert.Single(stored.ResignationRequestSignatures).UserCode, Assert.Single(stored.ResignationRequestSignatures).Turn));

            // The dto carries the code from its save, so saving it again as Resigner edits the
            // stored comment.
            request.Comment = "Changed";
            request.ModifiedBy = Resigner;
            await Get<IResignationRequestAppService>().SaveResignationRequest(request);
            Assert.Equal("Changed", (await Get<IResignationRequestAppService>().GetById(code)).Comment);

            var details = await Get<IResignationRequestAppService>().GetDetails(code, Resigner);
            Assert.Equal(("موظف 2004", "كاتب", "الخدمات", "دراسة", "مستخدم 2004"), (details.EmployeeName, details.PositionName, details.DepartmentName, details.ResignationReasonName, details.CreatorName));
            var full = Get<IResignationRequestAppService>().GetFullDetailsNavigation(code);
            Assert.Equal(("Resignation", Resigner), (full.RequestType.RequestTypeNameEn, full.EmployeeInfo.EmployeeCode));

            // The list shows who the request waits on (by their employee's name); once approved, its creator may cancel it, once.
            var search = new RequestSearchDto { SrchUserId = Resigner, PagingRequest = new PagingRequest() };
            var row = Assert.Single(Get<IResignationRequestAppService>().GetAll(search).Items);
            Assert.Equal((code, "موظف 2002", true, false, "موظف 2002"), (row.ResignationRequestCode, row.UserPendingName, row.IsEdit, row.TrackCanceledExist, row.DisclaimerApprovalName));
            // The department approval is set directly by SQL rather than by signing.
            WorkflowFactory.Scalar($"UPDATE dbo.wf_resignationrequest SET departmentapproval = 1 WHERE resignationrequestcode = {code}");
            Get<IResignationRequestAppService>().CancelRequest(code, Resigner, DateTime.Now);
            Assert.True(Get<IResignationRequestAppService>().GetAll(search).Items.Single(p => p.ResignationRequestCode == code).TrackCanceledExist);
            // A second cancel finds nothing to cancel and throws NotExistException.
            Assert.ThrowsAny<NotExistException>(() => Get<IResignationRequestAppService>().CancelRequest(code, Resigner, DateTime.Now));
        }

        [Fact]
        public async Task ResignationRequestRulesStopTheSave()
        {
            // Who files it: someone with privilege over the employee, along a track the employee has.
            Assert.Equal("You cannot add a request for this employee.", ResignationRefused(Resignation(OtherResigner, by: Stranger)));
            // Stranger's own request fails on the track, as only the two resigners were given the
            // resignation track.
            Assert.Equal(Models.Workflow.Resource.WorkflowCommonRes.TrackCodeRequired, ResignationRefused(Resignation(Stranger)));
            // With all three on, Manager filing for OtherResigner breaks the self-only rule, while
            // OtherResigner filing for themself 5 days ahead breaks the 30-day notice.
            Config("WfOnlyEmployeeAddResignationRequest", "true");
            Config("WFMustRequestBeforeDaysforeignUser", "30");
            Config("WFAttachmentMandatory", "true");
            try
            {
                Assert.Equal("You can only add this request for yourself.", ResignationRefused(Resignation(OtherResigner, by: Manager)));
                // The notice: the configured days, else no later than a week after the date.
                Assert.Equal("The resignation must be filed at least 30 days before its date.", ResignationRefused(Resignation(OtherResigner)));
                Config("WFMustRequestBeforeDaysforeignUser", null);
                // Dated 20 days back, a week later is 13 days back, which is the date the message
                // gives as the limit.
                Assert.Equal(string.Format(Models.Workflow.Resource.WorkflowCommonRes.MsgRequestMustBeSubmittedBeforeDate, DateTime.Today.AddDays(-13).ToString("dd/MM/yyyy")), ResignationRefused(Resignation(OtherResigner, -20)));
                // With the notice days cleared, a request 5 days ahead is refused only for the
                // absent attachment.
                Assert.Equal("An attachment is required.", ResignationRefused(Resignation(OtherResigner)));
            }
            finally
            {
                foreach (var key in new[] { "WfOnlyEmployeeAddResignationRequest", "WFMustRequestBeforeDaysforeignUser", "WFAttachmentMandatory" })
                    Config(key, null);
            }

            // No vacation that day, no second request on the date, nor while one is pending.
            var context = Get<WorkflowContext>();
            // A one-day vacation for OtherResigner, 6 days from today, blocks a resignation dated
            // that day.
            context.VacationRequests.Add(new VacationRequest { EmployeeId = OtherResigner, AddBy = Requester, FromDate = DateTime.Today.AddDays(6), ToDate = DateTime.Today.AddDays(6) });
            context.SaveChanges();
            Assert.Equal("The employee has a vacation on this date.", ResignationRefused(Resignation(OtherResigner, 6)));
            var first = Resignation(OtherResigner);
            // This first request, 5 days ahead, is saved; one on the same date, or 4 days ahead
            // while it is pending, is refused.
            await Get<IResignationRequestAppService>().SaveResignationRequest(first);
            Assert.Equal("The employee already has a resignation request on this date.", ResignationRefused(Resignation(OtherResigner)));
            Assert.Equal("The employee already has a pending resignation request, or one made this month.", ResignationRefused(Resignation(OtherResigner, 4)));

            // Only who filed it edits or deletes it; a request not approved is not canceled.
            first.ModifiedBy = Manager;
            Assert.Equal("The request cannot be edited: it has been acted on, or you did not add it.", ResignationRefused(first));
            Assert.Equal("The request cannot be deleted: it has been acted on, or you did not add it.", (await Assert.ThrowsAnyAsync<CustomException>(() => Get<IResignationRequestAppService>().Remove(first.ResignationRequestCode.Value, Manager))).Message);
            // The cancel throws NotExistException rather than a rule message.
            Assert.ThrowsAny<NotExistException>(() => Get<IResignationRequestAppService>().CancelRequest(first.ResignationRequestCode.Value, OtherResigner, DateTime.Now));
            // OtherResigner, who filed it, removes it, so later saves for this employee meet no
            // pending request.
            Assert.True(await Get<IResignationRequestAppService>().Remove(first.ResignationRequestCode.Value, OtherResigner) > 0);
            await Assert.ThrowsAnyAsync<NotExistException>(() => Get<IResignationRequestAppService>().GetById(first.ResignationRequestCode.Value));

            // The request type's terms must be read when it has them.
            WorkflowFactory.Scalar($"UPDATE dbo.wf_requesttype SET termsandconditionsfilenameen = 'terms.pdf' WHERE requesttypeid = {(int)RequestTypeEnum.ResignationRequest}");
            try
            {
                Assert.Equal("The terms and conditions must be read.", ResignationRefused(Resignation(OtherResigner)));
            }
            finally
            {
                WorkflowFactory.Scalar($"UPDATE dbo.wf_requesttype SET termsandconditionsfilenameen = NULL WHERE requesttypeid = {(int)RequestTypeEnum.ResignationRequest}");
            }
        }
    }
}
