/*
 * Tests MasterRequestsAppService and WfCommonAppService, both resolved from the program's
 * container. The constructor seeds once (guarded by Track) seven employees in the same section,
 * department and division, extra sections for the academic and failure cases, user types, three
 * tracks and request types with a SignatureUrl. Each test resolves a service together with the
 * context from its scope, creates master requests with NewRequest, and calls the service. It then
 * saves through that context and expects the service's additions to be written by it. Stored reads
 * the resulting signatures back as (user, step, turn) triples.
 */
using BLL.Workflow._IAppServices;
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.Entities.FinancialRequests;
using DAL.Workflow.Entities.General;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.Models;
using DALTATO.Exceptions;
using Microsoft.Extensions.DependencyInjection;
using Models.Workflow;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Workflow.Tests
{
    /// <summary>The workflow core: MasterRequestsAppService and WfCommonAppService, resolved from the program's container.</summary>
    public class WorkflowCoreTests : IClassFixture<WorkflowFactory>
    {
        // Employees/users 1001 (requester), 1002 (section manager), 1003 (department manager),
        // 1004 (division manager), 1005 (delegate), 1006 (inactive), 1007 (academic section manager).
        private const int Requester = 1001, SectionManager = 1002, DepartmentManager = 1003, DivisionManager = 1004, Delegate = 1005, Inactive = 1006, AcademicManager = 1007;
        /// <summary>
        /// Track is ordered with four steps, ManagersTrack ignores duplicate users, and EmptyTrack
        /// has no steps at all.
        /// </summary>
        private const int Track = 1001, ManagersTrack = 1002, EmptyTrack = 1003, RequestTypeCode = 103;
        private readonly WorkflowFactory _factory;

        public WorkflowCoreTests(WorkflowFactory factory)
        {
            _factory = factory;
            // CreateClient builds the host before Services is used.
            _factory.CreateClient();
            using var scope = _factory.Services.CreateScope();
            var context = scope.ServiceProvider.GetRequiredService<WorkflowContext>();
            if (context.WfTracks.Find(Track) != null)
                return;
            WorkflowFactory.Scalar("INSERT INTO wfrequeststatus (requeststatuscode, requeststatusname, requeststatusnameen) VALUES (0, 'قيد الانتظار', 'Pending') ON CONFLICT DO NOTHING");
            foreach (int code in new[] { Requester, SectionManager, DepartmentManager, DivisionManager, Delegate, Inactive, AcademicManager })
            {
                context.Employees.Add(new Employee { EmployeeCode = code, Name = "Employee " + code, SectionCode = "S1001", DepartmentCode = "D1001", DivisionCode = "V1001" });
                // Only Inactive is stored with Active 0.
                context.SecurityUsers.Add(new SecurityUser { SecurityUserCode = code, EmployeeCode = code, Name = "User " + code, Arabic_Name = "مستخدم " + code, Active = (byte)(code == Inactive ? 0 : 1), Email = code + "@example.com" });
            }
            context.Sections.Add(new Section { SectionCode = "S1001", Name = "Section", ManagerCode = SectionManager });
            context.Sections.Add(new Section { SectionCode = "S1002", Name = "Academic section", ManagerCode = AcademicManager });
            context.Sections.Add(new Section { SectionCode = "S1003", Name = "Section of an inactive manager", ManagerCode = Inactive });
            context.Sections.Add(new Section { SectionCode = "S1004", Name = "Section without a manager" });
            context.Departments.Add(new Department { DepartmentCode = "D1001", Name = "Department", ManagerCode = DepartmentManager });
            context.Divisions.Add(new Division { DivisionCode = "V1001", ManagerCode = DivisionManager });
            // Assignment 1001 points at the academic section, so a request that names it takes its
            // approver from there.
            context.AssignmentRequests.Add(new AssignmentRequest { MasterRequestCode = 1001, SectionCode = "S1002" });
            foreach (var type in new[] { UserTypeEnum.SectionManager, UserTypeEnum.DepartmentManager, UserTypeEnum.DivisionManager, UserTypeEnum.SpecificUser, UserTypeEnum.Employee })
                context.UserTypes.Add(new UserType { UserTypeId = (int)type, Name = type.ToString(), Arabic_Name = type.ToString() });
            // Step 2 names the inactive user and may be skipped, and step 4 only recommends.
            // SaveRequestSignatures is expected to drop step 2 and renumber the rest 1 to 3.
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
            // ManagersTrack puts the department manager before the section manager, which lets the
            // section-approval test see a duplicate signer dropped.
            context.WfTracks.Add(new WfTrack { TrackId = ManagersTrack, IgnoreDuplicateUser = true, WfTrackDetails = new List<WfTrackDetail> { Step(1, UserTypeEnum.DepartmentManager), Step(2, UserTypeEnum.SectionManager), Step(3, UserTypeEnum.DivisionManager) } });
            context.WfTracks.Add(new WfTrack { TrackId = EmptyTrack });
            // The type row is found or added, so a row created earlier by another test class is
            // reused and only its SignatureUrl is set.
            foreach (int type in new[] { RequestTypeCode, (int)RequestType.BonusRequest, (int)AdministrativeRequestTypes.HR_Transfer })
                (context.WfRequestTypes.Find(type) ?? context.WfRequestTypes.Add(new WfRequestType { RequestTypeId = type }).Entity).SignatureUrl = "sign";
            context.SaveChanges();
        }

        /// <summary>
        /// A user of 0 means the step names no specific user.
        /// </summary>
        private static WfTrackDetail Step(int number, UserTypeEnum type, int user = 0, bool skippable = false, bool recommandOnly = false) =>
            new WfTrackDetail { StepNumber = number, UserTypeId = (int)type, UserId = user, Skippable = skippable, IsRecommandOnly = recommandOnly };

        /// <summary>
        /// Each call opens its own scope, so every test gets a fresh service and context pair.
        /// </summary>
        private (T, WorkflowContext) Resolve<T>()
        {
            var services = _factory.Services.CreateScope().ServiceProvider;
            return (services.GetRequiredService<T>(), services.GetRequiredService<WorkflowContext>());
        }

        private static WfMasterRequest NewRequest(WorkflowContext context, int track, int employee = Requester, int requestType = RequestTypeCode)
        {
            var request = new WfMasterRequest { RequestTypeCode = requestType, EmployeeCode = employee, TrackCode = track, RequestDate = DateTime.Today, CreationDate = DateTime.Today, CreatedBy = employee };
            context.WfMasterRequests.Add(request);
            context.SaveChanges();
            return request;
        }

        /// <summary>
        /// Rows come back ordered by StepNumber, so the expected lists are written in step order.
        /// </summary>
        private static List<(int User, int Step, int Turn)> Stored(WorkflowContext context, WfMasterRequest request) =>
            context.WfMasterRequestsSignatures.Where(p => p.MasterRequestCode == request.MasterRequestCode).OrderBy(p => p.StepNumber).AsEnumerable().Select(p => (p.UserCode, p.StepNumber, p.Turn)).ToList();

        [Fact]
        public void BothServicesResolveAndSaveASignatureTrack()
        {
            var (service, context) = Resolve<IMasterRequestsAppService>();
            // This only checks that the common service resolves; it comes from a separate scope.
            Assert.NotNull(Resolve<IWfCommonAppService>().Item1);
            var request = NewRequest(context, Track);

            // The second argument is true for a new request, and false is the update path used in
            // the next test. The returned list is the same object as the out list.
            var mail = service.SaveRequestSignatures(request, true, out var addresses);
            // The service only stages the signatures, and this SaveChanges writes them.
            context.SaveChanges();

            // The inactive skippable step drops out and the later steps close up; only the first approver is mailed.
            Assert.Equal(new List<(int, int, int)> { (SectionManager, 1, 0), (DepartmentManager, 2, 1), (DivisionManager, 3, 1) }, Stored(context, request));
            // The recommend-only flag stays with the division manager's step after it is
            // renumbered from 4 to 3.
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
            // The requester is the section manager, so step 1 drops out, the skippable inactive
            // step drops out too, and the department manager moves up with Turn 0.
            service.SaveRenewContractRequestSignatures(own, true, out var ownMail);
            context.SaveChanges();
            Assert.Equal(new List<(int, int, int)> { (DepartmentManager, 1, 0), (DivisionManager, 2, 1) }, Stored(context, own));
            Assert.Equal(DepartmentManager, ownMail.Single().UserId);

            // On an update with the config flag off nothing is rebuilt; with it on the signatures are replaced.
            var update = NewRequest(context, Track);
            Config(context, ConfigParametersKeys.WFDeleteSignatureAndAddInRequestModified, "false");
            update.ModifiedBy = Requester;
            // With the flag off, the update path leaves this request with no signatures at all.
            service.SaveRequestSignatures(update, false, out _);
            context.SaveChanges();
            Assert.Empty(Stored(context, update));
            Config(context, ConfigParametersKeys.WFDeleteSignatureAndAddInRequestModified, "true");
            service.SaveRequestSignatures(update, false, out _);
            context.SaveChanges();
            // Two rebuilds leave 3 rows rather than 6, so each rebuild replaces the earlier rows.
            service.SaveRequestSignatures(update, false, out _);
            context.SaveChanges();
            Assert.Equal(3, Stored(context, update).Count);
        }

        [Fact]
        public void AnActiveDelegationSignsInTheApproversPlace()
        {
            var (service, context) = Resolve<IMasterRequestsAppService>();
            // The delegation is active, runs from yesterday to tomorrow, and covers
            // RequestTypeCode. The test expects Delegate to take SectionManager's step 1.
            var delegation = new EmpDelegation { EmployeeId = SectionManager, DelegatorId = Delegate, RowStatusCode = (int)RowStatusEnum.Active, FromDate = DateTime.Today.AddDays(-1), ToDate = DateTime.Today.AddDays(1), EmpDelegationDetails = new List<EmpDelegationDetail> { new EmpDelegationDetail { DelegationTypeId = RequestTypeCode } } };
            context.EmpDelegations.Add(delegation);
            context.SaveChanges();
            // The finally block restores the shared seed data, so later tests on Track still get
            // the section manager at step 1.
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
                // The delegation is still in force but the delegate is inactive, so the service
                // throws instead of storing a signature.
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
            // The message names the user type of the step that could not be filled.
            Assert.Contains(UserTypeEnum.SectionManager.ToString(), noManager.Message);
            // An inactive first approver.
            var inactive = Assert.Throws<CustomException>(() => service.SaveRequestSignaturesWithSectionMangerApproval(NewRequest(context, ManagersTrack), true, out _, "S1003"));
            // The message carries the inactive approver's code.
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
            // The 2024 period 2 rate wins over the 2023 period 12 one, so the latest year comes
            // before the period.
            Assert.Equal(3.75, service.GetCurrenciesRate(101));
            // A latest row whose Rate is null gives 0.
            Assert.Equal(0, service.GetCurrenciesRate(102));
            // A currency with no rate rows gives 1.
            Assert.Equal(1, service.GetCurrenciesRate(103));
        }

        [Fact]
        public async System.Threading.Tasks.Task AttachmentsMoveFromTheUploadFolderIntoTheRequestFolder()
        {
            var (service, context) = Resolve<IMasterRequestsAppService>();
            var root = Directory.CreateTempSubdirectory().FullName;
            // Both folders are set on the static configuration, and the upload path keeps its
            // trailing slash.
            AppConfiguration.Configuration["TempArchiveFolder"] = root + "/upload/";
            AppConfiguration.Configuration["BranchWorkFlowFolder"] = root + "/requests";
            Directory.CreateDirectory(root + "/upload");
            var request = NewRequest(context, Track);
            // The request folder pads the type to 3 digits and the master code to 7, so code 42 of
            // type 103 goes in requests/103/0000042.
            var folder = Path.Combine(root, "requests", RequestTypeCode.ToString("000"), request.MasterRequestCode.ToString("0000000"));
            string[] Files() => Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(p => p).ToArray();

            // One attachment: the upload moves in and every other file of the folder goes.
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "old.txt"), "old");
            File.WriteAllText(root + "/upload/a.txt", "A");
            await service.SaveAttachment(new WfMasterRequestDto { MasterRequestCode = request.MasterRequestCode, RequestTypeCode = RequestTypeCode, FileName = "a.txt" });
            // The old file is gone and only the moved upload remains.
            Assert.Equal(new[] { "a.txt" }, Files());

            // A list: the folder mirrors the named files, empty names leave the list, contents read back.
            File.WriteAllText(root + "/upload/b.txt", "B");
            File.WriteAllText(root + "/upload/c.txt", "C");
            var files = new WfMasterRequestDto { MasterRequestCode = request.MasterRequestCode, RequestTypeCode = RequestTypeCode, WfMasterRequestsFiles = new List<WfMasterRequestsFileDto> { new WfMasterRequestsFileDto { FileName = "b.txt" }, new WfMasterRequestsFileDto { FileName = "c.txt" }, new WfMasterRequestsFileDto { FileName = "" } } };
            await service.SaveAttachmentListFiles(files);
            Assert.Equal(new[] { "b.txt", "c.txt" }, Files());
            // The entry with an empty name is taken out of the list itself, leaving 2 of 3.
            Assert.Equal(2, files.WfMasterRequestsFiles.Count);
            service.GetAttachmentListFiles(files);
            // GetAttachmentListFiles fills each entry's Filebase64 with the Base64 of its file's
            // bytes.
            Assert.Equal("B", Encoding.UTF8.GetString(Convert.FromBase64String(files.WfMasterRequestsFiles[0].Filebase64)));

            // Removing: the request's one file, then (with file rows) the whole folder.
            request.FileName = "b.txt";
            // Only the file named in FileName is removed.
            await service.RemoveAttachment(request);
            Assert.Equal(new[] { "c.txt" }, Files());
            request.WfMasterRequestsFiles = new List<WfMasterRequestsFile> { new WfMasterRequestsFile { FileName = "c.txt" } };
            // With file rows present, the whole request folder is removed.
            await service.RemoveAttachmentListFiles(request);
            Assert.False(Directory.Exists(folder));
        }

        [Fact]
        public void RequestConditionsAndSignatureFilesAreRead()
        {
            var (service, context) = Resolve<IMasterRequestsAppService>();
            var request = NewRequest(context, Track);
            // Category 2 is found or added, since another test may have created it.
            if (context.ConditionCategories.Find(2) == null)
                context.ConditionCategories.Add(new ConditionCategory { ConditionCategoryCode = 2 });
            context.Conditions.Add(new Condition { ConditionCode = 1001, Name = "Degree", Arabic_Name = "شهادة", ConditioncategoryCode = 2 });
            context.PositionConditions.Add(new PositionCondition { PositionConditionCode = 1001, ConditionCode = 1001, IsMandatory = true });
            context.WfMasterRequestsConditions.Add(new WfMasterRequestsCondition { MasterRequestCode = request.MasterRequestCode, PositionConditionCode = 1001 });
            var signature = new WfMasterRequestsSignature { MasterRequestCode = request.MasterRequestCode, UserCode = SectionManager, StepNumber = 2 };
            context.WfMasterRequestsSignatures.Add(signature);
            context.SaveChanges();
            // The signature file is added only after the first SaveChanges, because it needs the
            // signature's generated code.
            context.MasterRequestsSignatureFiles.Add(new MasterRequestsSignatureFile { MasterRequestSignatureCode = signature.MasterRequestSignatureCode, FileName = "s.pdf", FileType = "pdf" });
            context.SaveChanges();

            // The condition's name is in the current language (Arabic by default).
            var condition = Assert.Single(service.GetMasterRequestsCondition(request.MasterRequestCode));
            // IsSelected is true because the request is linked to this position condition.
            Assert.Equal(("شهادة", true, 2, true), (condition.ConditionName, condition.IsMandatory, condition.ConditionCategoryCode, condition.IsSelected));
            // A null request code gives an empty list.
            Assert.Empty(service.GetMasterRequestsCondition(null));

            var file = Assert.Single(service.GetMasterRequestsSignatureFiles(request.MasterRequestCode));
            // The file takes its StepNumber from the signature row it belongs to.
            Assert.Equal(("s.pdf", 2, signature.MasterRequestSignatureCode), (file.FileName, file.StepNumber, file.MasterRequestSignatureCode));
            Assert.Equal(2, Assert.Single(service.GetMasterRequestsSignatureFilesOutPut(request.MasterRequestCode)).StepNumber);
            Assert.Equal("pdf", Assert.Single(service.GetOutPutMasterRequestsSignatureFiles(request.MasterRequestCode)).FileType);
        }

        [Fact]
        public void NotificationTemplatesRenderTheRequestsValues()
        {
            var (service, context) = Resolve<IMasterRequestsAppService>();
            var receiver = new List<EmployeeDto> { new EmployeeDto { English_Name = "User 1002", Arabic_Name = "مستخدم 1002" } };
            var signer = new EmployeeDto { English_Name = "User 1003" };

            // A bonus request: its own builder reloads the request with its bonus detail.
            var bonus = NewRequest(context, Track, requestType: (int)RequestType.BonusRequest);
            context.BonusesRequests.Add(new BonusesRequest { MasterRequestCode = bonus.MasterRequestCode, BonusAmount = 250, BonusYear = 2024, BonusMonth = 5 });
            Template(context, NotificationTemplateCodes.MobileNotificationForBonusRequestNew, RequestType.BonusRequest, "@Model.EmployeeName: @Model.BonusAmount for @Model.BonusMonth/@Model.BonusYear, signed by @Model.SignatoryName");
            // The builder takes the signatory from CurrentEmployeeDto and the receiver from
            // MailingList.
            var bonusNotice = service.GetNotificationTemplate(new WfMasterRequestDto { MasterRequestCode = bonus.MasterRequestCode, RequestTypeCode = bonus.RequestTypeCode }, new FirebaseNotificationCommenDto { MailingList = receiver, CurrentEmployeeDto = signer });
            Assert.Equal("Employee 1001: 250 for 5/2024, signed by User 1003", bonusNotice.Body);
            // The Arabic body of every template added here is the receiver's Arabic name.
            Assert.Equal("مستخدم 1002", bonusNotice.Arabic_Body);

            // A maintenance request that moved on a step gets its type's Accept template, with the link to sign.
            var maintenance = new WfMasterRequestDto { MasterRequestCode = bonus.MasterRequestCode, RequestTypeCode = (int)RequestType.MaintenanceRequest, EmployeeCode = Requester };
            var maintenanceType = context.WfRequestTypes.Find((int)RequestType.MaintenanceRequest) ?? context.WfRequestTypes.Add(new WfRequestType { RequestTypeId = (int)RequestType.MaintenanceRequest }).Entity;
            maintenanceType.SignatureUrl = "maintenance/sign";
            Template(context, NotificationTemplateCodes.MobileNotificationForMaintenanceRequestAccept, RequestType.MaintenanceRequest, "@Model.SignatoryName accepted @Model.EmployeeName's request: @Model.SignatureLink");
            // The Transferred status selects the type's Accept template.
            var accepted = service.GetNotificationTemplate(maintenance, new FirebaseNotificationCommenDto { MailingList = receiver, CurrentEmployeeDto = signer, TemplateStatus = RequestStates.Transferred });
            // SignatureLink is a slash, the type's SignatureUrl, another slash, then the master
            // code.
            Assert.Equal("User 1003 accepted Employee 1001's request: /maintenance/sign/" + bonus.MasterRequestCode, accepted.Body);

            // A type without a builder gets an empty template.
            Assert.Null(service.GetNotificationTemplate(new WfMasterRequestDto { RequestTypeCode = (int)RequestType.HealthCertificateRenew }, new FirebaseNotificationCommenDto()).Body);
        }

        [Fact]
        public void EmailTemplatesRenderTheRequestsValues()
        {
            var (service, context) = Resolve<IMasterRequestsAppService>();
            var receiver = new List<EmployeeDto> { new EmployeeDto { UserId = SectionManager, English_Name = "User 1002", Arabic_Name = "مستخدم 1002" } };

            // A help-desk request: body and message rendered, the message stripped to text, the name appended to the subject.
            var helpdesk = NewRequest(context, Track);
            context.HelpdeskRequests.Add(new HelpdeskRequest { MasterRequestCode = helpdesk.MasterRequestCode, HelpdeskTypeCode = (int)HelpdeskType.Bug, Title = "Printer" });
            // The subject gets the employee's English name appended, and the rendered message has
            // its tags stripped.
            context.EmailTemplates.Add(new EmailTemplate { EmailTemplateCode = 1001, TemplateTypeCode = (int)EmailTemplateCodes.SubmittingNewRequestToManager_HelpdeskRequest, Subject = "New request", Body = "<p>@Model.ReceiverUserNameEn: @Model.EmployeeName of @Model.DepartmentName</p>", MessageTemplate = "<b>@Model.EmployeeName</b> asks", SubjectAppendCode = (byte)SubjectAppendItems.AppendEmployeeEnglishName });
            // The template with code 1002 and type 0 is the one that the later call picks by its
            // code.
            context.EmailTemplates.Add(new EmailTemplate { EmailTemplateCode = 1002, TemplateTypeCode = 0, Subject = "After the track", Body = "Done: @Model.SignatoryName" });
            context.SaveChanges();
            var mail = service.GetEmailTemplateForHelpdeskRequest(new WfMasterRequestDto { MasterRequestCode = helpdesk.MasterRequestCode }, 0, null, receiver);
            // The receiver's name comes from the list passed in, and the department name comes
            // from the seeded department.
            Assert.Equal(("New request Employee 1001", "<p>User 1002: Employee 1001 of Department</p>", "Employee 1001 asks"), (mail.Subject, mail.Body, mail.MessageTemplate));
            // A template code from the track replaces the one the role picks.
            Assert.Equal("Done: User 1001", service.GetEmailTemplateForHelpdeskRequest(new WfMasterRequestDto { MasterRequestCode = helpdesk.MasterRequestCode }, 0, null, receiver, 1002).Body);

            // A transfer request (read with the branch's connection): the creator signs, the link names the receiver.
            var transfer = NewRequest(context, Track, requestType: (int)AdministrativeRequestTypes.HR_Transfer);
            context.EmailTemplates.Add(new EmailTemplate { EmailTemplateCode = 1003, TemplateTypeCode = (int)EmailTemplateCodes.TransferRequestAppliedByCitizenToCitizen, Subject = "Transfer", Body = "@Model.TransferDate @Model.SignatoryName @Model.SignatureLink" });
            context.SaveChanges();
            var transferMail = service.GetEmailTemplate(new WfMasterRequestDto { MasterRequestCode = transfer.MasterRequestCode, RequestTypeCode = transfer.RequestTypeCode }, 0, null, receiver);
            // TransferDate is written as year-month-day, and the link ends with the receiver's
            // user id as a query value.
            Assert.Equal($"{DateTime.Today:yyyy-MM-dd} User 1001 /sign/{transfer.MasterRequestCode}?userId={SectionManager}", transferMail.Body);
            // Any other request type has no template here.
            Assert.Null(service.GetEmailTemplate(new WfMasterRequestDto { RequestTypeCode = RequestTypeCode }, 0, null, receiver).Body);
        }

        [Fact]
        public void MailGoesToTheAlternateAddressInGeneralPasswordMode()
        {
            var (service, context) = Resolve<IMasterRequestsAppService>();
            // Bonus requests and type 23 send email, and health certificate renewals do not.
            Assert.True(service.CheckToSendEmail((int)RequestType.BonusRequest));
            Assert.True(service.CheckToSendEmail(23));
            Assert.False(service.CheckToSendEmail((int)RequestType.HealthCertificateRenew));

            Config(context, nameof(ConfigParameterEnum.AlternateReceiveEmail), "all@example.com");
            var request = NewRequest(context, Track);
            var addresses = new List<EmployeeDto> { new EmployeeDto { UserId = SectionManager, EMail = "1002@example.com" } };
            // General-password mode is set on the service's SendMailData before the call.
            service.SendMailData = new SendMailData { IsSendMail = true, IsGeneralPassword = true };
            service.CheckAndSendEmail(new WfMasterRequestDto { MasterRequestCode = request.MasterRequestCode, RequestTypeCode = RequestTypeCode, TrackCode = Track }, addresses, Requester);
            // The address is replaced inside the list that was passed in.
            Assert.Equal("all@example.com", addresses.Single().EMail);
        }

        [Fact]
        public async System.Threading.Tasks.Task HelpdeskLookupsAndWorkItemStatesMap()
        {
            var (service, _) = Resolve<IMasterRequestsAppService>();
            // Only two helpdesk types are listed, Bug and Task, in that order.
            Assert.Equal(new[] { (int)HelpdeskType.Bug, (int)HelpdeskType.Task }, service.GetHelpdeskTypeList().Select(p => p.LookupCode));
            Assert.Equal(6, service.GetHelpdeskStatusList().Count);
            Assert.Equal("Bug", service.GetHelpdeskTypeName((int)HelpdeskType.Bug));
            Assert.Equal("Closed", service.GetHelpdeskStatusName((int)HelpdeskStatus.Closed));
            // An "Active" work item maps to InProgress.
            Assert.Equal((int)HelpdeskStatus.InProgress, service.HelpdeskRequestMapWorkItemStatusToHelpdeskStatusEnum("Active"));
            // A lowercase "resolved" is still mapped, to WaitingPublish.
            Assert.Equal((int)HelpdeskStatus.WaitingPublish, service.HelpdeskRequestMapWorkItemStatusToHelpdeskStatusEnum("resolved"));
            // A state with no mapping, such as "Removed", gives none.
            Assert.Equal((int)HelpdeskStatus.none, service.HelpdeskRequestMapWorkItemStatusToHelpdeskStatusEnum("Removed"));
            // A request that is not there fails before any call goes out.
            await Assert.ThrowsAsync<CustomException>(() => service.CreateWorkItemAsync(-1));
        }

        private static void Template(WorkflowContext context, NotificationTemplateCodes code, RequestType requestType, string body)
        {
            // Every template added here gets the same Arabic body, the receiver's Arabic name.
            context.NotificationTemplates.Add(new NotificationTemplate { NotificationTypeCode = (int)code, RequestTypeCode = (int)requestType, Body = body, Arabic_Body = "@Model.ReceiverUserNameAr" });
            context.SaveChanges();
        }

        /// <summary>
        /// The old row is deleted and saved first, so the change tracker no longer holds the
        /// deleted instance when the new row with the same key is added.
        /// </summary>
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
