/*
 * Reads and stages writes for maintenance requests. Every read starts from a master-request query
 * supplied by MasterRequestRepo and adds eager loading of the maintenance detail, its maintenance
 * type, and the same pair on the parent request. Add, Edit and Remove only change the shared
 * WorkflowContext, so a caller must save the context afterwards for the changes to persist.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using DAL.Workflow.Models;
using DAL.Workflow.Models.Enum;
using Microsoft.EntityFrameworkCore;
using DALTATO.ExtensionMethods;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class MaintenancesRequestRepo : MasterRequestRepo, IMaintenancesRequestRepo
    {
        public MaintenancesRequestRepo(WorkflowContext context) : base(context)
        {
            _context = context;
        }

        public IQueryable<WfMasterRequest> GetAll(RequestSearchModel search)
        {
            // When the caller gives no request type, this sets it to MaintenanceRequest. It writes
            // to the search model that was passed in, so the caller sees the change.
            if (search.SrchRequestType == null)
                search.SrchRequestType = (int)WfRequestType.MaintenanceRequest;
            return GetAll(search, Getpredicate(search))
                           .Include(p => p.MaintenancesRequestNavigations)
                           .ThenInclude(p => p.WFMaintenanceTypeCodeNavigation)
                           .Include(p => p.ParentRequestNavigation)
                            .ThenInclude(p => p.MaintenancesRequestNavigations)
                            .ThenInclude(p => p.WFMaintenanceTypeCodeNavigation);
        }

        /// <summary>
        /// This returns null unless a quick search with non-empty text is asked for. Otherwise it
        /// matches the text as a substring of either the Arabic_Name or the Name of the maintenance
        /// type.
        /// </summary>
        Expression<Func<WfMasterRequest, bool>> Getpredicate(RequestSearchModel search)
        {
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
                return p => p.MaintenancesRequestNavigations.WFMaintenanceTypeCodeNavigation.Arabic_Name.Contains(search.SrchQuickSearch)
                 || p.MaintenancesRequestNavigations.WFMaintenanceTypeCodeNavigation.Name.Contains(search.SrchQuickSearch);

            return null;
        }
        public WfMasterRequest GetWithOutSigById(int id)
        {
            // The includes match GetAll so that a single record arrives with the same graph as a
            // list row. FirstOrDefault gives null when no request has this id.
            return GetMasterRequestWithOutSigById(id).Include(p => p.MaintenancesRequestNavigations)
                .ThenInclude(p => p.WFMaintenanceTypeCodeNavigation)
                .Include(p => p.ParentRequestNavigation)
                .ThenInclude(p => p.MaintenancesRequestNavigations)
                .ThenInclude(p => p.WFMaintenanceTypeCodeNavigation)
                                .FirstOrDefault();

        }

        public WfMasterRequest GetDetails(int id)
        {
            return base.GetDetails(id).Include(p => p.MaintenancesRequestNavigations)
                .ThenInclude(p => p.WFMaintenanceTypeCodeNavigation)
                .Include(p => p.ParentRequestNavigation)
               .ThenInclude(p => p.MaintenancesRequestNavigations)
               .ThenInclude(p => p.WFMaintenanceTypeCodeNavigation)
               .FirstOrDefault();
        }

        public WfMasterRequest GetById(int id)
        {
            return GetMasterRequestById(id)
                .Include(p => p.MaintenancesRequestNavigations)
                .ThenInclude(p => p.WFMaintenanceTypeCodeNavigation)
           .Include(p => p.ParentRequestNavigation)
               .ThenInclude(p => p.MaintenancesRequestNavigations)
                .ThenInclude(p => p.WFMaintenanceTypeCodeNavigation)
                .FirstOrDefault();
        }

        /// <summary>
        /// This returns true when another master request of main type Request, not rejected by its
        /// department, has the same maintenance type and an equal RequestDate. When
        /// masterRequestCode is given, that request is left out so an edit does not find itself.
        /// The == test includes any time part of the dates.
        /// </summary>
        public bool IsRequestDuplicateByMaintenanceTypeAndRequestDate(int maintenanceTypeCode, DateTime requestDate, int? masterRequestCode)
        {
            return _context.WfMasterRequests
                .WhereIf(masterRequestCode != null, p => p.MasterRequestCode != masterRequestCode)
                .Any(p => p.RequestDate == requestDate &&
                p.MaintenancesRequestNavigations.MaintenanceTypeCode == maintenanceTypeCode
                && p.DepartmentApproval != (int)RequestStatus.Rejected && p.MainType == (int)MainRequestType.Request);
        }

        public void Add(MaintenancesRequest entity)
        {
            _context.MaintenancesRequests.Add(entity);
        }

        public void Edit(MaintenancesRequest entity)
        {
            // This loads the stored row with the same MasterRequestCode and copies the incoming
            // values onto that tracked row, so the context marks only the values that differ as
            // changed.
            var item = _context.MaintenancesRequests.FirstOrDefault(p => p.MasterRequestCode == entity.MasterRequestCode);
            _context.Entry(item).CurrentValues.SetValues(entity);
        }

        public void Remove(WfMasterRequest entity)
        {
            // This removes the detail through the master request's navigation, so the detail must
            // already be loaded on the entity, as GetById does.
            _context.MaintenancesRequests.Remove(entity.MaintenancesRequestNavigations);
        }
    }
}
