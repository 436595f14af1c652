/*
 * Integration tests that resolve the basic-data services (residency fee types, vacation types,
 * user request tracks) from the shared factory's container, seed rows through the unit of work or
 * the WorkflowContext, and check both what the services return and what ends up stored. Every Get
 * opens a new scope, so seeding, the service call and the read-back each use separate instances
 * and meet only through committed data. Results are narrowed to the tests' own fixed codes,
 * because the database is shared by every test in the class. AddUsersAndTracks seeds users,
 * groups, locations and tracks once and skips on later calls.
 */
using BLL.Workflow._IAppServices.BasicData;
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.BasicData;
using Microsoft.Extensions.DependencyInjection;
using Models.Workflow;
using Models.Workflow.BasicData.Dto;
using Models.Workflow.BasicData.Resource;
using SST.Exceptions;
using SharedKernel.Global.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Workflow.Tests
{
    /// <summary>
    /// The basic-data app services (residency fee types, vacation types), from the program's DI container,
    /// and the users' request tracks.
    /// </summary>
    public class BasicDataServiceTests : IClassFixture<WorkflowFactory>
    {
        /// <summary>
        /// xUnit creates one WorkflowFactory per test class through IClassFixture, so all tests
        /// here share it and its database.
        /// </summary>
        private readonly WorkflowFactory _factory;

        public BasicDataServiceTests(WorkflowFactory factory)
        {
            _factory = factory;
            // The returned client is discarded; the tests use only _factory.Services.
            _factory.CreateClient();
        }

        /// <summary>
        /// Each call opens its own scope, so two calls give separate scoped instances, for example
        /// two units of work, that share only what has been committed.
        /// </summary>
        private T Get<T>() => _factory.Services.CreateScope().ServiceProvider.GetRequiredService<T>();

        [Fact]
        public void ResidencyFeeTypesAreListedSearchedAndSaved()
        {
            var uow = Get<IUnitOfWork>();
            var passport = new TypeResidencyFee { Name = "Visa stamp fee", Arabic_Name = "رسوم التأشيرة", IsActive = true };
            var work = new TypeResidencyFee { Name = "Labour card", Arabic_Name = "بطاقة العمل", IsActive = true };
            uow.TypeResidencyFeeRepo.Add(passport);
            uow.TypeResidencyFeeRepo.Add(work);
            // The commit stores both rows before the service, resolved in another scope, reads
            // them back.
            uow.Commit();
            var service = Get<ITypeResidencyFeeAppService>();

            // The codes are not set on the new entities, so the comparison relies on the values
            // assigned when the commit saved them.
            Assert.Contains(service.GetAll(), f => f.TypeResidencyFeeCode == work.TypeResidencyFeeCode && f.Name == "Labour card" && f.IsActive);
            // Quick search matches the English or the Arabic name, case-sensitively; off, it lists every type.
            Assert.Equal(new[] { passport.TypeResidencyFeeCode }, service.GetAllSearch(new QuickSearchDto { IsQuickSearch = true, SrchQuickSearch = "Visa stamp" }).Select(f => f.TypeResidencyFeeCode));
            // The Arabic text finds only the labour card type, so the Arabic name is searched as
            // well as the English one.
            Assert.Equal(new[] { work.TypeResidencyFeeCode }, service.GetAllSearch(new QuickSearchDto { IsQuickSearch = true, SrchQuickSearch = "بطاقة العمل" }).Select(f => f.TypeResidencyFeeCode));
            Assert.Empty(service.GetAllSearch(new QuickSearchDto { IsQuickSearch = true, SrchQuickSearch = "visa stamp" }));
            // Only counts are compared, because the full list also holds any types other tests
            // stored.
            Assert.Equal(service.GetAll().Count, service.GetAllSearch(new QuickSearchDto { IsQuickSearch = false, SrchQuickSearch = "Visa stamp" }).Count);

            // Save edits every row of the list: the rows sent are the stored ones.
            var rows = service.GetAll().ToList();
            rows.Single(f => f.TypeResidencyFeeCode == work.TypeResidencyFeeCode).IsActive = false;
            rows.Single(f => f.TypeResidencyFeeCode == passport.TypeResidencyFeeCode).Name = "Visa stamp renewal";
            // The expected 2 matches the two rows edited above, although the list passed holds
            // every stored type.
            Assert.Equal(2, Get<ITypeResidencyFeeAppService>().Save(rows));
            // The check reads through a fresh unit of work, so it sees what Save committed rather
            // than the edited DTOs.
            var stored = Get<IUnitOfWork>().TypeResidencyFeeRepo.GetAll().ToList();
            Assert.False(stored.Single(f => f.TypeResidencyFeeCode == work.TypeResidencyFeeCode).IsActive);
            Assert.Equal("Visa stamp renewal", stored.Single(f => f.TypeResidencyFeeCode == passport.TypeResidencyFeeCode).Name);
        }

        /// <summary>
        /// Adds and commits a vacation type in its own scope, then returns the same instance so the
        /// caller can use its explicitly set VacationCode.
        /// </summary>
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
            // Collect code 41 is used for the lookup below, and the colour "red" is checked after
            // both edits to show the edits leave it alone.
            var annual = AddVacationType(new VacationType { VacationCode = 201, Name = "Annual", Arabic_Name = "سنوية", VacationCollectCode = 41, MaxDaysPerMonth = 5, Sequence = 7, WfIsMultiSelect = true, CanSplitVacation = true, Mycolor = "red" });
            var service = Get<IVacationTypeAppService>();

            // The entity's WfIsMultiSelect flag appears as WF_IsMultiSelect on the DTOs from
            // GetById, GetDetailById and GetAll.
            var dto = service.GetById(annual.VacationCode);
            Assert.True(dto.WF_IsMultiSelect && dto.CanSplitVacation);
            Assert.Equal("Annual", service.GetVacationTypeByCollectCode(41).Name);
            // This settings DTO is changed and sent first to EditSingle and then, inside a list,
            // to Edit.
            var setting = service.GetDetailById(annual.VacationCode);
            Assert.True(setting.WF_IsMultiSelect);
            Assert.True(service.GetAll().Single(v => v.VacationCode == annual.VacationCode).WF_IsMultiSelect);

            // One type: every setting of the screen, monthly limit and sequence too.
            setting.WF_IsMultiSelect = false;
            setting.MaxDaysPerMonth = 9;
            setting.Sequence = 2;
            setting.MaxDaysPerWeek = 3;
            setting.Description = "single";
            // Trace: after EditSingle the row holds multi-select false, monthly limit 9, sequence
            // 2, weekly limit 3 and description "single", and the colour is still "red".
            Get<IVacationTypeAppService>().EditSingle(setting);
            var stored = Get<IUnitOfWork>().VacationTypeRepo.GetById(annual.VacationCode);
            Assert.Equal((false, 9, 2, 3, "single", "red"), (stored.WfIsMultiSelect, stored.MaxDaysPerMonth, stored.Sequence, stored.MaxDaysPerWeek, stored.Description, stored.Mycolor));

            // A list: the same settings but the monthly limit and sequence, which keep their stored values.
            setting.WF_IsMultiSelect = true;
            setting.MaxDaysPerMonth = 1;
            setting.Sequence = 1;
            setting.MaxDaysPerWeek = 4;
            setting.Description = "list";
            // Trace: monthly limit 1 and sequence 1 are sent, but the row keeps 9 and 2, while
            // multi-select, weekly limit and description become true, 4 and "list".
            Get<IVacationTypeAppService>().Edit(new List<VacationTypeSettingDto> { setting });
            stored = Get<IUnitOfWork>().VacationTypeRepo.GetById(annual.VacationCode);
            Assert.Equal((true, 9, 2, 4, "list", "red"), (stored.WfIsMultiSelect, stored.MaxDaysPerMonth, stored.Sequence, stored.MaxDaysPerWeek, stored.Description, stored.Mycolor));
        }

        [Fact]
        public void VacationTypeListsFilterByTheirFlags()
        {
            // Sick is single-select, counts in appraisal, sits inside the plan and is open; Exam
            // below is multi-select and closed. Flags that are not set keep their defaults.
            var single = AddVacationType(new VacationType { VacationCode = 202, Name = "Sick", Arabic_Name = "مرضية", Abbreviation = "SK", RequestSystem = true, ShowVacationTime = true, EffectInAppraisal = true, InsideVacationPlan = true, DisplayInMovementVacations = true, Closed = false, Sequence = 90 });
            var multi = AddVacationType(new VacationType { VacationCode = 203, Name = "Exam", Arabic_Name = "امتحان", Abbreviation = "EX", RequestSystem = true, WfIsMultiSelect = true, DisplayInMovementVacations = true, Closed = true, Sequence = 89 });
            var service = Get<IVacationTypeAppService>();
            // Keeps only this test's two codes, sorted, so rows from other tests don't change the
            // comparisons. The byte[] result shows that VacationCode is a byte, so codes 201 to
            // 203 fit within its range.
            Func<IEnumerable<VacationTypeDto>, byte[]> ours = l => l.Select(v => v.VacationCode).Where(c => c == single.VacationCode || c == multi.VacationCode).OrderBy(c => c).ToArray();
            var both = new[] { single.VacationCode, multi.VacationCode };
            var onlySingle = new[] { single.VacationCode };

            Assert.Equal(onlySingle, ours(service.GetVacationTypesNotMultiSelect()));
            Assert.Equal(onlySingle, ours(service.GetVacationTypesEffectInAppraisal()));
            // The two searches differ only in the third argument; set to true, it drops the
            // multi-select, closed Exam type.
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
            // Exam, with sequence 89, is listed before Sick, with sequence 90.
            Assert.True(names.IndexOf(multi.VacationCode) < names.IndexOf(single.VacationCode));
        }

        /// <summary>
        /// User codes and track ids reuse the same numbers, for example 1301 for Keeper and for
        /// LocalStoreTrack, because they key different tables.
        /// </summary>
        private const int Keeper = 1301, Clerk = 1302, Outsider = 1303, LocalStoreTrack = 1301, StoreTrack = 1302, OtherTrack = 1303, OtherType = 1311;

        /// <summary>Keeper and Clerk share location 13, Outsider is at 14; each user has a group of the same code.</summary>
        private void AddUsersAndTracks()
        {
            var context = Get<WorkflowContext>();
            // Both user-track tests call this against the shared database, so the second call
            // finds Keeper and adds nothing.
            if (context.SecurityUsers.Find(Keeper) != null)
                return;
            foreach (var (code, name, location) in new[] { (Keeper, "Keeper", (byte)13), (Clerk, "Clerk", (byte)13), (Outsider, "Outsider", (byte)14) })
            {
                // Each group's name is the user's name plus "s", which produces the "Keepers" and
                // "Clerks" checked later.
                context.SecurityUsers.Add(new SecurityUser { SecurityUserCode = code, Name = name, Arabic_Name = name + " ع", SecurityGroupCode = code });
                context.Set<SecurityGroup>().Add(new SecurityGroup { SecurityGroupCode = code, Name = name + "s", Arabic_Name = name + "s ع" });
                context.SecurityUserLocations.Add(new SecurityUserLocation { SecurityUserCode = code, LocationCode = location });
            }
            // Other tests may have made request type 28 already.
            var store = context.WfRequestTypes.Find(28) ?? context.WfRequestTypes.Add(new WfRequestType { RequestTypeId = 28 }).Entity;
            (store.RequestTypeName, store.RequestTypeNameEn) = ("طلب مخزن", "Store");
            context.WfRequestTypes.Add(new WfRequestType { RequestTypeId = OtherType, RequestTypeName = "طلب آخر", RequestTypeNameEn = "Other" });
            // Only this store track has a location (13); the other store track has none, which is
            // what the location lookups rely on.
            context.WfTracks.Add(new WfTrack { TrackId = LocalStoreTrack, TrackName = "مسار الموقع", TrackNameEn = "Location store", RequestTypeId = 28, LocationCode = 13 });
            context.WfTracks.Add(new WfTrack { TrackId = StoreTrack, TrackName = "مسار المخزن", TrackNameEn = "Store", RequestTypeId = 28 });
            context.WfTracks.Add(new WfTrack { TrackId = OtherTrack, TrackName = "مسار آخر", TrackNameEn = "Other", RequestTypeId = OtherType });
            context.SaveChanges();
        }

        [Fact]
        public void UserTracksAreSavedReadAndOfferedForEditing()
        {
            AddUsersAndTracks();
            Assert.True(Get<IUserRequestTrackAppService>().Save(new WfEmployeeTrackDto { UserId = Clerk, RequestTypeId = OtherType, TrackId = OtherTrack }));
            Assert.True(Get<IUserRequestTrackAppService>().Save(new WfEmployeeTrackDto { UserId = Clerk, RequestTypeId = 28, TrackId = LocalStoreTrack }));
            var service = Get<IUserRequestTrackAppService>();
            // Last() takes the store track, which the list returns after the other request type's
            // track, as the check below also shows.
            var store = service.GetAllUserTrack(Clerk).Last();
            // Editing the user's store track is not a second one.
            store.TrackId = StoreTrack;
            // The DTO carries its EmployeeTrackId, so this save changes that row, and the user
            // still has just two tracks afterwards.
            Assert.True(Get<IUserRequestTrackAppService>().Save(store));

            // The user's tracks, named in the default language, Arabic.
            var tracks = Get<IUserRequestTrackAppService>().GetAllUserTrack(Clerk);
            Assert.Equal(new[] { ("Clerk ع", "طلب آخر", OtherTrack, "مسار آخر"), ("Clerk ع", "طلب مخزن", StoreTrack, "مسار المخزن") },
                tracks.Select(t => (t.UserName, t.RequestTypeName, t.TrackId ?? 0, t.TrackName)));

            // The form: the groups of the users at Keeper's locations, the store tracks, the track with its user's group.
            var form = service.GetForSave(store.EmployeeTrackId, Keeper);
            Assert.Equal(new[] { Keeper, Clerk }, form.Groups.Select(g => g.SecurityGroupCode));
            Assert.Equal(new[] { "Keepers", "Clerks" }, service.GetAllSecGroup(Keeper).Select(g => g.Name));
            Assert.Equal(new[] { LocalStoreTrack, StoreTrack }, form.StoreTrackRequest.Select(t => t.TrackId));
            Assert.Equal((StoreTrack, Clerk), (form.UserTrack.TrackId ?? 0, form.UserTrack.GroupId ?? 0));
            // With no track id the form starts a new entry, already set to request type 28.
            Assert.Equal(28, service.GetForSave(null, Keeper).UserTrack.RequestTypeId);

            // The store track of a user's location.
            var local = service.GetUserRequestTrackByLocationCode(Keeper, 13, 28);
            Assert.Equal(("Keeper ع", LocalStoreTrack, "مسار الموقع", "طلب مخزن"), (local.UserName, local.TrackId ?? 0, local.TrackName, local.RequestTypeName));

            // Remove reports one row removed, and only the other track stays listed for Clerk.
            Assert.Equal(1, Get<IUserRequestTrackAppService>().Remove(store.EmployeeTrackId ?? 0));
            Assert.Equal(new int?[] { OtherTrack }, Get<IUserRequestTrackAppService>().GetAllUserTrack(Clerk).Select(t => t.TrackId));
        }

        [Fact]
        public void UserTrackRulesGiveTheirMessages()
        {
            AddUsersAndTracks();
            var service = Get<IUserRequestTrackAppService>();
            // This unasserted save gives Outsider the store track that the refusals below depend
            // on.
            service.Save(new WfEmployeeTrackDto { UserId = Outsider, RequestTypeId = 28, TrackId = StoreTrack });
            // Assert.Throws requires exactly CustomException, so a derived exception type would
            // fail the test.
            string Refused(Action call) => Assert.Throws<CustomException>(call).Message;

            // A user with a store track gets no further track here, of any request type.
            Assert.Equal(TrackRes.UserHaveStoreRequestTrack, Refused(() => Get<IUserRequestTrackAppService>().Save(new WfEmployeeTrackDto { UserId = Outsider, RequestTypeId = 28, TrackId = LocalStoreTrack })));
            Assert.Equal(TrackRes.UserHaveStoreRequestTrack, Refused(() => Get<IUserRequestTrackAppService>().Save(new WfEmployeeTrackDto { UserId = Outsider, RequestTypeId = OtherType, TrackId = OtherTrack })));
            // A location the user is not at, and a request type with no track at the location.
            Assert.Equal(TrackRes.MsgTrackLocationUserNotExist, Refused(() => service.GetUserRequestTrackByLocationCode(Outsider, 13, 28)));
            // Keeper is at location 13, but the other request type's only track has no location.
            Assert.Equal(TrackRes.MsgTrackLocationUserNotExist, Refused(() => service.GetUserRequestTrackByLocationCode(Keeper, 13, OtherType)));
            // No user track has the id -1.
            Assert.Equal(BasicDataRes.NotExistdata, Refused(() => service.Remove(-1)));
        }
    }
}
