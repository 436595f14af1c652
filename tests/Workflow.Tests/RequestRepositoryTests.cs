/*
 * Tests the request repositories reached through IUnitOfWork, against the database that the
 * WorkflowFactory fixture serves. The constructor seeds the shared rows once per database and uses
 * the track's presence as its guard. These rows are the statuses, a track, three employees with
 * matching security users, lookup types, and one SecurityUserEmployee row. The list tests expect
 * that row to widen User's results to LinkedUser's requests, while OtherUser's stay hidden. Each
 * test writes through one scope and commits, then reads through a fresh scope from Scope(). Master
 * and Config seed rows directly, and Search builds the query model that most list calls take.
 */
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods.Paging;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Workflow.Tests
{
    /// <summary>The request repositories, reached through IUnitOfWork as the program reaches them.</summary>
    public class RequestRepositoryTests : IClassFixture<WorkflowFactory>
    {
        /// <summary>
        /// Each of User, LinkedUser and OtherUser is both an employee code and a security-user
        /// code. Track shares the value 601 with User but keys a different table, and 601 is reused
        /// again as the award, maintenance and penalty type code.
        /// </summary>
        private const int User = 601, LinkedUser = 602, OtherUser = 603, Track = 601;
        private readonly WorkflowFactory _factory;

        public RequestRepositoryTests(WorkflowFactory factory)
        {
            _factory = factory;
            // CreateClient makes the factory build its host, so Services is read only after the
            // host exists.
            _factory.CreateClient();
            using var scope = _factory.Services.CreateScope();
            var context = scope.ServiceProvider.GetRequiredService<WorkflowContext>();
            // xUnit runs the constructor once per test while the fixture and its database are
            // shared across the class. Without this early return, the fixed keys inserted below
            // would collide on the second test.
            if (context.WfTracks.Find(Track) != null)
                return;
            // Statuses 0-2 with their codes as given (the key would otherwise be generated).
            WorkflowFactory.Scalar("INSERT INTO wfrequeststatus (requeststatuscode, requeststatusname, requeststatusnameen) VALUES (0, 'قيد الانتظار', 'Pending'), (1, 'مقبول', 'Accepted'), (2, 'مرفوض', 'Refused') ON CONFLICT DO NOTHING");
            context.WfTracks.Add(new WfTrack { TrackId = Track, IsOrdered = true });
            foreach (int code in new[] { User, LinkedUser, OtherUser })
            {
                context.Employees.Add(new Employee { EmployeeCode = code, Name = "Employee " + code });
                context.SecurityUsers.Add(new SecurityUser { SecurityUserCode = code, EmployeeCode = code, Name = "User " + code });
            }
            // This links security user User to employee LinkedUser. Every list assertion below
            // relies on it: LinkedUser's requests appear in User's results and OtherUser's never
            // do.
            context.SecurityUserEmployees.Add(new SecurityUserEmployee { SecurityUserCode = User, EmployeeCode = LinkedUser });
            context.AcademicAwardTypes.Add(new Academic_AwardType { AwardTypeCode = 601, Name = "Research prize" });
            context.AcademicAwardTypes.Add(new Academic_AwardType { AwardTypeCode = 602, Name = "Teaching prize" });
            context.MaintenanceTypes.Add(new MaintenanceType { MaintenanceTypeCode = 601, Name = "Air conditioning", Arabic_Name = "تكييف" });
            // One SaveChanges writes all the seed rows together, so a failure leaves none of them
            // and the guard stays open for the next test.
            context.SaveChanges();
        }

        /// <summary>
        /// Each call opens a new DI scope and returns both services from it. A call after Commit
        /// therefore reads through a context that holds none of the entities tracked at insert
        /// time, so the asserts see what the database stored.
        /// </summary>
        private (IUnitOfWork, WorkflowContext) Scope()
        {
            var services = _factory.Services.CreateScope().ServiceProvider;
            return (services.GetRequiredService<IUnitOfWork>(), services.GetRequiredService<WorkflowContext>());
        }

        /// <summary>
        /// The request type row is added only when the code is missing, because tests reuse types
        /// such as 90 and 92 and a second insert would break its key. The master is saved at once
        /// so its MasterRequestCode is set on return, ready for detail rows to point at. The
        /// approval argument fills DepartmentApproval, and the tests pass 2 (the status seeded as
        /// refused).
        /// </summary>
        private static WfMasterRequest Master(WorkflowContext context, int requestType, int employee, DateTime date, byte approval = 0)
        {
            if (context.WfRequestTypes.Find(requestType) == null)
                context.WfRequestTypes.Add(new DAL.Workflow.Entities.BasicData.WfRequestType { RequestTypeId = requestType });
            var master = new WfMasterRequest { RequestTypeCode = requestType, EmployeeCode = employee, RequestDate = date, CreationDate = DateTime.Now, CreatedBy = employee, DepartmentApproval = approval };
            context.WfMasterRequests.Add(master);
            context.SaveChanges();
            return master;
        }

        /// <summary>
        /// The old row is deleted and saved before the new one is added. Otherwise the change
        /// tracker would still hold the deleted instance with the same ConfigKey when the
        /// replacement is attached.
        /// </summary>
        private static void Config(WorkflowContext context, string key, string value)
        {
            var old = context.ConfigParameters.Find(key);
            if (old != null) context.ConfigParameters.Remove(old);
            context.SaveChanges();
            context.ConfigParameters.Add(new ConfigParameter { ConfigKey = key, ConfigValue = value });
            context.SaveChanges();
        }

        /// <summary>
        /// Quick search is switched on only when text is given. The pending and accepted department
        /// filters are both on, so a request with approval 2 drops out of a plain search.
        /// </summary>
        private static RequestSearchModel Search(int? requestType = null, string quick = null) => new RequestSearchModel
        {
            SrchUserId = User, SrchRequestType = requestType, IsQuickSearch = quick != null, SrchQuickSearch = quick, DeptPending = true, DeptAccepted = true
        };

        [Fact]
        public void AcademicAwardsAreSavedSearchedByTitleOrTypeEditedAndRemoved()
        {
            var (uow, context) = Scope();
            var nobel = Master(context, 90, LinkedUser, DateTime.Today);
            var cup = Master(context, 90, User, DateTime.Today);
            // All three awards have type 90. The hidden award repeats nobel's title and award
            // type, so the title search below can exclude it only by its owner, OtherUser.
            var hidden = Master(context, 90, OtherUser, DateTime.Today);
            uow.AcademicAwardRepo.Add(new Academic_Award { MasterRequestCode = nobel.MasterRequestCode, AwardTitle = "Nobel medal", AwardTypeCode = 601 });
            uow.AcademicAwardRepo.Add(new Academic_Award { MasterRequestCode = cup.MasterRequestCode, AwardTitle = "Teaching cup", AwardTypeCode = 602 });
            uow.AcademicAwardRepo.Add(new Academic_Award { MasterRequestCode = hidden.MasterRequestCode, AwardTitle = "Nobel medal", AwardTypeCode = 601 });
            uow.Commit();

            (uow, context) = Scope();
            // The text "Nobel" matches both nobel and hidden, but only nobel comes back because
            // OtherUser's request is outside User's reach.
            var found = uow.AcademicAwardRepo.GetAll(Search(90, "Nobel"));
            Assert.Equal(new[] { nobel.MasterRequestCode }, found.Items.Select(p => p.MasterRequestCode));
            var search = Search(90);
            // This asks for page 2 with one item per page over the two visible awards.
            search.PagingRequest = new PagingRequest { PageNumber = 2, PageSize = 1 };
            var page = uow.AcademicAwardRepo.GetAll(search);
            // Count is the total across pages (2), not the number of items on this page.
            Assert.Equal(2, page.Count);
            // Page 2 holding nobel means cup, added after nobel, is listed first.
            Assert.Equal(nobel.MasterRequestCode, Assert.Single(page.Items).MasterRequestCode);
            // The second argument filters by award type, so 602 leaves only cup among the type-90
            // requests.
            Assert.Equal(cup.MasterRequestCode, Assert.Single(uow.AcademicAwardRepo.GetRequestsByType(Search(90), 602).Items).MasterRequestCode);
            // GetById is expected to load the award's type navigation, whose name comes from the
            // seeded award type 601.
            Assert.Equal("Research prize", uow.AcademicAwardRepo.GetById(nobel.MasterRequestCode).AcademicAward.AwardTypeCodeNavigation.Name);

            var award = uow.AcademicAwardRepo.GetById(nobel.MasterRequestCode).AcademicAward;
            // Edit is given a new object keyed by the loaded AwardCode and MasterRequestCode, not
            // the loaded entity itself.
            uow.AcademicAwardRepo.Edit(new Academic_Award { AwardCode = award.AwardCode, MasterRequestCode = nobel.MasterRequestCode, AwardTitle = "Nobel prize", AwardTypeCode = 601 });
            uow.Commit();
            // Remove takes the object that GetById returns for cup's master code, not the award
            // row alone.
            uow.AcademicAwardRepo.Remove(uow.AcademicAwardRepo.GetById(cup.MasterRequestCode));
            uow.Commit();

            (uow, context) = Scope();
            Assert.Equal("Nobel prize", uow.AcademicAwardRepo.GetDetails(nobel.MasterRequestCode).AcademicAward.AwardTitle);
            // After the removal, nothing is found under cup's master code.
            Assert.Null(uow.AcademicAwardRepo.GetWithOutSigById(cup.MasterRequestCode));
        }

        [Fact]
        public void MaintenanceRequestsListOnlyTheirTypeAndADuplicateIsTheSameTypeOnTheSameDay()
        {
            var (uow, context) = Scope();
            // The request type code is taken from the enum so that it matches what the maintenance
            // repository filters on.
            int maintenance = (int)DAL.Workflow.Models.Enum.WfRequestType.MaintenanceRequest;
            var day = new DateTime(2030, 1, 5);
            var request = Master(context, maintenance, User, day);
            var refused = Master(context, maintenance, User, day.AddDays(1), 2);
            // This type-91 master has no maintenance detail, and it checks that GetAll returns
            // maintenance-type requests only.
            Master(context, 91, User, day);
            uow.MaintenancesRequestRepo.Add(new MaintenancesRequest { MasterRequestCode = request.MasterRequestCode, MaintenanceTypeCode = 601 });
            uow.MaintenancesRequestRepo.Add(new MaintenancesRequest { MasterRequestCode = refused.MasterRequestCode, MaintenanceTypeCode = 601 });
            uow.Commit();

            (uow, context) = Scope();
            var listed = uow.MaintenancesRequestRepo.GetAll(Search()).ToList();
            // The refused request falls to the status filters, the type-91 request falls to the
            // type filter, and only the pending one remains.
            Assert.Equal(new[] { request.MasterRequestCode }, listed.Select(p => p.MasterRequestCode));
            Assert.Equal("Air conditioning", listed[0].MaintenancesRequestNavigations.WFMaintenanceTypeCodeNavigation.Name);
            // Quick search replaces the status filters, so the refused request is found too.
            Assert.Equal(2, uow.MaintenancesRequestRepo.GetAll(Search(null, "تكييف")).Count());
            Assert.Empty(uow.MaintenancesRequestRepo.GetAll(Search(null, "Plumbing")).ToList());
            Assert.Equal(601, uow.MaintenancesRequestRepo.GetById(request.MasterRequestCode).MaintenancesRequestNavigations.MaintenanceTypeCode);

            // With no request to exclude, the existing request of type 601 on that day makes this
            // a duplicate.
            Assert.True(uow.MaintenancesRequestRepo.IsRequestDuplicateByMaintenanceTypeAndRequestDate(601, day, null));
            // Passing the request's own code excludes it, so editing a request does not clash with
            // itself.
            Assert.False(uow.MaintenancesRequestRepo.IsRequestDuplicateByMaintenanceTypeAndRequestDate(601, day, request.MasterRequestCode));
            // The only request on the following day has approval 2, so a refused request is not
            // counted as a duplicate.
            Assert.False(uow.MaintenancesRequestRepo.IsRequestDuplicateByMaintenanceTypeAndRequestDate(601, day.AddDays(1), null));
        }

        [Fact]
        public void PenaltiesCountTheirApprovedRepeatsAndAreSearchedAndClosed()
        {
            var (uow, context) = Scope();
            context.PenaltiesLists.Add(new PenaltiesList { PenaltyCode = 601, Name = "Late arrival", Arabic_Name = "تأخير" });
            context.SaveChanges();
            var day = new DateTime(2032, 3, 20);
            // Every penalty has code 601, Track and creator User; only the employee, date,
            // approval and comment vary.
            PenaltyRequest Penalty(int employee, DateTime date, byte approval, string comment) => new PenaltyRequest
            {
                EmployeeCode = employee, PenaltyCode = 601, PenaltyDate = date, DepartmentApproval = approval, Comment = comment,
                CreationDate = DateTime.Now, TrackCode = Track, CreatorUser = User
            };
            var approved = Penalty(LinkedUser, day.AddDays(-10), 1, "first warning");
            var pending = Penalty(LinkedUser, day.AddDays(-5), 0, "second warning");
            uow.PenaltyRequestRepo.Add(approved);
            uow.PenaltyRequestRepo.Add(pending);
            // OtherUser's penalty matches the approved one's date and approval, so the repeat
            // counts and searches below must tell the two apart by employee.
            uow.PenaltyRequestRepo.Add(Penalty(OtherUser, day.AddDays(-10), 1, "first warning"));
            uow.Commit();

            (uow, context) = Scope();
            var next = Penalty(LinkedUser, day, 0, null);
            // Counting from a month back finds LinkedUser's two earlier penalties (10 and 5 days
            // before), giving 2. OtherUser's penalty is not counted and the pending one is.
            Assert.Equal(2, uow.PenaltyRequestRepo.SetPenaltyRepeat(next, day.AddMonths(-1)));
            // Starting 9 days back leaves only the penalty 5 days before, giving 1.
            Assert.Equal(1, uow.PenaltyRequestRepo.SetPenaltyRepeat(next, day.AddDays(-9)));
            // Pending (the later date, added later) is listed before approved, and OtherUser's
            // penalty is left out.
            Assert.Equal(new[] { pending.PenaltyRequestCode, approved.PenaltyRequestCode }, uow.PenaltyRequestRepo.GetAll(Search()).Select(p => p.PenaltyRequestCode));
            // The quick text matches part of the comment, so "second" finds only the pending
            // penalty.
            Assert.Equal(new[] { pending.PenaltyRequestCode }, uow.PenaltyRequestRepo.GetAll(Search(null, "second")).Select(p => p.PenaltyRequestCode));
            Assert.Equal("Late arrival", uow.PenaltyRequestRepo.GetDetails(approved.PenaltyRequestCode).PenaltiesListNavigation.Name);
            // The pending penalty on Track makes the track count as having a pending request.
            Assert.True(uow.PenaltyRequestRepo.CheckHavePendingRequestByTrackId(Track));

            // Cancelling is staged on the unit of work and takes effect only at Commit.
            uow.PenaltyRequestRepo.SetBaseRequestCanceled(pending.PenaltyRequestCode);
            uow.Commit();
            var closed = uow.PenaltyRequestRepo.GetWithOutSigById(pending.PenaltyRequestCode);
            Assert.True(closed.Closed);
            // Besides Closed, cancelling is expected to set the original request's MainType to 1.
            Assert.Equal(1, closed.MainType);
        }

        [Fact]
        public void ChangeDayOffRequestsAreSearchedAndOnlyAnApprovedOneTakesTheDay()
        {
            var (uow, context) = Scope();
            var day = new DateTime(2033, 6, 1);
            // Every request is recorded as added by OtherUser, so visibility has to follow
            // EmployeeId: OtherUser's own request stays hidden and LinkedUser's is shown.
            Wf_ChangeDayoffRequest Request(int employee, DateTime date, byte approval) => new Wf_ChangeDayoffRequest
            {
                EmployeeId = employee, RequestDate = date, DepartmentApproval = approval, RecordAddDate = DateTime.Now, RecordAddBy = OtherUser, TrackCode = Track
            };
            var approved = Request(LinkedUser, day, 1);
            var refused = Request(LinkedUser, day.AddDays(1), 2);
            uow.ChangeDayOffRequestRepo.Add(approved);
            uow.ChangeDayOffRequestRepo.Add(refused);
            uow.ChangeDayOffRequestRepo.Add(Request(OtherUser, day, 1));
            uow.Commit();

            (uow, context) = Scope();
            // The refused request falls to the status filters and OtherUser's request to the user
            // filter.
            Assert.Equal(new[] { approved.ChangeDayoffRequestId }, uow.ChangeDayOffRequestRepo.GetAll(Search()).Select(p => p.ChangeDayoffRequestId));
            // The quick text is the English status name seeded for code 2, and it finds the
            // refused request that a plain search hides.
            Assert.Equal(new[] { refused.ChangeDayoffRequestId }, uow.ChangeDayOffRequestRepo.GetAll(Search(null, "Refused")).Select(p => p.ChangeDayoffRequestId));
            // Only an approved request reserves the day: the approved day gives true and the
            // refused request's day gives false.
            Assert.True(uow.ChangeDayOffRequestRepo.CheckEmployeeChangeDayOff(LinkedUser, day));
            Assert.False(uow.ChangeDayOffRequestRepo.CheckEmployeeChangeDayOff(LinkedUser, day.AddDays(1)));
            uow.ChangeDayOffRequestRepo.SetBaseRequestCanceled(approved.ChangeDayoffRequestId);
            uow.Commit();
            Assert.True(uow.ChangeDayOffRequestRepo.GetWithOutSigById(approved.ChangeDayoffRequestId).Closed);
        }

        [Fact]
        public void MedicalInquiriesAreSavedAndSearchedByAuthority()
        {
            var (uow, context) = Scope();
            var request = Master(context, 92, User, DateTime.Today);
            uow.MedicalInquiryRequestRepo.Add(new MedicalInquiryRequest { MasterRequestCode = request.MasterRequestCode, MedicalAuthorityName = "City Hospital" });
            uow.Commit();

            (uow, context) = Scope();
            // The quick text matches part of MedicalAuthorityName, so "Hospital" finds the request
            // and "Clinic" below finds nothing.
            Assert.Equal(request.MasterRequestCode, Assert.Single(uow.MedicalInquiryRequestRepo.GetAll(Search(92, "Hospital")).ToList()).MasterRequestCode);
            Assert.Empty(uow.MedicalInquiryRequestRepo.GetAll(Search(92, "Clinic")).ToList());
            Assert.Equal("City Hospital", uow.MedicalInquiryRequestRepo.GetDetails(request.MasterRequestCode).MedicalInquiryRequest.MedicalAuthorityName);
        }

        [Fact]
        public void MedicalInquiriesStopAtTheMonthlyLimitAndOutsideTheOpenPeriod()
        {
            var (uow, context) = Scope();
            // The limit is two requests per period, and periods start on day 21 of each month.
            Config(context, "WFNumberOfRequestedPerMonth", "2");
            Config(context, "WFStartPeriodTransaction", "21");
            // The period of 2031-05-10 runs from 04-21 to 05-20.
            var first = Master(context, 92, OtherUser, new DateTime(2031, 4, 21));
            // This master falls on the last day of the period, and the next one (approval 2) falls
            // inside it but is refused.
            Master(context, 92, OtherUser, new DateTime(2031, 5, 20));
            Master(context, 92, OtherUser, new DateTime(2031, 5, 1), 2);
            // This master falls one day after the period ends and so sits outside it.
            Master(context, 92, OtherUser, new DateTime(2031, 5, 21));
            // The two non-refused requests inside the period reach the limit of 2, so another one
            // is refused.
            Assert.False(uow.MedicalInquiryRequestRepo.CheckValidateNumberOfRequestedPerMonth(OtherUser, new DateTime(2031, 5, 10)));
            // Excluding first leaves one counted request, which is below the limit. Had the
            // refused one been counted this would still be 2 and fail.
            Assert.True(uow.MedicalInquiryRequestRepo.CheckValidateNumberOfRequestedPerMonth(OtherUser, new DateTime(2031, 5, 10), first.MasterRequestCode));

            Config(context, "WfRequestDateDependentOnFinancialEffectsMonth", "false");
            // With the flag off, any date passes, even one long before any closing.
            Assert.True(uow.MedicalInquiryRequestRepo.CheckValidateRequestDateDependentOnFinancialEffectsMonth(new DateTime(2000, 1, 1), null));
            Config(context, "WfRequestDateDependentOnFinancialEffectsMonth", "true");
            // The closing of period 5 is what sets the open period of the assertions below.
            context.Closings.Add(new Closing { Pyear = 2090, Period = 5 });
            context.SaveChanges();
            // The open period is 2090-05-21 to 2090-06-20.
            Assert.True(uow.MedicalInquiryRequestRepo.CheckValidateRequestDateDependentOnFinancialEffectsMonth(new DateTime(2090, 5, 21), new DateTime(2090, 6, 20)));
            // The start date falls one day before the open period.
            Assert.False(uow.MedicalInquiryRequestRepo.CheckValidateRequestDateDependentOnFinancialEffectsMonth(new DateTime(2090, 5, 20), null));
            // The end date falls one day after the open period, so both ends must lie inside it.
            Assert.False(uow.MedicalInquiryRequestRepo.CheckValidateRequestDateDependentOnFinancialEffectsMonth(new DateTime(2090, 6, 1), new DateTime(2090, 6, 21)));
        }

        /// <summary>
        /// Saves an overtime request for OtherUser with one final-signature row per signer, in the
        /// order given. StepNumber counts from 1, the first row gets Turn 0 and the rest get Turn
        /// 2. The request records 60 minutes, 90 after factor (1.5 hours) and a cost of 300, and
        /// the final figures are scaled from these.
        /// </summary>
        private static OverTimeRequest OverTime(WorkflowContext context, params int[] signers)
        {
            var request = new OverTimeRequest
            {
                EmployeeId = OtherUser, RecordAddBy = OtherUser, TrackCode = Track, RequestDate = DateTime.Today.AddDays(-1), RecordAddDate = DateTime.Now,
                MinutesCount = 60, MinutesCountAfterFactor = 90, HoursCountAfterFactor = 1.5, Cost = 300,
                WfOverTimeRequestFinalSignatures = signers.Select((user, i) => new OverTimeRequestFinalSignature { UserId = user, StepNumber = i + 1, Turn = (byte)(i == 0 ? 0 : 2) }).ToList()
            };
            context.OverTimeRequests.Add(request);
            // The request is saved here so the signature rows get their ids, which the callers
            // read back by step number.
            context.SaveChanges();
            return request;
        }

        [Fact]
        public void OverTimeFinalSignaturesAreListedForTheSignerAndSignedStepByStep()
        {
            var (uow, context) = Scope();
            Config(context, "WFAllowDoMultiSignatureForSameRequest", "true");
            var request = OverTime(context, User, LinkedUser);
            long first = request.WfOverTimeRequestFinalSignatures.Single(p => p.StepNumber == 1).OverTimeRequestFinalSignatureId;

            (uow, context) = Scope();
            // Of User's pending signature rows, SrchMasterRequestCode narrows the list to this
            // request, and only step 1 belongs to User.
            var listed = uow.OverTimeRequestFinalSignatureRepo.GetOverTimeRequestFinalSignaturesByUser(new RequestSearchModel { SrchUserId = User, DeptPending = true, SrchMasterRequestCode = (int)request.OverTimeRequestId }).ToList();
            Assert.Equal(first, Assert.Single(listed).OverTimeRequestFinalSignatureId);
            Assert.False(uow.OverTimeRequestFinalSignatureRepo.CheckHaveAnySignatureDone(request.OverTimeRequestId));

            // The object reuses the step 1 row's id and carries the signer's decision. Approved 1
            // with 40 actual minutes approves this step.
            var signature = new OverTimeRequestFinalSignature { OverTimeRequestFinalSignatureId = first, OverTimeRequestId = request.OverTimeRequestId, UserId = User, Approved = 1, Turn = 1, ActualMinutes = 40, SignatureDate = DateTime.Today };
            // The return value is the next signer's user code, and the out parameter is the id of
            // that signer's signature row.
            Assert.Equal(LinkedUser, uow.OverTimeRequestFinalSignatureRepo.SaveOverTimeFinalSignatures(signature, out long next));
            uow.Commit();
            Assert.True(uow.OverTimeRequestFinalSignatureRepo.CheckHaveAnySignatureDone(request.OverTimeRequestId));
            Assert.Equal(first, uow.OverTimeRequestFinalSignatureRepo.GetSignatureCodeDone(request.OverTimeRequestId));
            Assert.Equal(2, uow.OverTimeRequestFinalSignatureRepo.GetSignatureStepNumber(next));
            // FinalApproval stays 0 while a later step is still unsigned.
            Assert.Equal(0, uow.OverTimeRequestFinalSignatureRepo.GetById(request.OverTimeRequestId).FinalApproval);

            (uow, context) = Scope();
            signature = new OverTimeRequestFinalSignature { OverTimeRequestFinalSignatureId = next, OverTimeRequestId = request.OverTimeRequestId, UserId = LinkedUser, Approved = 1, Turn = 1, ActualMinutes = 40, SignatureDate = DateTime.Today };
            // The last step returns 0, since there is no next signer.
            Assert.Equal(0, uow.OverTimeRequestFinalSignatureRepo.SaveOverTimeFinalSignatures(signature, out _));
            uow.Commit();
            var approved = uow.OverTimeRequestFinalSignatureRepo.GetById(request.OverTimeRequestId);
            // 40 actual minutes at factor 90/60 are 60 factored minutes; at 300 per 1.5 hours they cost 200.
            Assert.Equal((byte)1, approved.FinalApproval);
            Assert.Equal(60.0, approved.FinalMinutesAfterFactor);
            Assert.Equal(200.0, approved.FinalCost);
        }

        [Fact]
        public void OverTimeRefusedAtAnyStepIsRefusedAsAWhole()
        {
            var (uow, context) = Scope();
            Config(context, "WFAllowDoMultiSignatureForSameRequest", "true");
            var request = OverTime(context, User, LinkedUser);
            long first = request.WfOverTimeRequestFinalSignatures.Single(p => p.StepNumber == 1).OverTimeRequestFinalSignatureId;

            (uow, context) = Scope();
            var signature = new OverTimeRequestFinalSignature { OverTimeRequestFinalSignatureId = first, OverTimeRequestId = request.OverTimeRequestId, UserId = User, Approved = 2, Turn = 1, SignatureDate = DateTime.Today };
            // A refusal (Approved 2) at step 1 returns 0 and sets FinalApproval to 2 without step
            // 2 ever signing.
            Assert.Equal(0, uow.OverTimeRequestFinalSignatureRepo.SaveOverTimeFinalSignatures(signature, out _));
            uow.Commit();
            Assert.Equal((byte)2, uow.OverTimeRequestFinalSignatureRepo.GetById(request.OverTimeRequestId).FinalApproval);
        }

        [Fact]
        public void CasualRequestsAreSavedSearchedEditedAndCanceled()
        {
            var (uow, context) = Scope();
            // Each casual request is built with one section row, and only its creator, comment and
            // approval vary.
            WF_CasualRequest Casual(int creator, string comment, byte approval) => new WF_CasualRequest
            {
                CreatedBy = creator, Comment = comment, DepartmentApproval = approval, TrackCode = Track, CreationDate = DateTime.Now, EventDateFrom = DateTime.Today, EventDateTo = DateTime.Today,
                WF_CasualRequestSection = new List<WF_CasualRequestSection> { new WF_CasualRequestSection() }
            };
            var linked = Casual(LinkedUser, "Open day", 0);
            var accepted = Casual(User, "Open day", 1);
            uow.CasualRequestRepo.Add(linked);
            uow.CasualRequestRepo.Add(accepted);
            uow.CasualRequestRepo.Add(Casual(OtherUser, "Open day", 0));
            uow.Commit();

            (uow, context) = Scope();
            var pending = new RequestSearchModel { SrchUserId = User, DeptPending = true };
            // With only the pending filter on, User's accepted request is left out, and so is
            // OtherUser's pending request.
            Assert.Equal(new[] { linked.CasualRequestCode }, uow.CasualRequestRepo.GetAll(pending).Select(p => p.CasualRequestCode));
            // Quick search ignores the status filters, so it finds LinkedUser's pending request
            // and User's accepted one, 2 in all.
            Assert.Equal(2, uow.CasualRequestRepo.GetAll(new RequestSearchModel { SrchUserId = User, IsQuickSearch = true, SrchQuickSearch = "Open day" }).Count());
            // The partial text "Open" finds nothing, so this repository's quick search needs the
            // whole comment, unlike the partial matches above.
            Assert.Empty(uow.CasualRequestRepo.GetAll(new RequestSearchModel { SrchUserId = User, IsQuickSearch = true, SrchQuickSearch = "Open" }));

            var edited = uow.CasualRequestRepo.GetById(linked.CasualRequestCode);
            edited.Comment = "Closed day";
            // The section list is replaced by two new rows.
            edited.WF_CasualRequestSection = new List<WF_CasualRequestSection> { new WF_CasualRequestSection(), new WF_CasualRequestSection() };
            uow.CasualRequestRepo.Edit(edited);
            // This cancel request points at the accepted one through CancelRequestNumber with
            // MainType 1. Closing the original is a separate call, and both are committed
            // together.
            uow.CasualRequestRepo.Add(new WF_CasualRequest { CreatedBy = User, MainType = 1, CancelRequestNumber = accepted.CasualRequestCode, DepartmentApproval = 0, TrackCode = Track, CreationDate = DateTime.Now });
            uow.CasualRequestRepo.SetBaseRequestCanceled(accepted.CasualRequestCode);
            uow.Commit();

            (uow, context) = Scope();
            var details = uow.CasualRequestRepo.GetDetails(linked.CasualRequestCode);
            Assert.Equal("Closed day", details.Comment);
            // Two sections after the edit, not three, shows that Edit replaces the old section
            // instead of appending to it.
            Assert.Equal(2, details.WF_CasualRequestSection.Count);
            Assert.True(uow.CasualRequestRepo.GetWithOutSigById(accepted.CasualRequestCode).Closed);
            // Only a request that some cancel request points at counts as having a cancel on its
            // track.
            Assert.True(uow.CasualRequestRepo.TrackCanceledExist(accepted.CasualRequestCode));
            Assert.False(uow.CasualRequestRepo.TrackCanceledExist(linked.CasualRequestCode));
        }
    }
}
