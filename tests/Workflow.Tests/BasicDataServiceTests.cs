using BLL.Workflow._IAppServices.BasicData;
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.BasicData;
using Microsoft.Extensions.DependencyInjection;
using Models.Workflow.BasicData.Dto;
using SharedKernel.Global.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Workflow.Tests
{
    /// <summary>
    /// The basic-data app services (residency fee types, vacation types), from the program's DI container,
    /// and the user-track reads that UserRequestTrackAppService rests on, through IUnitOfWork.
    /// </summary>
    public class BasicDataServiceTests : IClassFixture<WorkflowFactory>
    {
        private readonly WorkflowFactory _factory;

        public BasicDataServiceTests(WorkflowFactory factory)
        {
            _factory = factory;
            _factory.CreateClient();
        }

        private T Get<T>() => _factory.Services.CreateScope().ServiceProvider.GetRequiredService<T>();

        [Fact]
        public void ResidencyFeeTypesAreListedSearchedAndSaved()
        {
            var uow = Get<IUnitOfWork>();
            var passport = new TypeResidencyFee { Name = "Passport fee", Arabic_Name = "رسوم الجواز", IsActive = true };
            var work = new TypeResidencyFee { Name = "Work permit", Arabic_Name = "رخصة العمل", IsActive = true };
            uow.TypeResidencyFeeRepo.Add(passport);
            uow.TypeResidencyFeeRepo.Add(work);
            uow.Commit();
            var service = Get<ITypeResidencyFeeAppService>();

            Assert.Contains(service.GetAll(), f => f.TypeResidencyFeeCode == work.TypeResidencyFeeCode && f.Name == "Work permit" && f.IsActive);
            // Quick search matches the English or the Arabic name, case-sensitively; off, it lists every type.
            Assert.Equal(new[] { passport.TypeResidencyFeeCode }, service.GetAllSearch(new QuickSearchDto { IsQuickSearch = true, SrchQuickSearch = "Passport" }).Select(f => f.TypeResidencyFeeCode));
            Assert.Equal(new[] { work.TypeResidencyFeeCode }, service.GetAllSearch(new QuickSearchDto { IsQuickSearch = true, SrchQuickSearch = "رخصة" }).Select(f => f.TypeResidencyFeeCode));
            Assert.Empty(service.GetAllSearch(new QuickSearchDto { IsQuickSearch = true, SrchQuickSearch = "passport" }));
            Assert.Equal(2, service.GetAllSearch(new QuickSearchDto { IsQuickSearch = false, SrchQuickSearch = "Passport" }).Count);

            // Save edits every row of the list: the rows sent are the stored ones.
            var rows = service.GetAll().ToList();
            rows.Single(f => f.TypeResidencyFeeCode == work.TypeResidencyFeeCode).IsActive = false;
            rows.Single(f => f.TypeResidencyFeeCode == passport.TypeResidencyFeeCode).Name = "Passport renewal";
            Assert.Equal(2, Get<ITypeResidencyFeeAppService>().Save(rows));
            var stored = Get<IUnitOfWork>().TypeResidencyFeeRepo.GetAll().ToList();
            Assert.False(stored.Single(f => f.TypeResidencyFeeCode == work.TypeResidencyFeeCode).IsActive);
            Assert.Equal("Passport renewal", stored.Single(f => f.TypeResidencyFeeCode == passport.TypeResidencyFeeCode).Name);
        }

        private VacationType AddVacationType(VacationType vacationType)
        {
            var uow = Get<IUnitOfWork>();
            uow.VacationTypeRepo.Add(vacationType);
            uow.Commit();
            return vacationType;
        }

        [Fact]
        public void VacationTypesAreEditedSingleAndAsAList()
        {
            var annual = AddVacationType(new VacationType { VacationCode = 201, Name = "Annual", Arabic_Name = "سنوية", VacationCollectCode = 41, MaxDaysPerMonth = 5, Sequence = 7, WfIsMultiSelect = true, CanSplitVacation = true, Mycolor = "red" });
            var service = Get<IVacationTypeAppService>();

            var dto = service.GetById(annual.VacationCode);
            Assert.True(dto.WF_IsMultiSelect && dto.CanSplitVacation);
            Assert.Equal("Annual", service.GetVacationTypeByCollectCode(41).Name);
            var setting = service.GetDetailById(annual.VacationCode);
            Assert.True(setting.WF_IsMultiSelect);
            Assert.True(service.GetAll().Single(v => v.VacationCode == annual.VacationCode).WF_IsMultiSelect);

            // One type: every setting of the screen, monthly limit and sequence too.
            setting.WF_IsMultiSelect = false;
            setting.MaxDaysPerMonth = 9;
            setting.Sequence = 2;
            setting.MaxDaysPerWeek = 3;
            setting.Description = "single";
            Get<IVacationTypeAppService>().EditSingle(setting);
            var stored = Get<IUnitOfWork>().VacationTypeRepo.GetById(annual.VacationCode);
            Assert.Equal((false, 9, 2, 3, "single", "red"), (stored.WfIsMultiSelect, stored.MaxDaysPerMonth, stored.Sequence, stored.MaxDaysPerWeek, stored.Description, stored.Mycolor));

            // A list: the same settings but the monthly limit and sequence, which keep their stored values.
            setting.WF_IsMultiSelect = true;
            setting.MaxDaysPerMonth = 1;
            setting.Sequence = 1;
            setting.MaxDaysPerWeek = 4;
            setting.Description = "list";
            Get<IVacationTypeAppService>().Edit(new List<VacationTypeSettingDto> { setting });
            stored = Get<IUnitOfWork>().VacationTypeRepo.GetById(annual.VacationCode);
            Assert.Equal((true, 9, 2, 4, "list", "red"), (stored.WfIsMultiSelect, stored.MaxDaysPerMonth, stored.Sequence, stored.MaxDaysPerWeek, stored.Description, stored.Mycolor));
        }

        [Fact]
        public void VacationTypeListsFilterByTheirFlags()
        {
            var single = AddVacationType(new VacationType { VacationCode = 202, Name = "Sick", Arabic_Name = "مرضية", Abbreviation = "SK", RequestSystem = true, ShowVacationTime = true, EffectInAppraisal = true, InsideVacationPlan = true, DisplayInMovementVacations = true, Closed = false, Sequence = 90 });
            var multi = AddVacationType(new VacationType { VacationCode = 203, Name = "Exam", Arabic_Name = "امتحان", Abbreviation = "EX", RequestSystem = true, WfIsMultiSelect = true, DisplayInMovementVacations = true, Closed = true, Sequence = 89 });
            var service = Get<IVacationTypeAppService>();
            Func<IEnumerable<VacationTypeDto>, byte[]> ours = l => l.Select(v => v.VacationCode).Where(c => c == single.VacationCode || c == multi.VacationCode).OrderBy(c => c).ToArray();
            var both = new[] { single.VacationCode, multi.VacationCode };
            var onlySingle = new[] { single.VacationCode };

            Assert.Equal(onlySingle, ours(service.GetVacationTypesNotMultiSelect()));
            Assert.Equal(onlySingle, ours(service.GetVacationTypesEffectInAppraisal()));
            Assert.Equal(onlySingle, ours(service.GetVacationTypeSearch(false, true, true)));
            Assert.Equal(both, ours(service.GetVacationTypeSearch(false, true, false)));
            Assert.Equal(both, ours(service.GetAllVacationTypes()));
            // Any plan flag, even false, keeps only the types inside the vacation plan.
            Assert.Equal(both, ours(service.GetVacationTypesAttendance()));
            Assert.Equal(onlySingle, ours(service.GetVacationTypesAttendance(false)));
            // CurrentLanguage is Arabic by default.
            Assert.Equal("SK _ مرضية", service.GetVacationTypesAttendance(true).Single(v => v.VacationCode == single.VacationCode).Abbreviation);
            Assert.Equal(onlySingle, ours(service.GetVacationTypeNotClosedDisplayinMovements()));
            var names = service.GetAllVacationTypesName().Select(v => v.VacationCode).ToList();
            Assert.True(names.IndexOf(multi.VacationCode) < names.IndexOf(single.VacationCode));
        }

        [Fact]
        public void UserTracksAreReadAndAUserHasOneStoreTrack()
        {
            var uow = Get<IUnitOfWork>();
            var user = new SecurityUser { Name = "Store keeper", Arabic_Name = "أمين المخزن" };
            var context = Get<WorkflowContext>();
            context.SecurityUsers.Add(user);
            context.SaveChanges();
            context.SecurityUserLocations.Add(new SecurityUserLocation { SecurityUserCode = user.SecurityUserCode, LocationCode = 3 });
            foreach (int track in new[] { 5, 6, 7 }.Where(t => context.WfTracks.Find(t) == null))
                context.WfTracks.Add(new WfTrack { TrackId = track });
            context.SaveChanges();
            Assert.True(uow.WfEmployeeTrackRepo.UserNotHaveStoreTrack(null, user.SecurityUserCode));
            var store = new WfEmployeeTrack { UserId = user.SecurityUserCode, RequestTypeId = 28, TrackId = 5 };
            uow.WfEmployeeTrackRepo.Add(store);
            uow.WfEmployeeTrackRepo.Add(new WfEmployeeTrack { UserId = user.SecurityUserCode, RequestTypeId = 11, TrackId = 6 });
            uow.WfEmployeeTrackRepo.Add(new WfEmployeeTrack { RequestTypeId = 28, TrackId = 7 });
            uow.Commit();

            // A second store track for the user is refused (UserHaveStoreRequestTrack); editing the one they have is not.
            Assert.False(Get<IUnitOfWork>().WfEmployeeTrackRepo.UserNotHaveStoreTrack(null, user.SecurityUserCode));
            Assert.True(Get<IUnitOfWork>().WfEmployeeTrackRepo.UserNotHaveStoreTrack(store.EmployeeTrackId, user.SecurityUserCode));
            // Users' tracks only (rows with a user), of one user when asked.
            Assert.Equal(new int?[] { 5, 6 }, Get<IUnitOfWork>().WfEmployeeTrackRepo.GetAllUserTrack(user.SecurityUserCode).Select(t => t.TrackId));
            Assert.DoesNotContain(Get<IUnitOfWork>().WfEmployeeTrackRepo.GetAllUserTrack(null), t => t.UserId == null);
            // The user at a location comes with their names; elsewhere there is none (MsgTrackLocationUserNotExist).
            Assert.Equal("Store keeper", Get<IUnitOfWork>().WfEmployeeTrackRepo.GetUserByLocationCode(user.SecurityUserCode, 3).SecurityUserCodeNavigation.Name);
            Assert.Null(Get<IUnitOfWork>().WfEmployeeTrackRepo.GetUserByLocationCode(user.SecurityUserCode, 4));
        }
    }
}
