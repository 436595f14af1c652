/*
 * Seeds one set of employees, users, organization rows, tracks and lookup types, then exercises
 * residence, health certificate and employee delegation requests through services resolved from
 * the program's container. Each test adds a request, finds or reads it in several forms and
 * removes it; the residence and health tests also edit it, and a second residence test checks the
 * rules that refuse a save. Services are resolved again after a write, so later reads go through a
 * new scope. Expected names come back in Arabic, so the seeded Arabic names are what the
 * assertions compare.
 */
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.AdministrativeRequests;
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.Models;
using Microsoft.Extensions.DependencyInjection;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;
using SST.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace Workflow.Tests
{
    /// <summary>Residence, health certificate and employee delegation requests, resolved from the program's container.</summary>
    public class AdministrativeRequestMasterTests : IClassFixture<WorkflowFactory>
    {
        // Employee/user 2401 files requests; 2402 manages their section and signs; 2403 has no track.
        private const int Requester = 2401, Manager = 2402, Stranger = 2403, Track = 2401, OtherTrack = 2402, ResidenceType = 1, HealthType = 1;
        private readonly WorkflowFactory _factory;

        /// <summary>
        /// xUnit builds a new instance for each test while the factory is shared, so the seed runs
        /// only once: finding the track means an earlier instance already stored everything.
        /// </summary>
        public AdministrativeRequestMasterTests(WorkflowFactory factory)
        {
            _factory = factory;
            // The client is not kept; the call is made for its effect on the factory before its
            // Services are used.
            _factory.CreateClient();
            var context = Get<WorkflowContext>();
            if (context.WfTracks.Find(Track) != null)
                return;
            foreach (int code in new[] { Requester, Manager, Stranger })
            {
                // All three share section S2401, which Manager heads, so the SectionManager step
                // of either track falls on Manager; Stranger is seeded but given no track.
                context.Employees.Add(new Employee { EmployeeCode = code, Name = "Employee " + code, ArabicName = "موظف " + code, SectionCode = "S2401", DepartmentCode = "D2401", PositionCode = "P2401", GeneralTypeCode = 21 });
                context.SecurityUsers.Add(new SecurityUser { SecurityUserCode = code, EmployeeCode = code, Name = "User " + code, Arabic_Name = "مستخدم " + code, Active = 1 });
            }
            context.Sections.Add(new Section { SectionCode = "S2401", Name = "Residence section", ArabicName = "قسم الإقامات", ManagerCode = Manager });
            context.Departments.Add(new Department { DepartmentCode = "D2401", Name = "HR", ArabicName = "الموارد البشرية" });
            context.Positions.Add(new Position { PositionCode = "P2401", Name = "Cook", ArabicName = "طباخ" });
            context.GeneralTypes.Add(new GeneralTypes { GeneralTypeCode = 21, Name = "Expatriate", Arabic_Name = "وافد" });
            foreach (int track in new[] { Track, OtherTrack })
                context.WfTracks.Add(new WfTrack { TrackId = track, TrackName = "مسار " + track, TrackNameEn = "Track " + track, WfTrackDetails = new List<WfTrackDetail> { new WfTrackDetail { StepNumber = 1, UserTypeId = (int)UserTypeEnum.SectionManager } } });
            // Only Track is tied to Requester and ResidenceType, so saving on OtherTrack is
            // refused and GetTrackForResidenceType finds nothing for Stranger.
            context.WfOtherEmployeeTracks.Add(new WfOtherEmployeeTrack { EmployeeCode = Requester, RequestTypeId = (int)RequestType.ResidenceRequest, TypeCode = ResidenceType, TrackId = Track });
            context.ResidenceTypes.Add(new ResidenceType { ResidenceTypeCode = ResidenceType, Name = "New", Arabic_Name = "جديدة" });
            context.HealthCertificateTypes.Add(new HealthCertificateType { HealthCertificateTypeCode = HealthType, Name = "New card", Arabic_Name = "بطاقة جديدة" });
            // Status 0 supplies the pending name the details show as the department approval; it
            // and the request types are added only when absent, so the seed doesn't store them
            // twice.
            if (context.WfRequestStatus.Find((byte)0) == null)
                context.WfRequestStatus.Add(new WfRequestStatus { RequestStatusCode = 0, RequestStatusName = "قيد الانتظار", RequestStatusNameEn = "Pending" });
            foreach (int type in new[] { (int)RequestType.ResidenceRequest, (int)RequestType.HealthCertificate, (int)RequestTypeSubEnum.EmployeeDelegationRequest })
            {
                if (context.WfRequestTypes.Find(type) == null)
                    context.WfRequestTypes.Add(new WfRequestType { RequestTypeId = type, RequestTypeName = "طلب " + type, RequestTypeNameEn = "Request " + type });
            }
            context.SaveChanges();
        }

        /// <summary>
        /// Each call opens a new scope and resolves from it, so a service or context resolved later
        /// shares no scoped instances with an earlier one.
        /// </summary>
        private T Get<T>() => _factory.Services.CreateScope().ServiceProvider.GetRequiredService<T>();

        /// <summary>
        /// Builds a save dto for Requester with all five fees filled; the arguments vary only the
        /// payment number and the track, which the rule test uses to break one rule at a time.
        /// </summary>
        private static WfResidenceRequestSaveDto Residence(string paymentNo = "P-1", int track = Track) => new WfResidenceRequestSaveDto
        {
            EmployeeCode = Requester, CreatedBy = Requester, TrackCode = track, Notes = "Renew",
            ResidenceRequestNavigations = new ResidenceRequestDto { ResidenceTypeCode = ResidenceType, PaymentNo = paymentNo, Fee1 = 100, Fee2 = 200, Fee3 = 300, Fee4 = 400, Fee5 = 500 }
        };

        /// <summary>
        /// Searches with SrchUserId Requester and DeptPending set on default paging; the tests find
        /// their rows in this list.
        /// </summary>
        private static RequestSearchDto Search() => new RequestSearchDto { SrchUserId = Requester, DeptPending = true, PagingRequest = new SST.ExtensionMethods.Paging.PagingRequest() };

        [Fact]
        public async Task ResidenceRequestIsAddedSearchedReadEditedAndRemoved()
        {
            var service = Get<IResidenceRequestAppService>();
            // Add returns 3 here, as do the health and delegation adds below, rather than the new
            // code, so the code is taken from the search row.
            Assert.Equal(3, await service.Add(Residence()));
            var row = Assert.Single(service.GetAll(Search()).Items, p => p.Notes == "Renew");
            // The section manager signs first; names show in Arabic, the default language.
            Assert.Equal(("جديدة", "P-1", "موظف 2401", "موظف 2402", "مسار 2401", false), (row.ResidenceRequestTypeName, row.PaymentNo, row.EmployeeName, row.UserPendingName, row.TrackName, row.TrackCanceledExist));

            var read = await service.GetDetailsWithNavigation(row.MasterRequestCode);
            // The signature list holds one row, for Manager, from the track's single step.
            Assert.Equal(("وافد", "HR", Manager), (read.GeneralTypeName, read.EmployeeInfo.DepartmentName, read.WfMasterRequestsSignatures.Single().UserCodeNavigation.SecurityUserCode));
            var details = await service.GetDetails(row.MasterRequestCode);
            Assert.Equal(("طباخ", "قسم الإقامات", "الموارد البشرية", "قيد الانتظار", "P-1"), (details.PositionName, details.SectionName, details.DepartmentName, details.DepartmentApprovalName, details.ResidenceRequestNavigations.PaymentNo));

            var edit = Residence("P-2");
            (edit.MasterRequestCode, edit.ModifiedBy) = (row.MasterRequestCode, Requester);
            // The edit runs on a newly resolved service and the reads on another, so the payment
            // number is read back from storage.
            await Get<IResidenceRequestAppService>().Edit(edit);
            service = Get<IResidenceRequestAppService>();
            Assert.Equal("P-2", (await service.GetById(row.MasterRequestCode)).ResidenceRequestNavigations.PaymentNo);
            // The payment number can also change on its own; GetWithOutSigById reads the request
            // without its signatures and shows P-3.
            Assert.True(await service.ChangeResidenceRequestPaymentNo(row.MasterRequestCode, "P-3"));
            Assert.Equal("P-3", service.GetWithOutSigById(row.MasterRequestCode).ResidenceRequestNavigations.PaymentNo);

            Assert.True(await Get<IResidenceRequestAppService>().Remove(row.MasterRequestCode, Requester) > 0);
            // Once removed, even the read without signatures throws NotExistException.
            Assert.ThrowsAny<NotExistException>(() => Get<IResidenceRequestAppService>().GetWithOutSigById(row.MasterRequestCode));
        }

        [Fact]
        public async Task ResidenceRequestRulesStopTheSave()
        {
            var service = Get<IResidenceRequestAppService>();
            // Returns the message of the CustomException, or subclass, that the add throws; a save
            // that doesn't throw fails the test.
            async Task<string> Refused(WfResidenceRequestSaveDto dto) => (await Assert.ThrowsAnyAsync<CustomException>(() => service.Add(dto))).Message;

            Assert.Equal("The payment number is required.", await Refused(Residence(paymentNo: "")));
            Assert.Equal("The track is not the one set for the employee and this residence type.", await Refused(Residence(track: OtherTrack)));
            // Stranger has no employee track at all, so the lookup throws NotExistException
            // instead of returning null.
            Assert.Equal("No track is set for the employee.", Assert.ThrowsAny<NotExistException>(() => service.GetTrackForResidenceType(Stranger, ResidenceType)).Message);
            Assert.Equal(Track, service.GetTrackForResidenceType(Requester, ResidenceType).TrackId);

            // Each active fee type of codes 1 to 5 makes its fee required.
            var context = Get<WorkflowContext>();
            // Takes the lowest active fee type from 1 to 5, or adds one and lets the database give
            // its code, since the fee checked is named by that code.
            var fee = context.TypeResidencyFees.Where(p => p.IsActive && p.TypeResidencyFeeCode <= 5).OrderBy(p => p.TypeResidencyFeeCode).FirstOrDefault();
            if (fee == null)
            {
                fee = new TypeResidencyFee { Name = "Passport fee", Arabic_Name = "رسوم الجواز", IsActive = true };
                context.TypeResidencyFees.Add(fee);
                context.SaveChanges();
            }
            var noFee = Residence();
            // Clears the property matching that code by reflection, e.g. code 2 clears Fee2, so
            // only that one fee is absent from an otherwise full dto.
            typeof(ResidenceRequestDto).GetProperty("Fee" + fee.TypeResidencyFeeCode).SetValue(noFee.ResidenceRequestNavigations, null);
            Assert.Equal($"The fee {fee.Arabic_Name} is required.", await Refused(noFee));

            // Only who added a request edits or deletes it.
            await service.Add(Residence("P-9"));
            // The P-9 payment number picks this request out of the list.
            var code = service.GetAll(Search()).Items.First(p => p.PaymentNo == "P-9").MasterRequestCode;
            var edit = Residence();
            (edit.MasterRequestCode, edit.ModifiedBy) = (code, Manager);
            // Manager signs the request but didn't add it: the edit throws a CustomException kind,
            // the delete exactly ConflictException.
            Assert.Equal("The request cannot be edited: it has been acted on, or you did not add it.", (await Assert.ThrowsAnyAsync<CustomException>(() => Get<IResidenceRequestAppService>().Edit(edit))).Message);
            Assert.Equal("The request cannot be deleted: it has been acted on, or you did not add it.", (await Assert.ThrowsAsync<ConflictException>(() => Get<IResidenceRequestAppService>().Remove(code, Manager))).Message);
            // The creator's delete succeeds and leaves no P-9 row behind.
            await Get<IResidenceRequestAppService>().Remove(code, Requester);
        }

        [Fact]
        public async Task HealthCertificateRequestIsAddedSearchedReadAndEdited()
        {
            var service = Get<IHealthCertificateRequestAppService>();
            var request = new WfHealthCertificateRequestSaveDto
            {
                RequestTypeCode = (int)RequestType.HealthCertificate, EmployeeCode = Requester, CreatedBy = Requester, TrackCode = Track, Notes = "Card",
                HealthCertificateRequestNavigations = new HealthCertificateRequestDto { HealthCertificateTypeCode = HealthType, CardNumber = "C-1", IssueDate = new DateTime(2031, 1, 1), ExpireDate = new DateTime(2032, 1, 1), IssuePlace = "Riyadh" }
            };
            Assert.Equal(3, await service.Add(request));
            // Assert.Single needs this to be the only row the health search returns.
            var row = Assert.Single(service.GetAll(Search()).Items);
            Assert.Equal(("بطاقة جديدة", "قسم الإقامات", "موظف 2402", true), (row.HealthCertificateTypeName, row.SectionName, row.UserPendingName, row.IsEdit));

            var details = await service.GetDetails(row.MasterRequestCode);
            // The expiry date reads back as text in yyyy-MM-dd form and the type by its Arabic
            // name.
            Assert.Equal(("C-1", "2032-01-01", "بطاقة جديدة", "طباخ"), (details.HealthCertificateRequestNavigations.CardNumber, details.HealthCertificateRequestNavigations.ExpireDateStr, details.HealthCertificateRequestNavigations.HealthCertificateTypeNameStr, details.PositionName));

            // The added dto is edited in place, so this save relies on Add having written the new
            // MasterRequestCode onto it.
            request.HealthCertificateRequestNavigations.CardNumber = "C-2";
            request.ModifiedBy = Requester;
            await Get<IHealthCertificateRequestAppService>().Edit(request);
            Assert.Equal("C-2", Get<IHealthCertificateRequestAppService>().GetById(row.MasterRequestCode).HealthCertificateRequestNavigations.CardNumber);
            Assert.True(await Get<IHealthCertificateRequestAppService>().Remove(row.MasterRequestCode, Requester) > 0);
            Assert.Throws<NotExistException>(() => Get<IHealthCertificateRequestAppService>().GetWithOutSigById(row.MasterRequestCode));
        }

        [Fact]
        public async Task EmployeeDelegationRequestIsAddedReadAndRemoved()
        {
            var service = Get<IEmployeeDelegationRequestAppService>();
            var request = new WfMasterRequestDto { EmployeeCode = Requester, CreatedBy = Requester, TrackCode = Track, EmployeeDelegationRequestNavigations = new EmployeeDelegationRequestDto { EmpDelegationCode = 2401 } };
            // Add here is synchronous and also returns 3; the new code is read from
            // request.MasterRequestCode, which Add fills in.
            Assert.Equal(3, service.Add(request));

            // The delegation request type is set when none is given; the delegation finds its request.
            Assert.Equal(request.MasterRequestCode, service.GetMasterRequestCodeByDelegationId(2401));
            var read = await service.GetById(request.MasterRequestCode.Value);
            // RequestTypeCode was left unset in the dto, yet reads back as the delegation type,
            // with one signature from the track's one step.
            Assert.Equal(((int)RequestTypeSubEnum.EmployeeDelegationRequest, 2401, 1), (read.RequestTypeCode, read.EmployeeDelegationRequestNavigations.EmpDelegationCode, read.WfMasterRequestsSignatures.Count));
            Assert.True(await Get<IEmployeeDelegationRequestAppService>().Remove(request.MasterRequestCode.Value, Requester) > 0);
            await Assert.ThrowsAnyAsync<NotExistException>(() => Get<IEmployeeDelegationRequestAppService>().GetById(request.MasterRequestCode.Value));
        }
    }
}
