/*
 * Integration tests for the help-desk and new-job request services, each resolved in its own scope
 * from the shared factory. The constructor seeds four employees and users in one section managed
 * by 1332, a one-step track signed by the section manager, both request types, a payroll module
 * and two conditions. Requests are built by Helpdesk and NewJob and sent through the services. The
 * tests then check the stored rows, the single manager signature, search rows and details, and the
 * exception type and resource message each rule raises.
 */
using BLL.Workflow._IAppServices.Helpdesk;
using BLL.Workflow._IAppServices.RecruitRequests;
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.Models;
using Microsoft.Extensions.DependencyInjection;
using Models.Workflow;
using Models.Workflow.Helpdesk;
using Models.Workflow.RecruitRequests.Dto;
using Models.Workflow.Resource;
using SST.Exceptions;
using SST.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using HelpdeskRequestType = DAL.Workflow.Enums.WfRequestType;

namespace Workflow.Tests
{
    /// <summary>Help-desk and new job requests, resolved from the program's container (mail off).</summary>
    public class HelpdeskAndNewJobTests : IClassFixture<WorkflowFactory>
    {
        // Employee/user 1331 asks (also for 1333 and 1334); 1332 manages their section and signs; module 1331; conditions 1331-1332.
        private const int Requester = 1331, Manager = 1332, Track = 1331, Module = 1331, Colleague = 1333, OtherColleague = 1334;
        /// <summary>
        /// xUnit shares one factory, and so one database, across every test in this class.
        /// </summary>
        private readonly WorkflowFactory _factory;

        public HelpdeskAndNewJobTests(WorkflowFactory factory)
        {
            _factory = factory;
            // The returned client is discarded; the tests use only _factory.Services.
            _factory.CreateClient();
            var context = Get<WorkflowContext>();
            // xUnit constructs the class again for each test, so this check lets only the first
            // construction seed the data.
            if (context.WfTracks.Find(Track) != null)
                return;
            // Status 0 is inserted by raw SQL; the conflict clause makes a repeated insert do
            // nothing. Its Arabic name is what the details later show as the department approval.
            WorkflowFactory.Scalar("INSERT INTO wfrequeststatus (requeststatuscode, requeststatusname, requeststatusnameen) VALUES (0, 'قيد الانتظار', 'Pending') ON CONFLICT DO NOTHING");
            foreach (int code in new[] { Requester, Manager, Colleague, OtherColleague })
            {
                // All four employees are in section S1331, whose manager is 1332, so 1332 becomes
                // their section manager.
                context.Employees.Add(new Employee { EmployeeCode = code, Name = "Employee " + code, ArabicName = "موظف " + code, SectionCode = "S1331" });
                context.SecurityUsers.Add(new SecurityUser { SecurityUserCode = code, EmployeeCode = code, Name = "User " + code, Arabic_Name = "مستخدم " + code, Active = 1 });
            }
            context.Sections.Add(new Section { SectionCode = "S1331", Name = "Support", ArabicName = "الدعم", ManagerCode = Manager });
            // With one step whose user type is section manager, each request on this track gets
            // exactly one signature, the manager's.
            context.WfTracks.Add(new WfTrack { TrackId = Track, TrackName = "مسار", WfTrackDetails = new List<WfTrackDetail> { new WfTrackDetail { StepNumber = 1, UserTypeId = (int)UserTypeEnum.SectionManager } } });
            // Request types are added only when missing, so types already stored in the shared
            // database are left as they are.
            foreach (int type in new[] { (int)HelpdeskRequestType.HelpDesk, (int)RequestTypeEnum.NewJobRequest })
                if (context.WfRequestTypes.Find(type) == null)
                    context.WfRequestTypes.Add(new WfRequestType { RequestTypeId = type, RequestTypeName = "نوع " + type });
            context.AppModules.Add(new AppModule { AppModuleCode = Module, Name = "Payroll", Arabic_Name = "الرواتب" });
            context.ConditionCategories.Add(new ConditionCategory { ConditionCategoryCode = 1331, Name = "Education", Arabic_Name = "التعليم" });
            context.Conditions.Add(new Condition { ConditionCode = 1331, Name = "Degree", Arabic_Name = "شهادة", ConditioncategoryCode = 1331 });
            context.Conditions.Add(new Condition { ConditionCode = 1332, Name = "Licence", Arabic_Name = "رخصة", ConditioncategoryCode = 1331 });
            context.SaveChanges();
        }

        private T Get<T>() => _factory.Services.CreateScope().ServiceProvider.GetRequiredService<T>();

        /// <summary>
        /// Searches Requester's requests with DeptPending set; the paging request sets only the
        /// page size, 100.
        /// </summary>
        private static RequestSearchDto Search() => new RequestSearchDto { SrchUserId = Requester, DeptPending = true, PagingRequest = new PagingRequest { PageSize = 100 } };

        /// <summary>
        /// The pending-request rule applies per employee, so tests that add more than one help-desk
        /// request pass different employees.
        /// </summary>
        private static WfMasterRequestDto Helpdesk(string title, int employee = Requester) => new WfMasterRequestDto
        {
            RequestTypeCode = (int)HelpdeskRequestType.HelpDesk, TrackCode = Track, CreatedBy = Requester, EmployeeCode = employee, MainType = 0, Notes = "Payslip totals are wrong",
            HelpdeskRequestNavigation = new HelpdeskRequestDto { Title = title, HelpdeskTypeCode = (int)HelpdeskType.Bug, AppModuleCode = Module }
        };

        /// <summary>
        /// With no code this builds an add, with ModifiedBy null; with a code it builds an edit by
        /// Requester. Each tuple becomes a condition DTO carrying its selected flag.
        /// </summary>
        private static WfNewJobRequestSaveDto NewJob(string name, int? code = null, params (int Condition, bool Selected)[] conditions) => new WfNewJobRequestSaveDto
        {
            MasterRequestCode = code, RequestTypeCode = (int)RequestTypeEnum.NewJobRequest, TrackCode = Track, CreatedBy = Requester, ModifiedBy = code == null ? null : Requester, EmployeeCode = Requester, MainType = 0,
            NewJobRequestNavigations = new NewJobRequestDto
            {
                Name = name, Arabic_Name = "وظيفة " + name, SectionCode = "S1331", Responsibilitie = "Answer calls",
                NewJobRequestConditionNavigations = conditions.Select(c => new NewJobRequestConditionDto { ConditionCode = c.Condition, IsSelected = c.Selected }).ToList()
            }
        };

        [Fact]
        public async Task HelpdeskRequestIsAddedEditedWithTheCustomersCommentAndSearched()
        {
            var service = Get<IHelpdeskRequestAppService>();
            var model = Helpdesk("Totals");
            // Add sets model.MasterRequestCode, which the rest of the test uses.
            await service.Add(model);

            // The section manager signs first, so no work item is made for it yet.
            var stored = Get<IUnitOfWork>().HelpdeskRequestRepo.GetById(model.MasterRequestCode.Value);
            Assert.Equal(("Totals", (int?)null, Manager), (stored.HelpdeskRequestNavigation.Title, stored.HelpdeskRequestNavigation.AzureDevOpsWorkItemId, Assert.Single(stored.WfMasterRequestsSignatures).UserCode));

            var edit = Helpdesk("Totals of March");
            edit.MasterRequestCode = model.MasterRequestCode;
            edit.ModifiedBy = Requester;
            edit.HelpdeskRequestNavigation.CustomerComment = "Seen in March only";
            await Get<IHelpdeskRequestAppService>().Edit(edit);
            var details = await Get<IHelpdeskRequestAppService>().GetDetails(model.MasterRequestCode.Value);
            // The details resolve names: the module's Arabic name, the help-desk type "Bug", the
            // creating user, the pending manager and the Arabic name of status 0.
            Assert.Equal(("Totals of March", "الرواتب", "Bug", "مستخدم 1331", "موظف 1332", "قيد الانتظار"),
                (details.HelpdeskRequestNavigation.Title, details.HelpdeskRequestNavigation.AppModuleName, details.HelpdeskRequestNavigation.HelpdeskTypeName, details.CreatedByUser, details.UserPendingName, details.DepartmentApprovalName));
            // The customer comment is read from the stored entity, because the details tuple
            // doesn't include it.
            Assert.Equal("Seen in March only", Get<WorkflowContext>().HelpdeskRequests.Find(model.MasterRequestCode.Value).CustomerComment);

            var row = Get<IHelpdeskRequestAppService>().GetAll(Search()).Items.Single(p => p.MasterRequestCode == model.MasterRequestCode);
            // The manager has not signed yet, so the row can still be edited and has no approval.
            Assert.Equal(("Totals of March", "الرواتب", "موظف 1332", true, false), (row.Title, row.AppModuleName, row.UserPendingName, row.IsEdit, row.HaveAnyApproval));
        }

        [Fact]
        public async Task HelpdeskRequestWithAWorkItemCanNeitherBeEditedNorRemovedAndItsStateFollowsTheWorkItem()
        {
            var service = Get<IHelpdeskRequestAppService>();
            // Colleague is the employee here, so the first test's still-pending request for
            // Requester doesn't trip the pending rule.
            var model = Helpdesk("Linked", Colleague);
            await service.Add(model);
            // While it is pending, the employee can't ask for another.
            Assert.Equal(ValidationMessageRes.MsgHavePendingRequest, (await Assert.ThrowsAnyAsync<CustomException>(() => service.Add(Helpdesk("Again", Colleague)))).Message);
            var code = model.MasterRequestCode.Value;
            var unitOfWork = Get<IUnitOfWork>();
            // Links work item 77 with status Open and a link; the commit below stores this before
            // the edit and removal attempts.
            unitOfWork.HelpdeskRequestRepo.UpdateWorkItemData(code, 77, (int)HelpdeskStatus.Open, "https://work.item/77");
            unitOfWork.Commit();

            model.ModifiedBy = Requester;
            // Once a work item is linked, Edit and Remove both fail with NotExistException and the
            // under-processing message.
            Assert.Equal(ValidationMessageRes.MsgRequestUnderProcessing, (await Assert.ThrowsAsync<NotExistException>(() => Get<IHelpdeskRequestAppService>().Edit(model))).Message);
            Assert.Equal(ValidationMessageRes.MsgRequestUnderProcessing, (await Assert.ThrowsAsync<NotExistException>(() => Get<IHelpdeskRequestAppService>().Remove(code, Requester))).Message);
            Assert.Equal(ValidationMessageRes.MsgRequestNotExist, (await Assert.ThrowsAsync<NotExistException>(() => service.GetDetails(-1))).Message);
            Assert.Equal(ValidationMessageRes.MsgRequestNotExist, (await Assert.ThrowsAsync<NotExistException>(() => service.GetById(-1))).Message);

            // The work item's state (any case) maps to the request's; what the search then writes, with the customer's comment.
            Assert.Equal(new[] { HelpdeskStatus.Open, HelpdeskStatus.InProgress, HelpdeskStatus.WaitingPublish, HelpdeskStatus.Closed, HelpdeskStatus.Rejected, HelpdeskStatus.none },
                new[] { "New", "active", "Resolved", "CLOSED", "rejected", "Removed" }.Select(p => (HelpdeskStatus)service.HelpdeskRequestMapWorkItemStatusToHelpdeskStatusEnum(p)));
            // No commit follows this overload, yet the read in a new scope sees the closed status
            // and the new comment.
            unitOfWork.HelpdeskRequestRepo.UpdateWorkItemData(code, (int)HelpdeskStatus.Closed, "Fixed in 2.1", new DateTime(2031, 2, 1));
            var read = await Get<IHelpdeskRequestAppService>().GetById(code);
            // The work item id 77 set by the earlier update is kept.
            Assert.Equal((77, (int)HelpdeskStatus.Closed), (read.HelpdeskRequestNavigation.AzureDevOpsWorkItemId, read.HelpdeskRequestNavigation.HelpdeskStatusCode));
            Assert.Equal("Fixed in 2.1", Get<WorkflowContext>().HelpdeskRequests.Find(code).CustomerComment);

            // Without a work item the request is removed, with its detail and signatures.
            var other = Helpdesk("Unlinked", OtherColleague);
            await service.Add(other);
            // 3 = the master request, its help-desk detail and its single signature.
            Assert.Equal(3, await Get<IHelpdeskRequestAppService>().Remove(other.MasterRequestCode.Value, Requester));
            Assert.Null(Get<WorkflowContext>().HelpdeskRequests.Find(other.MasterRequestCode.Value));
        }

        [Fact]
        public async Task NewJobRequestIsAddedEditedSearchedReadAndDeleted()
        {
            var service = Get<INewJobRequestAppService>();
            // Condition 1331 is chosen and 1332 is not, so only 1331 is stored.
            var add = NewJob("Clerk", null, (1331, true), (1332, false));
            await service.SaveNewJobRequest(add);
            var context = Get<WorkflowContext>();
            // The new request's code is found as Requester's newest new-job master request.
            var master = context.WfMasterRequests.Where(p => p.RequestTypeCode == (int)RequestTypeEnum.NewJobRequest && p.CreatedBy == Requester).OrderByDescending(p => p.MasterRequestCode).First();
            var code = master.MasterRequestCode;
            Assert.Equal(new[] { 1331 }, context.NewJobRequestConditions.Where(p => p.MasterRequestCode == code).Select(p => p.ConditionCode));
            Assert.Equal(Manager, context.WfMasterRequestsSignatures.Single(p => p.MasterRequestCode == code).UserCode);

            // Edited: the new name, and the conditions as now chosen.
            await Get<INewJobRequestAppService>().SaveNewJobRequest(NewJob("Senior clerk", code, (1331, false), (1332, true)));
            // A fresh context reads the edited rows from the store rather than from tracked
            // entities.
            context = Get<WorkflowContext>();
            Assert.Equal("Senior clerk", context.NewJobRequests.Find(code).Name);
            Assert.Equal(new[] { 1332 }, context.NewJobRequestConditions.Where(p => p.MasterRequestCode == code).Select(p => p.ConditionCode));

            var row = Get<INewJobRequestAppService>().GetAll(new RequestSearchDto { SrchUserId = Requester, DeptPending = true }).Items.Single(p => p.MasterRequestCode == code);
            // JobName is the Arabic name "وظيفة " plus the job name, and the pending user is the
            // manager employee.
            Assert.Equal(("وظيفة Senior clerk", "مسار", "موظف 1332", true), (row.JobName, row.TrackName, row.UserPendingName, row.IsEdit));

            // The chosen conditions, then every other one to choose from.
            var read = await Get<INewJobRequestAppService>().GetById(code);
            // Chosen conditions come first, then the unchosen ones; the filter keeps only the two
            // seeded conditions.
            Assert.Equal(new[] { (1332, true), (1331, false) }, read.NewJobRequestNavigations.NewJobRequestConditionNavigations.Where(p => p.ConditionCode >= 1331).Select(p => (p.ConditionCode, p.IsSelected)));
            var details = await Get<INewJobRequestAppService>().GetDetails(code);
            Assert.Equal(("وظيفة Senior clerk", "الدعم", "موظف 1332"), (details.NewJobRequestNavigations.JobName, details.NewJobRequestNavigations.SectionName, details.UserPendingName));

            Assert.True(await Get<INewJobRequestAppService>().Remove(code, Requester) > 0);
            context = Get<WorkflowContext>();
            // Both the master row and its condition rows are gone after removal.
            Assert.Equal((0, 0), (context.WfMasterRequests.Count(p => p.MasterRequestCode == code), context.NewJobRequestConditions.Count(p => p.MasterRequestCode == code)));
        }

        [Fact]
        public async Task NewJobRequestRulesGiveTheirMessages()
        {
            var service = Get<INewJobRequestAppService>();
            // An empty page is reported as a missing request; so are the reads and the removal of an unknown one.
            Assert.Equal(ValidationMessageRes.MsgRequestNotExist, Assert.Throws<DALTATO.Exceptions.NotExistException>(() => service.GetAll(new RequestSearchDto { SrchUserId = Manager, DeptPending = true })).Message);
            Assert.Equal(ValidationMessageRes.MsgRequestNotExist, (await Assert.ThrowsAsync<DALTATO.Exceptions.NotExistException>(() => service.GetById(-1))).Message);
            Assert.Equal(ValidationMessageRes.MsgRequestNotExist, (await Assert.ThrowsAsync<DALTATO.Exceptions.NotExistException>(() => service.GetDetails(-1))).Message);
            Assert.Equal(ValidationMessageRes.MsgRequestNotExist, Assert.Throws<DALTATO.Exceptions.NotExistException>(() => service.GetWithOutSigById(-1)).Message);
            Assert.Equal(ValidationMessageRes.MsgRequestNotExist, (await Assert.ThrowsAsync<DALTATO.Exceptions.NotExistException>(() => service.Remove(-1, Requester))).Message);

            // A failed save reaches the caller as a rule with its message: here an edit of an unknown request.
            Assert.Equal(ValidationMessageRes.MsgRequestNotExist, (await Assert.ThrowsAsync<DALTATO.Exceptions.CustomException>(() => service.SaveNewJobRequest(NewJob("Ghost", -1)))).Message);

            // A failed removal (a request without signatures has no one to tell) is a general error.
            var context = Get<WorkflowContext>();
            // Added through the context, bypassing the service, so the track makes no signature
            // row for this request.
            var unsigned = new WfMasterRequest { RequestTypeCode = (int)RequestTypeEnum.NewJobRequest, TrackCode = Track, CreatedBy = Requester, RequestDate = DateTime.Today, CreationDate = DateTime.Today, NewJobRequestNavigations = new DAL.Workflow.Entities.RecruitRequests.WF_NewJobRequest { Name = "Unsigned" } };
            context.WfMasterRequests.Add(unsigned);
            context.SaveChanges();
            // Removing the request without signatures fails with the general error message.
            Assert.Equal(ValidationMessageRes.MsgGeneralError, (await Assert.ThrowsAsync<DALTATO.Exceptions.NotExistException>(() => Get<INewJobRequestAppService>().Remove(unsigned.MasterRequestCode, Requester))).Message);
        }
    }
}
