/*
 * Tests the workflow's basic-data repositories end to end through IUnitOfWork instances resolved
 * from the WorkflowFactory's services. Each test writes through one unit of work and commits, then
 * reads back through a fresh unit of work from a new scope, so the assertions check what was
 * persisted and not objects the writer still tracks. A shared generic helper drives add, read,
 * edit and remove for the simpler types. Dedicated tests cover repositories whose Edit, Remove or
 * queries have their own rules: child collections replaced or appended, creators kept on edit,
 * department-based filtering and overtime bands split and blended.
 */
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.Entities.General;
using DALTATO.ArchitectureBase.IRepositories;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Workflow.Tests
{
    /// <summary>The basic-data repositories, reached through the program's IUnitOfWork.</summary>
    public class BasicDataRepositoryTests : IClassFixture<WorkflowFactory>
    {
        /// <summary>
        /// Fixed timestamps: Created is what Audit writes as the creation date, and Modified is
        /// sent in edits. Keeping them distinct lets a test tell whether the stored creation date
        /// was overwritten.
        /// </summary>
        private static readonly DateTime Created = new DateTime(2024, 1, 1);
        private static readonly DateTime Modified = new DateTime(2024, 2, 2);
        /// <summary>
        /// IClassFixture shares one factory, and so one service provider, across every test in the
        /// class. The assertions therefore match on codes the test itself generated rather than on
        /// whole-table counts.
        /// </summary>
        private readonly WorkflowFactory _factory;

        public BasicDataRepositoryTests(WorkflowFactory factory)
        {
            _factory = factory;
            // The returned client is not kept; the call is made only for its effect on the factory
            // before Services is used.
            _factory.CreateClient();
        }

        /// <summary>
        /// Each call creates a new service scope and resolves IUnitOfWork from it. Two calls
        /// therefore get separate scoped services, which lets a read after Commit come from the
        /// store instead of the writer's tracked instances.
        /// </summary>
        private IUnitOfWork Uow() => _factory.Services.CreateScope().ServiceProvider.GetRequiredService<IUnitOfWork>();

        /// <summary>
        /// Only the creator and the creation date are set, so ModifiedBy and ModificationDate stay
        /// null until an edit fills them; later tests read them through .Value.
        /// </summary>
        private static CreateModify Audit(int by) => new CreateModify { CreatedBy = by, CreationDate = Created };

        /// <summary>Adds, reads, edits and removes one entity, each step saved in a unit of work of its own.</summary>
        private void RoundTrip<T>(Func<IUnitOfWork, IGenericRepository<T, int>> repo, Func<IUnitOfWork, IEnumerable<T>> all, T entity, Func<T, int> key, Action<T> change, Func<T, bool> changed)
        {
            // The add runs in its own unit of work. After Commit, the key selector reads the code
            // written back onto this same instance, so key must name the generated primary key.
            var uow = Uow();
            repo(uow).Add(entity);
            uow.Commit();
            int id = key(entity);
            // The check reads through a new unit of work and uses the list method passed as all,
            // not GetById, so a repository whose GetAll filters rows would make this fail.
            Assert.Contains(all(Uow()), e => key(e) == id);
            // change mutates the original instance, and a new unit of work that has never tracked
            // it receives it in Edit.
            change(entity);
            uow = Uow();
            repo(uow).Edit(entity);
            uow.Commit();
            // The check runs on a fresh read, so it reflects the stored row. For types with
            // nothing to change, changed only checks that the row is still found.
            Assert.True(changed(repo(Uow()).GetById(id)));
            uow = Uow();
            // Remove is given the instance read by the same unit of work that removes it, not the
            // original object.
            repo(uow).Remove(repo(uow).GetById(id));
            uow.Commit();
            // For these repositories, GetById on a removed code is expected to return null rather
            // than throw.
            Assert.Null(repo(Uow()).GetById(id));
            // Editing the removed entity again must fail. ThrowsAny accepts any exception type, so
            // which one the repository raises is not pinned down.
            Assert.ThrowsAny<Exception>(() => repo(Uow()).Edit(entity));
        }

        [Fact]
        public void PlainTypesAreAddedEditedAndRemoved()
        {
            // Types with no field worth changing pass a no-op change and only check that the row
            // survives the edit. Each call passes its own key selector because each type names its
            // code property differently.
            RoundTrip(u => u.GeneralTypeRepo, u => u.GeneralTypeRepo.GetAll(), new GeneralTypes(), e => e.GeneralTypeCode, e => { }, e => e != null);
            RoundTrip(u => u.LetterAuthorityRepo, u => u.LetterAuthorityRepo.GetAll(), new LetterAuthority(), e => e.LetterAuthorityCode, e => { }, e => e != null);
            RoundTrip(u => u.LetterTypeRepo, u => u.LetterTypeRepo.GetAll(), new LetterType(), e => e.letterTypeCode, e => { }, e => e != null);
            RoundTrip(u => u.MaintenanceTypeRepo, u => u.MaintenanceTypeRepo.GetAll(), new MaintenanceType(), e => e.MaintenanceTypeCode, e => { }, e => e != null);
            // These three types each change one field so the saved edit is visible, for example
            // RelatedTo going from 1 to 2 or Factor going from 1 to 2.
            RoundTrip(u => u.GeneralRequestTypeRepo, u => u.GeneralRequestTypeRepo.GetAll(), new GeneralRequestType(), e => e.GeneralRequestTypeCode, e => e.HaveDifferentTrack = true, e => e.HaveDifferentTrack);
            RoundTrip(u => u.FinancialPaymentTypeRepo, u => u.FinancialPaymentTypeRepo.GetAll(), new FinancialPaymentType { RelatedTo = 1 }, e => e.FinancialPaymentTypeCode, e => e.RelatedTo = 2, e => e.RelatedTo == 2);
            RoundTrip(u => u.OverTimeTypeRepo, u => u.OverTimeTypeRepo.GetAll(), new OvertimeType { Factor = 1 }, e => e.OvertimeTypeCode, e => e.Factor = 2, e => e.Factor == 2);
        }

        [Fact]
        public void AuditedTypesKeepTheirCreatorOnEdit()
        {
            // kept requires creator 1 and Created from the add, plus modifier 2 and Modified from
            // the edit. edit tries to set the creator to 9 and the creation date to Modified, so a
            // pass means Edit keeps the stored creation fields and takes the modification ones.
            Func<CreateModify, bool> kept = a => a.CreatedBy == 1 && a.CreationDate == Created && a.ModifiedBy == 2 && a.ModificationDate == Modified;
            Action<CreateModify> edit = a => { a.CreatedBy = 9; a.CreationDate = Modified; a.ModifiedBy = 2; a.ModificationDate = Modified; };
            RoundTrip(u => u.GeneralRequestTypeCategoryRepo, u => u.GeneralRequestTypeCategoryRepo.GetAll(), new GeneralRequestTypeCategory { Audit = Audit(1) }, e => e.GeneralRequestTypeCategoryCode, e => edit(e.Audit), e => kept(e.Audit));
            RoundTrip(u => u.EmploymentStatusTypesRepo, u => u.EmploymentStatusTypesRepo.GetAll(), new EmploymentStatusTypes { Audit = Audit(1) }, e => e.EmploymentStatusTypeCode, e => edit(e.Audit), e => kept(e.Audit));
            // A circular type takes the modifier sent; with no modification date, the creation date sent stands in.
            RoundTrip(u => u.CircularsDecisionTypeRepo, u => u.CircularsDecisionTypeRepo.GetAll(), new CircularsDecisionType { Audit = Audit(1) }, e => e.CircularsDecisionTypeCode,
                e => e.Audit = new CreateModify { CreatedBy = 9, CreationDate = Modified, ModifiedBy = 2 }, e => kept(e.Audit));
        }

        [Fact]
        public void CircularDecisionsAreSavedWithTheirEmployeesAndFiles()
        {
            // The decision, a new type, two recipients and one file are attached through
            // navigations, so a single Commit inserts the whole graph and gives the type its code.
            var uow = Uow();
            var type = new CircularsDecisionType { Audit = Audit(1) };
            var decision = new CircularsDecision
            {
                Audit = Audit(1), EmployeeFilter = "all", CircularsDecisionTypeNavigation = type,
                CircularsDecisionEmployeesNavigations = new List<CircularsDecisionEmployee> { new CircularsDecisionEmployee(), new CircularsDecisionEmployee() },
                CircularsDecisionFilesNavigations = new List<CircularsDecisionFile> { new CircularsDecisionFile() }
            };
            uow.CircularsDecisionRepo.Add(decision);
            uow.Commit();
            int id = decision.CircularsDecisionCode;
            var saved = Uow().CircularsDecisionRepo.GetById(id);
            // The type's code read from the instance after Commit must match the one linked to the
            // stored decision.
            Assert.Equal(type.CircularsDecisionTypeCode, saved.CircularsDecisionTypeNavigation.CircularsDecisionTypeCode);
            Assert.Equal(2, saved.CircularsDecisionEmployeesNavigations.Count);
            Assert.Single(saved.CircularsDecisionFilesNavigations);

            // Edit replaces the recipients and files and keeps the stored employee filter and creator.
            uow = Uow();
            // The edit is a new instance that names the type by code, not by navigation. It sends
            // one recipient that carries the decision's code explicitly, and an empty file list.
            uow.CircularsDecisionRepo.Edit(new CircularsDecision
            {
                CircularsDecisionCode = id, CircularsDecisionTypeCode = type.CircularsDecisionTypeCode, EmployeeFilter = "none",
                Audit = new CreateModify { CreatedBy = 9, CreationDate = Modified, ModifiedBy = 2, ModificationDate = Modified },
                CircularsDecisionEmployeesNavigations = new List<CircularsDecisionEmployee> { new CircularsDecisionEmployee { CircularsDecisionCode = id } },
                CircularsDecisionFilesNavigations = new List<CircularsDecisionFile>()
            });
            uow.Commit();
            saved = Uow().CircularsDecisionRepo.GetById(id);
            Assert.Single(saved.CircularsDecisionEmployeesNavigations);
            Assert.Empty(saved.CircularsDecisionFilesNavigations);
            Assert.Equal("all", saved.EmployeeFilter);
            // ModifiedBy 2 comes from the edit, while CreatedBy 1 and the Created timestamp are
            // the stored values; ModificationDate is not checked here.
            Assert.Equal((1, Created, 2), (saved.Audit.CreatedBy, saved.Audit.CreationDate, saved.Audit.ModifiedBy.Value));

            // EditCircularsDecision changes the row only; a deleted decision leaves GetAll but not GetById.
            saved.IsDeleted = true;
            uow = Uow();
            // The instance read earlier is passed to a different unit of work, with only IsDeleted
            // changed.
            uow.CircularsDecisionRepo.EditCircularsDecision(saved);
            uow.Commit();
            // Once IsDeleted is set, GetAll leaves the decision out, yet GetById still returns it
            // with its one recipient, so GetById does not filter on the flag.
            Assert.DoesNotContain(Uow().CircularsDecisionRepo.GetAll(), d => d.CircularsDecisionCode == id);
            saved = Uow().CircularsDecisionRepo.GetById(id);
            Assert.Single(saved.CircularsDecisionEmployeesNavigations);

            uow = Uow();
            // Removing the soft-deleted decision must also take its recipient and file rows with
            // it.
            uow.CircularsDecisionRepo.Remove(saved);
            uow.Commit();
            // A WorkflowContext from its own scope lets the test inspect the child tables
            // directly.
            var context = _factory.Services.CreateScope().ServiceProvider.GetRequiredService<WorkflowContext>();
            Assert.Null(Uow().CircularsDecisionRepo.GetById(id));
            Assert.DoesNotContain(context.CircularsDecisionEmployees, e => e.CircularsDecisionCode == id);
            Assert.DoesNotContain(context.CircularsDecisionFiles, e => e.CircularsDecisionCode == id);
        }

        [Fact]
        public void DocumentTypesEditOnlyTheirNewHireFlagsAndListTheShownAndMandatoryOnes()
        {
            var uow = Uow();
            // The three types cover the flag combinations: shown and mandatory, mandatory but
            // hidden, and shown but optional.
            var shownMandatory = new DocumentsTypes { ShowInNewHireRequest = true, MandatoryInNewHireRequest = true, Audit = Audit(1) };
            var hiddenMandatory = new DocumentsTypes { MandatoryInNewHireRequest = true, Audit = Audit(1) };
            var shown = new DocumentsTypes { ShowInNewHireRequest = true, Audit = Audit(1) };
            foreach (var type in new[] { shownMandatory, hiddenMandatory, shown })
                uow.DocumentsTypesRepo.Add(type);
            uow.Commit();

            uow = Uow();
            // Only the three codes added here are counted, so rows left by other tests do not
            // change the result of 3.
            Assert.Equal(3, uow.DocumentsTypesRepo.GetAll().Count(t => new[] { shownMandatory, hiddenMandatory, shown }.Any(x => x.DocumentTypeCode == t.DocumentTypeCode)));
            // A code is listed only when its type is both shown and mandatory. hiddenMandatory is
            // mandatory but is left out because it is not shown.
            var mandatory = uow.DocumentsTypesRepo.GetDocumentsTypeMandatoryCods();
            Assert.Contains(shownMandatory.DocumentTypeCode, mandatory);
            Assert.DoesNotContain(hiddenMandatory.DocumentTypeCode, mandatory);
            Assert.DoesNotContain(shown.DocumentTypeCode, mandatory);
            // The shown list includes a shown type whether or not it is mandatory, and leaves out
            // hidden ones.
            var shownCodes = uow.DocumentsTypesRepo.GetDocTypesShowInNewHireRequest().Select(t => t.DocumentTypeCode).ToList();
            Assert.Contains(shown.DocumentTypeCode, shownCodes);
            Assert.DoesNotContain(hiddenMandatory.DocumentTypeCode, shownCodes);

            uow = Uow();
            // Edit takes the modifier and the modification date as separate arguments. The entity
            // sent sets shown to true, leaves mandatory false and claims creator 9.
            uow.DocumentsTypesRepo.Edit(new DocumentsTypes { DocumentTypeCode = hiddenMandatory.DocumentTypeCode, ShowInNewHireRequest = true, Audit = Audit(9) }, 2, Modified);
            uow.Commit();
            var edited = Uow().DocumentsTypesRepo.GetById(hiddenMandatory.DocumentTypeCode);
            // The stored row ends up shown and no longer mandatory, as sent. Its creator stays 1,
            // and the modifier 2 and the Modified date come from the arguments rather than from
            // the entity's audit.
            Assert.Equal((true, false, 1, 2, Modified), (edited.ShowInNewHireRequest, edited.MandatoryInNewHireRequest, edited.Audit.CreatedBy, edited.Audit.ModifiedBy.Value, edited.Audit.ModificationDate.Value));

            uow = Uow();
            uow.DocumentsTypesRepo.Remove(edited);
            uow.Commit();
            Assert.Null(Uow().DocumentsTypesRepo.GetById(hiddenMandatory.DocumentTypeCode));
        }

        [Fact]
        public void EmployeeRuleFiltersGainTheDetailsSentAndLoseThemWithTheFilter()
        {
            var uow = Uow();
            // The filter is added with two details through the navigation, so one commit saves
            // three rows.
            var filter = new EmployeeRuleFilter { Audit = Audit(1), EmployeeRuleFilterDetails = new List<EmployeeRuleFilterDetail> { new EmployeeRuleFilterDetail(), new EmployeeRuleFilterDetail() } };
            uow.EmployeeRuleFilterRepo.Add(filter);
            uow.Commit();
            int id = filter.EmployeeRuleFilterId;
            Assert.Contains(Uow().EmployeeRuleFilterRepo.GetAll(), f => f.EmployeeRuleFilterId == id);

            // Edit adds the details sent to the stored ones and keeps the creator.
            uow = Uow();
            uow.EmployeeRuleFilterRepo.Edit(new EmployeeRuleFilter
            {
                EmployeeRuleFilterId = id, Audit = new CreateModify { CreatedBy = 9, CreationDate = Modified, ModifiedBy = 2 },
                EmployeeRuleFilterDetails = new List<EmployeeRuleFilterDetail> { new EmployeeRuleFilterDetail { EmployeeRuleFilterId = id } }
            });
            uow.Commit();
            var saved = Uow().EmployeeRuleFilterRepo.GetById(id);
            // Two stored details plus the one sent gives 3. Edit here appends the details sent,
            // unlike the circular decision edit, which replaces them.
            Assert.Equal(3, saved.EmployeeRuleFilterDetails.Count);
            // Creator 9 sent in the edit is ignored and creator 1 stays, while modifier 2 is
            // taken.
            Assert.Equal((1, 2), (saved.Audit.CreatedBy, saved.Audit.ModifiedBy.Value));

            // A detail moves to another filter on its own, and is removed on its own.
            uow = Uow();
            // A second filter with no details is the target of the move.
            var other = new EmployeeRuleFilter { Audit = Audit(1), EmployeeRuleFilterDetails = new List<EmployeeRuleFilterDetail>() };
            uow.EmployeeRuleFilterRepo.Add(other);
            uow.Commit();
            // Only the detail's id is needed, so the instance read earlier is enough.
            int detailId = saved.EmployeeRuleFilterDetails.First().EmployeeRuleFilterDetailId;
            uow = Uow();
            // The detail repository's Edit is given a new instance carrying only the detail id and
            // the new filter id.
            uow.EmployeeRuleFilterDetailRepo.Edit(new EmployeeRuleFilterDetail { EmployeeRuleFilterDetailId = detailId, EmployeeRuleFilterId = other.EmployeeRuleFilterId });
            uow.Commit();
            Assert.Equal(other.EmployeeRuleFilterId, Uow().EmployeeRuleFilterDetailRepo.GetById(detailId).EmployeeRuleFilterId);
            uow = Uow();
            // The moved detail is removed through the detail repository, without touching either
            // filter.
            uow.EmployeeRuleFilterDetailRepo.Remove(uow.EmployeeRuleFilterDetailRepo.GetById(detailId));
            uow.Commit();
            Assert.Null(Uow().EmployeeRuleFilterDetailRepo.GetById(detailId));

            uow = Uow();
            // After one detail moved away, two remain on the first filter. Removing the filter
            // must leave no detail with its id, as the GetAll check below shows.
            uow.EmployeeRuleFilterRepo.Remove(uow.EmployeeRuleFilterRepo.GetById(id));
            uow.Commit();
            Assert.Null(Uow().EmployeeRuleFilterRepo.GetById(id));
            Assert.DoesNotContain(Uow().EmployeeRuleFilterDetailRepo.GetAll(), d => d.EmployeeRuleFilterId == id);
        }

        [Fact]
        public void FinancialPaymentTypesAndGeneralRequestTypesAreFilteredByTrackAndRelation()
        {
            var uow = Uow();
            // One payment type and one request type set HaveDifferentTrack. RelatedTo values 7 and
            // 8 tell the two payment types apart.
            var tracked = new FinancialPaymentType { HaveDifferentTrack = true, RelatedTo = 7 };
            var plain = new FinancialPaymentType { RelatedTo = 8 };
            var trackedRequest = new GeneralRequestType { HaveDifferentTrack = true };
            var plainRequest = new GeneralRequestType();
            uow.FinancialPaymentTypeRepo.Add(tracked);
            uow.FinancialPaymentTypeRepo.Add(plain);
            uow.GeneralRequestTypeRepo.Add(trackedRequest);
            uow.GeneralRequestTypeRepo.Add(plainRequest);
            uow.Commit();

            uow = Uow();
            // With no argument the method returns tracked payment types; passing false returns the
            // untracked ones.
            var withTrack = uow.FinancialPaymentTypeRepo.GetFinancialPaymentTypeThatHaveDifferentTrack().Select(t => t.FinancialPaymentTypeCode).ToList();
            var withoutTrack = uow.FinancialPaymentTypeRepo.GetFinancialPaymentTypeThatHaveDifferentTrack(false).Select(t => t.FinancialPaymentTypeCode).ToList();
            Assert.Contains(tracked.FinancialPaymentTypeCode, withTrack);
            Assert.DoesNotContain(plain.FinancialPaymentTypeCode, withTrack);
            Assert.Contains(plain.FinancialPaymentTypeCode, withoutTrack);
            Assert.DoesNotContain(tracked.FinancialPaymentTypeCode, withoutTrack);
            // The int overload with 8 must return exactly plain's code. Because plain is
            // untracked, this overload does not require the track flag; any other stored row with
            // RelatedTo 8 would break the exact match.
            Assert.Equal(new[] { plain.FinancialPaymentTypeCode }, uow.FinancialPaymentTypeRepo.GetFinancialPaymentTypeThatHaveDifferentTrack(8).Select(t => t.FinancialPaymentTypeCode));
            // GetRequestTypeTrack lists request types that have the flag set and leaves out the
            // plain one.
            var requestTracks = uow.GeneralRequestTypeRepo.GetRequestTypeTrack().Select(t => t.GeneralRequestTypeCode).ToList();
            Assert.Contains(trackedRequest.GeneralRequestTypeCode, requestTracks);
            Assert.DoesNotContain(plainRequest.GeneralRequestTypeCode, requestTracks);
        }

        [Fact]
        public void FingerPrintTypesAreSavedWithTheirDepartments()
        {
            var uow = Uow();
            // Relation type 2 with two department links, both saved through the navigation in the
            // same commit.
            var type = new FingerPrintType { DepartmentRelationType = 2, FingerPrintTypeDepartmentNavigation = new List<FingerPrintTypeDepartment> { new FingerPrintTypeDepartment { DepartmentCode = "D1" }, new FingerPrintTypeDepartment { DepartmentCode = "D2" } } };
            uow.FingerPrintTypeRepo.Add(type);
            uow.Commit();
            int id = type.FingerPrintTypeCode;
            // The codes are sorted before comparing, so the test does not depend on the order in
            // which links come back.
            Assert.Equal(new[] { "D1", "D2" }, Uow().FingerPrintTypeRepo.GetById(id).FingerPrintTypeDepartmentNavigation.Select(d => d.DepartmentCode).OrderBy(d => d));
            // GetAllQueryable also exposes the new type.
            Assert.Contains(Uow().FingerPrintTypeRepo.GetAllQueryable(), t => t.FingerPrintTypeCode == id);

            // Edit rebuilds the links from those sent, stamped with the type's code; relation type 0 keeps none.
            uow = Uow();
            uow.FingerPrintTypeRepo.Edit(new FingerPrintType { FingerPrintTypeCode = id, DepartmentRelationType = 1, FingerPrintByProject = true, FingerPrintTypeDepartmentNavigation = new List<FingerPrintTypeDepartment> { new FingerPrintTypeDepartment { DepartmentCode = "D3" } } });
            uow.Commit();
            var saved = Uow().FingerPrintTypeRepo.GetById(id);
            // D3 alone remains, so the earlier D1 and D2 links were removed, not kept alongside
            // it. The relation type and project flag sent are stored too.
            Assert.Equal((1, true, "D3"), (saved.DepartmentRelationType, saved.FingerPrintByProject, saved.FingerPrintTypeDepartmentNavigation.Single().DepartmentCode));
            uow = Uow();
            // With relation type 0, the D4 link sent is dropped and no link is stored.
            uow.FingerPrintTypeRepo.Edit(new FingerPrintType { FingerPrintTypeCode = id, DepartmentRelationType = 0, FingerPrintTypeDepartmentNavigation = new List<FingerPrintTypeDepartment> { new FingerPrintTypeDepartment { DepartmentCode = "D4" } } });
            uow.Commit();
            Assert.Empty(Uow().FingerPrintTypeRepo.GetById(id).FingerPrintTypeDepartmentNavigation);

            uow = Uow();
            // Relation type 2 and one link are restored before removal, so Remove is checked on a
            // type that still has a link row.
            uow.FingerPrintTypeRepo.Edit(new FingerPrintType { FingerPrintTypeCode = id, DepartmentRelationType = 2, FingerPrintTypeDepartmentNavigation = new List<FingerPrintTypeDepartment> { new FingerPrintTypeDepartment { DepartmentCode = "D5" } } });
            uow.Commit();
            uow = Uow();
            uow.FingerPrintTypeRepo.Remove(uow.FingerPrintTypeRepo.GetById(id));
            uow.Commit();
            Assert.Null(Uow().FingerPrintTypeRepo.GetById(id));
            // The link table is read straight from a context to confirm no row with the removed
            // code remains.
            Assert.DoesNotContain(_factory.Services.CreateScope().ServiceProvider.GetRequiredService<WorkflowContext>().FingerPrintTypeDepartments, d => d.FingerPrintTypeCode == id);
        }

        [Fact]
        public void FingerPrintTypesOfAnEmployeeFollowTheDepartmentRelationAndProjectFlag()
        {
            var uow = Uow();
            var context = _factory.Services.CreateScope().ServiceProvider.GetRequiredService<WorkflowContext>();
            // The employee is inserted through the context in department FP1. EmployeeCode is read
            // after SaveChanges has assigned it.
            var employee = new Employee { DepartmentCode = "FP1" };
            context.Employees.Add(employee);
            context.SaveChanges();
            // Builds a type with one department link, a relation type and a project flag.
            Func<int, string, bool, FingerPrintType> type = (relation, department, byProject) => new FingerPrintType
            {
                DepartmentRelationType = relation, FingerPrintByProject = byProject,
                FingerPrintTypeDepartmentNavigation = new List<FingerPrintTypeDepartment> { new FingerPrintTypeDepartment { DepartmentCode = department } }
            };
            // Traced for an employee in FP1: relation 0 matches regardless of its FP9 link.
            // Relation 2 matches only the listed department, so onlyHis is in and onlyOther is
            // out. Relation 1 matches every department except the listed one, so exceptOther is in
            // and exceptHis is out.
            var everyDepartment = type(0, "FP9", true);
            var onlyHis = type(2, "FP1", false);
            var onlyOther = type(2, "FP9", false);
            var exceptHis = type(1, "FP1", false);
            var exceptOther = type(1, "FP9", false);
            foreach (var t in new[] { everyDepartment, onlyHis, onlyOther, exceptHis, exceptOther })
                uow.FingerPrintTypeRepo.Add(t);
            uow.Commit();

            uow = Uow();
            var codes = uow.FingerPrintTypeRepo.GetFingerPrintTypesByEmployeeCode(employee.EmployeeCode).Select(t => t.FingerPrintTypeCode).ToList();
            Assert.Contains(everyDepartment.FingerPrintTypeCode, codes);
            Assert.Contains(onlyHis.FingerPrintTypeCode, codes);
            Assert.Contains(exceptOther.FingerPrintTypeCode, codes);
            Assert.DoesNotContain(onlyOther.FingerPrintTypeCode, codes);
            Assert.DoesNotContain(exceptHis.FingerPrintTypeCode, codes);
            // The project list follows FingerPrintByProject: everyDepartment has it set and is
            // listed, and onlyHis does not and is left out.
            var byProject = uow.FingerPrintTypeRepo.GeFingerPrintTypeByProject().Select(t => t.FingerPrintTypeCode).ToList();
            Assert.Contains(everyDepartment.FingerPrintTypeCode, byProject);
            Assert.DoesNotContain(onlyHis.FingerPrintTypeCode, byProject);
        }

        [Fact]
        public void LoanTypesAreSavedWithTheirDetailsAndSplitsAndOnlyVisibleOnesAreListed()
        {
            var uow = Uow();
            // The visible type has one detail and two splits. The hidden one has empty lists and
            // IsVisible left at its default of false.
            var visible = new LoanType { IsVisible = true, LoanTypeDetialsNavigation = new List<LoanTypeDetials> { new LoanTypeDetials() }, LoanTypeSplitNavigation = new List<LoanTypeSplit> { new LoanTypeSplit(), new LoanTypeSplit() } };
            var hidden = new LoanType { LoanTypeDetialsNavigation = new List<LoanTypeDetials>(), LoanTypeSplitNavigation = new List<LoanTypeSplit>() };
            uow.LoanTypeRepo.Add(visible);
            uow.LoanTypeRepo.Add(hidden);
            uow.Commit();
            int id = visible.LoanTypeCode;

            uow = Uow();
            var saved = uow.LoanTypeRepo.GetById(id);
            Assert.Equal((1, 2), (saved.LoanTypeDetialsNavigation.Count, saved.LoanTypeSplitNavigation.Count));
            // GetLoanTypeDetails returns a single detail, compared here by code, while
            // GetLoanTypeSplit returns a list.
            Assert.Equal(saved.LoanTypeDetialsNavigation.Single().LoanTypeDetialsCode, uow.LoanTypeRepo.GetLoanTypeDetails(id).LoanTypeDetialsCode);
            Assert.Equal(2, uow.LoanTypeRepo.GetLoanTypeSplit(id).Count);
            // GetAll includes details and lists only visible types; GetAllQueryable also lists the
            // hidden one.
            Assert.Contains(uow.LoanTypeRepo.GetAll(), t => t.LoanTypeCode == id && t.LoanTypeDetialsNavigation.Count == 1);
            Assert.DoesNotContain(uow.LoanTypeRepo.GetAll(), t => t.LoanTypeCode == hidden.LoanTypeCode);
            Assert.Contains(uow.LoanTypeRepo.GetAllQueryable(), t => t.LoanTypeCode == hidden.LoanTypeCode);

            // Edit replaces the details and splits; splits sent without the loan type's code get it.
            uow = Uow();
            uow.LoanTypeRepo.Edit(new LoanType
            {
                LoanTypeCode = id, IsVisible = false,
                LoanTypeDetialsNavigation = new List<LoanTypeDetials> { new LoanTypeDetials { LoanTypeCode = id }, new LoanTypeDetials { LoanTypeCode = id } },
                LoanTypeSplitNavigation = new List<LoanTypeSplit> { new LoanTypeSplit() }
            });
            uow.Commit();
            saved = Uow().LoanTypeRepo.GetById(id);
            // Two details and one split replace the earlier one and two, and IsVisible false is
            // stored.
            Assert.Equal((false, 2, 1), (saved.IsVisible, saved.LoanTypeDetialsNavigation.Count, saved.LoanTypeSplitNavigation.Count));

            uow = Uow();
            uow.LoanTypeRepo.Remove(uow.LoanTypeRepo.GetById(id));
            uow.Commit();
            // A removed loan type makes GetById throw InvalidOperationException instead of
            // returning null. The split query gives an empty list and the details query gives
            // null.
            Assert.Throws<InvalidOperationException>(() => Uow().LoanTypeRepo.GetById(id));
            Assert.Empty(Uow().LoanTypeRepo.GetLoanTypeSplit(id));
            Assert.Null(Uow().LoanTypeRepo.GetLoanTypeDetails(id));
        }

        [Fact]
        public void OvertimeTypesSplitASpanIntoMorningAndEveningBandsAndBlendTheirFactors()
        {
            var context = _factory.Services.CreateScope().ServiceProvider.GetRequiredService<WorkflowContext>();
            // Codes 8 to 11 are cleared and re-added with fixed values, so the band lookups see
            // known bands whatever earlier data held.
            context.OvertimeTypes.RemoveRange(context.OvertimeTypes.Where(t => t.OvertimeTypeCode >= 8 && t.OvertimeTypeCode <= 11));
            context.SaveChanges();
            Func<int, string, string, double, OvertimeType> band = (code, from, to, factor) => new OvertimeType { OvertimeTypeCode = code, FromTime = TimeSpan.Parse(from), ToTime = TimeSpan.Parse(to), Factor = factor };
            // The bands are: 8 covers 08:00-15:59 at 1.25, 9 covers 16:00-19:59 at 1.5 and 10
            // covers 20:00-23:59 at 2. Code 11 has no times and starts at factor 1.
            context.OvertimeTypes.AddRange(band(8, "08:00", "15:59", 1.25), band(9, "16:00", "19:59", 1.5), band(10, "20:00", "23:59", 2), new OvertimeType { OvertimeTypeCode = 11, Factor = 1 });
            context.SaveChanges();
            // Parses into TimeSpan? because the repository methods take nullable times.
            Func<string, TimeSpan?> at = t => TimeSpan.Parse(t);
            var repo = Uow().OverTimeTypeRepo;

            // 14:00-17:00: 119 minutes of code 8 at 1.25 and 61 of code 9 at 1.5, blended into code 11.
            Assert.Equal(at("01:59"), repo.GetTimeMorning(at("14:00"), at("17:00"), out TimeSpan? evening));
            Assert.Equal(at("01:01"), evening);
            // Code 11 was inserted with factor 1 and now reads back blended: (61 × 1.5 + 119 ×
            // 1.25) / 180 = 240.25 / 180 ≈ 1.334722, compared to six places.
            Assert.Equal((61 * 1.5 + 119 * 1.25) / 180, repo.GetById(11).Factor, 6);
            // With the span running to 23:59, the morning part is still 01:59 and the asserted
            // evening part is 07:59.
            Assert.Equal(at("01:59"), repo.GetTimeMorning(at("14:00"), at("23:59"), out evening));
            Assert.Equal(at("07:59"), evening);
            // For a span crossing bands, GetOvertimeTypeOpenLaw returns code 11 with the blended
            // factor. For 09:00-12:00, which lies wholly inside band 8, it returns code 8 itself.
            var mixed = repo.GetOvertimeTypeOpenLaw(at("14:00"), at("17:00"));
            Assert.Equal(11, mixed.OvertimeTypeCode);
            Assert.Equal((61 * 1.5 + 119 * 1.25) / 180, mixed.Factor, 6);
            Assert.Equal(8, repo.GetOvertimeTypeOpenLaw(at("09:00"), at("12:00")).OvertimeTypeCode);
            // The morning variant over 14:00-23:59 blends 119 minutes at 1.25 with 479 minutes at
            // 1.5 over 598: 867.25 / 598 ≈ 1.450251.
            Assert.Equal((479 * 1.5 + 119 * 1.25) / 598, repo.GetOvertimeTypeOpenLawMorning(at("14:00"), at("23:59")).Factor, 6);
            // The evening variant over 20:30 to 09:00, a span that passes midnight, blends 210
            // minutes at 1.5 with 60 minutes at 1.25 over 270: 390 / 270 ≈ 1.444444.
            Assert.Equal((210 * 1.5 + 60 * 1.25) / 270, repo.GetOvertimeTypeOpenLawEvening(at("20:30"), at("09:00")).Factor, 6);

            // True when the span stays inside the morning band, as 09:00-12:00 does, and false
            // when it runs past 15:59 to 17:00.
            Assert.True(repo.CheckFromAndToTimeMorning(at("09:00"), at("12:00")));
            Assert.False(repo.CheckFromAndToTimeMorning(at("09:00"), at("17:00")));
            // 21:00 to 17:00 passes midnight, so the check is true and reports backToFirstBand.
            // 17:00-21:00 is true without wrapping, and 09:00-17:00 starts in the morning and is
            // false.
            Assert.True(repo.CheckFromAndToTimeEvening(at("21:00"), at("17:00"), out bool backToFirstBand));
            Assert.True(backToFirstBand);
            Assert.True(repo.CheckFromAndToTimeEvening(at("17:00"), at("21:00"), out backToFirstBand));
            Assert.False(backToFirstBand);
            Assert.False(repo.CheckFromAndToTimeEvening(at("09:00"), at("17:00"), out backToFirstBand));
            // For a span from 17:00 to 09:00 the result is code 9, the band that holds the start
            // time.
            Assert.Equal(9, repo.GetOvertimeTypeByHour(at("17:00"), at("09:00")).OvertimeTypeCode);
            // A start of exactly 20:00 returns code 10, so a band's lower bound counts as inside
            // it.
            Assert.Equal(10, repo.GetOvertimeTypeByTimeFrom(TimeSpan.Parse("20:00")).OvertimeTypeCode);
        }
    }
}
