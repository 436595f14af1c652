/*
 * Reads and writes academic award requests, each stored as a workflow master request with one
 * AcademicAward record attached. The query methods take a base query from MasterRequestRepo,
 * switch it to no-tracking with identity resolution, and eager-load the award's lookup records on
 * both the request and its parent request. They then either page the result or take its first row.
 * Add, Edit and Remove only change the shared context's state, and none of them saves it.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;
using DAL.Workflow.Models;
using Microsoft.EntityFrameworkCore;
using DALTATO.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DAL.Workflow.Repositories.Academic
{
    /// <summary>
    /// Adds the award-specific eager loading and the award row's create, edit and delete on top of
    /// the generic master request queries it inherits.
    /// </summary>
    public class AcademicAwardRepo : MasterRequestRepo, IAcademicAwardRepo
    {
        public AcademicAwardRepo(WorkflowContext context) : base(context)
        {
            // Keeps the same context that the base receives, so Add, Edit and Remove change the
            // context that the inherited queries read from.
            _context = context;
        }


        public PagingResult<WfMasterRequest> GetAll(RequestSearchModel search)
        {
            // The predicate may be null when no quick search applies. Each ThenInclude only
            // extends the chain started by the Include just before it, so every lookup needs its
            // own Include. Identity resolution lets a lookup row shared by the request and its
            // parent come back as one object, even though nothing is tracked.
            return GetAll(search, Getpredicate(search)).AsNoTrackingWithIdentityResolution()
                .Include(p => p.AcademicAward)
                .ThenInclude(p => p.AwardTypeCodeNavigation)
                .Include(p => p.AcademicAward)
                .ThenInclude(p => p.AgencyTypeCodeNavigation)
                .Include(p => p.AcademicAward)
                .ThenInclude(p => p.AgencyNatureCodeNavigation)
                .Include(p => p.AcademicAward)
                .ThenInclude(p => p.CurrencyCodeNavigation)
                .Include(p => p.ParentRequestNavigation)
                .ThenInclude(p => p.AcademicAward)
                .ThenInclude(p => p.AwardTypeCodeNavigation)
                .Include(p => p.ParentRequestNavigation)
                .ThenInclude(p => p.AcademicAward)
                .ThenInclude(p => p.AgencyTypeCodeNavigation)
                .Include(p => p.ParentRequestNavigation)
                .ThenInclude(p => p.AcademicAward)
                .ThenInclude(p => p.AgencyNatureCodeNavigation)
                .Include(p => p.ParentRequestNavigation)
                .ThenInclude(p => p.AcademicAward)
                .ThenInclude(p => p.CurrencyCodeNavigation).ToPagingResult(search.PagingRequest);
        }

        /// <summary>
        /// Builds the quick search filter, or returns null when the search is not a quick search or
        /// its text is null or empty.
        /// </summary>
        private Expression<Func<WfMasterRequest, bool>> Getpredicate(RequestSearchModel search)
        {
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                // A request matches if any one of the six fields contains the text. With the text
                // "Med", a request matches if its award title contains "Med", or its award type's
                // Arabic name does. Agency type and currency names are never searched.
                return p => p.AcademicAward.AwardTitle.Contains(search.SrchQuickSearch) || p.AcademicAward.AgencyTitle.Contains(search.SrchQuickSearch)
                || p.AcademicAward.AwardTypeCodeNavigation.Name.Contains(search.SrchQuickSearch) || p.AcademicAward.AwardTypeCodeNavigation.Arabic_Name.Contains(search.SrchQuickSearch)
                || p.AcademicAward.AgencyNatureCodeNavigation.Name.Contains(search.SrchQuickSearch) || p.AcademicAward.AgencyNatureCodeNavigation.Arabic_Name.Contains(search.SrchQuickSearch);
            }
            return null;
        }
        public PagingResult<WfMasterRequest> GetRequestsByType(RequestSearchModel search, int awardType)
        {
            // The base prefix makes this call use the inherited query instead of this class's own
            // GetAll, which returns a finished page. Here the quick search predicate is not
            // applied. Only the agency type and agency nature lookups are loaded. Requests without
            // an award row fail the AwardTypeCode comparison and are left out.
            return base.GetAll(search)
                .AsNoTrackingWithIdentityResolution()
                .Include(p => p.AcademicAward)
                .ThenInclude(p => p.AgencyTypeCodeNavigation)
                .Include(p => p.AcademicAward)
                .ThenInclude(p => p.AgencyNatureCodeNavigation)
                .Include(p => p.ParentRequestNavigation)
                .ThenInclude(p => p.AcademicAward)
                .ThenInclude(p => p.AgencyTypeCodeNavigation)
                .Include(p => p.ParentRequestNavigation)
                .ThenInclude(p => p.AcademicAward)
                .ThenInclude(p => p.AgencyNatureCodeNavigation)
                .Where(p => p.AcademicAward.AwardTypeCode == awardType)
                .ToPagingResult(search.PagingRequest);
        }
        public WfMasterRequest GetWithOutSigById(int id)
        {
            // Loads the same award graph as GetAll on whatever the base query selects for this id.
            // FirstOrDefault returns null when that query yields no row.
            return GetMasterRequestWithOutSigById(id).AsNoTrackingWithIdentityResolution()
                .Include(p => p.AcademicAward)
                .ThenInclude(p => p.AwardTypeCodeNavigation)
                .Include(p => p.AcademicAward)
                .ThenInclude(p => p.AgencyTypeCodeNavigation)
                .Include(p => p.AcademicAward)
                .ThenInclude(p => p.AgencyNatureCodeNavigation)
                .Include(p => p.AcademicAward)
                .ThenInclude(p => p.CurrencyCodeNavigation)
                .Include(p => p.ParentRequestNavigation)
                .ThenInclude(p => p.AcademicAward)
                .ThenInclude(p => p.AwardTypeCodeNavigation)
                .Include(p => p.ParentRequestNavigation)
                .ThenInclude(p => p.AcademicAward)
                .ThenInclude(p => p.AgencyTypeCodeNavigation)
                .Include(p => p.ParentRequestNavigation)
                .ThenInclude(p => p.AcademicAward)
                .ThenInclude(p => p.AgencyNatureCodeNavigation)
                .Include(p => p.ParentRequestNavigation)
                .ThenInclude(p => p.AcademicAward)
                .ThenInclude(p => p.CurrencyCodeNavigation).FirstOrDefault();
        }

        public WfMasterRequest GetDetails(int id)
        {
            // Loads the same award graph on top of the base details query. It returns null when
            // the id matches nothing.
            return base.GetDetails(id).AsNoTrackingWithIdentityResolution().Include(p => p.AcademicAward)
                .ThenInclude(p => p.AwardTypeCodeNavigation)
                .Include(p => p.AcademicAward)
                .ThenInclude(p => p.AgencyTypeCodeNavigation)
                .Include(p => p.AcademicAward)
                .ThenInclude(p => p.AgencyNatureCodeNavigation)
                .Include(p => p.AcademicAward)
                .ThenInclude(p => p.CurrencyCodeNavigation)
                .Include(p => p.ParentRequestNavigation)
                .ThenInclude(p => p.AcademicAward)
                .ThenInclude(p => p.AwardTypeCodeNavigation)
                .Include(p => p.ParentRequestNavigation)
                .ThenInclude(p => p.AcademicAward)
                .ThenInclude(p => p.AgencyTypeCodeNavigation)
                .Include(p => p.ParentRequestNavigation)
                .ThenInclude(p => p.AcademicAward)
                .ThenInclude(p => p.AgencyNatureCodeNavigation)
                .Include(p => p.ParentRequestNavigation)
                .ThenInclude(p => p.AcademicAward)
                .ThenInclude(p => p.CurrencyCodeNavigation).FirstOrDefault();
        }

        public WfMasterRequest GetById(int id)
        {
            // Loads the same award graph on top of the base lookup by id. It returns null when no
            // row is found.
            return GetMasterRequestById(id).AsNoTrackingWithIdentityResolution()
                .Include(p => p.AcademicAward)
                .ThenInclude(p => p.AwardTypeCodeNavigation)
                .Include(p => p.AcademicAward)
                .ThenInclude(p => p.AgencyTypeCodeNavigation)
                .Include(p => p.AcademicAward)
                .ThenInclude(p => p.AgencyNatureCodeNavigation)
                .Include(p => p.AcademicAward)
                .ThenInclude(p => p.CurrencyCodeNavigation)
                .Include(p => p.ParentRequestNavigation)
                .ThenInclude(p => p.AcademicAward)
                .ThenInclude(p => p.AwardTypeCodeNavigation)
                .Include(p => p.ParentRequestNavigation)
                .ThenInclude(p => p.AcademicAward)
                .ThenInclude(p => p.AgencyTypeCodeNavigation)
                .Include(p => p.ParentRequestNavigation)
                .ThenInclude(p => p.AcademicAward)
                .ThenInclude(p => p.AgencyNatureCodeNavigation)
                .Include(p => p.ParentRequestNavigation)
                .ThenInclude(p => p.AcademicAward)
                .ThenInclude(p => p.CurrencyCodeNavigation).FirstOrDefault();
        }

        public void Add(Academic_Award entity)
        {
            // This only marks the award as Added. Nothing is written until the context is saved.
            _context.AcademicAwards.Add(entity);
        }

        public void Edit(Academic_Award entity)
        {
            // This is a tracking query, so obj is the instance the context will save. A row with
            // this MasterRequestCode must exist, because a null obj makes Entry throw.
            var obj = _context.AcademicAwards.FirstOrDefault(p => p.MasterRequestCode == entity.MasterRequestCode);
            // SetValues copies only scalar property values onto the tracked row. Navigation
            // properties on entity are ignored, and only the properties that differ are marked
            // modified.
            _context.Entry(obj).CurrentValues.SetValues(entity);
        }

        public void Remove(WfMasterRequest entity)
        {
            // entity.AcademicAward must be loaded, since removing null throws. If it came from one
            // of the no-tracking queries above, Remove attaches it and marks it Deleted.
            _context.AcademicAwards.Remove(entity.AcademicAward);
            // The base marks the master request itself for deletion. Both deletes are applied
            // together when the context is saved.
            base.Remove(entity);
        }
    }
}
