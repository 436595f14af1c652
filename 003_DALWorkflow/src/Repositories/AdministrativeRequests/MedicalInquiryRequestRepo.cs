/*
 * Reads and stages writes for medical inquiry requests, with the same base-query-plus-includes
 * pattern and context-only writes as the other request repositories. It also holds two validation
 * checks that read settings from ConfigParameter through raw scalar SQL. The first limits how many
 * requests an employee may file in one period, where each period begins on a configured day of the
 * month. The second checks, when a setting turns it on, that the request dates fall inside the
 * open financial month, which is derived from the latest Closings record.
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
    public class MedicalInquiryRequestRepo : MasterRequestRepo, IMedicalInquiryRequestRepo
    {
        public MedicalInquiryRequestRepo(WorkflowContext context) : base(context)
        {
            _context = context;
        }
        public IQueryable<WfMasterRequest> GetAll(RequestSearchModel search)
        {
            return GetAll(search, Getpredicate(search))
                .Include(p => p.MedicalInquiryRequest)
                .Include(p => p.ParentRequestNavigation)
                .ThenInclude(p => p.MedicalInquiryRequest);
        }

        Expression<Func<WfMasterRequest, bool>> Getpredicate(RequestSearchModel search)
        {
            // Quick search here matches only the medical authority name, as a substring.
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
                return p => p.MedicalInquiryRequest.MedicalAuthorityName.Contains(search.SrchQuickSearch);
            return null;
        }
        public WfMasterRequest GetWithOutSigById(int id)
        {
            return GetMasterRequestWithOutSigById(id).Include(p => p.MedicalInquiryRequest)
                                       .Include(p => p.ParentRequestNavigation)
                                       .ThenInclude(p => p.MedicalInquiryRequest)
                                       .FirstOrDefault();
        }

        public WfMasterRequest GetDetails(int id)
        {
            return base.GetDetails(id)
                .Include(p => p.MedicalInquiryRequest)
                .Include(p => p.ParentRequestNavigation)
                .ThenInclude(p => p.MedicalInquiryRequest)
                .FirstOrDefault();

        }
        public WfMasterRequest GetById(int id)
        {
            return GetMasterRequestById(id).Include(p => p.MedicalInquiryRequest)
                                   .Include(p => p.ParentRequestNavigation)
                                   .ThenInclude(p => p.MedicalInquiryRequest)
                                   .FirstOrDefault();
        }

        public void Add(MedicalInquiryRequest entity)
        {
            _context.MedicalInquiryRequests.Add(entity);
        }

        public void Edit(MedicalInquiryRequest entity)
        {
            var item = _context.MedicalInquiryRequests.FirstOrDefault(p => p.MasterRequestCode == entity.MasterRequestCode);
            _context.Entry(item).CurrentValues.SetValues(entity);
        }

        public void Remove(WfMasterRequest entity)
        {
            _context.MedicalInquiryRequests.Remove(entity.MedicalInquiryRequest);
        }

        public bool CheckValidateNumberOfRequestedPerMonth(int employeeCode, DateTime requestDate, int? ExecludedMasterRequestCode = null)
        {
            // The limit and the period start day are stored as config text and converted to int. A
            // missing or non-numeric value makes Convert throw.
            var lookupNumberOfRequestedPerMonth = Convert.ToInt32(_context.GetSqlQueryScalar("SELECT ConfigValue FROM ConfigParameter WHERE ConfigKey='WFNumberOfRequestedPerMonth'"));

            var lookupStartPeriodTransaction = Convert.ToInt32(_context.GetSqlQueryScalar("SELECT ConfigValue FROM ConfigParameter WHERE ConfigKey='WFStartPeriodTransaction'"));

            // The window depends only on the request's year and month, not its day. With start day
            // 20 and a request in month M, it runs from day 20 of month M−1 to day 19 of month M.
            // The start day must exist in month M, or the DateTime constructor throws.
            var monthStartDate = new DateTime(requestDate.Year, requestDate.Month, lookupStartPeriodTransaction).AddMonths(-1);

            var monthEndDate = new DateTime(requestDate.Year, requestDate.Month, lookupStartPeriodTransaction).AddDays(-1);

            // Only requests of main type Request that are not rejected and not canceled count
            // toward the limit. ExecludedMasterRequestCode leaves out the request being edited so
            // it does not count against itself.
            var countOfRequests = _context.WfMasterRequests.AsNoTracking().Include(p => p.MedicalInquiryRequest)
                                    .WhereIf(ExecludedMasterRequestCode != null,
                                            p => p.MasterRequestCode != ExecludedMasterRequestCode)
                                   .Where(p => p.EmployeeCode == employeeCode
                                       && p.DepartmentApproval != (int)RequestStatus.Rejected
                                       && p.Canceled != true
                                       && p.MainType == (int)MainRequestType.Request
                                       && p.RequestDate >= monthStartDate && p.RequestDate <= monthEndDate)
                                   .Count();

            // The count does not include the new request, so with a limit of 2 and two requests
            // already in the window, this returns false.
            if (countOfRequests >= lookupNumberOfRequestedPerMonth)
                return false;
            return true;
        }

        // Check if requestStartDate or requestEndDate is not valid in case if lokupRequestDateDependentOnFinancialEffectsMonth=true.
        public bool CheckValidateRequestDateDependentOnFinancialEffectsMonth(DateTime fromDate, DateTime? toDate)
        {
            // When this flag is false, any dates pass.
            var lokupRequestDateDependentOnFinancialEffectsMonth = Convert.ToBoolean(_context.GetSqlQueryScalar("SELECT ConfigValue FROM ConfigParameter WHERE ConfigKey='WfRequestDateDependentOnFinancialEffectsMonth'"));

            if (lokupRequestDateDependentOnFinancialEffectsMonth)
            {
                GetMonthStartAndEndDate(out DateTime monthStartDate, out DateTime monthEndDate);

                // When toDate is null, the lifted comparisons are false, so only fromDate is
                // checked.
                if (fromDate < monthStartDate || fromDate > monthEndDate || (toDate > monthEndDate) || (toDate < monthStartDate))
                    return false;
            }
            return true;
        }

        private void GetMonthStartAndEndDate(out DateTime monthStartDate, out DateTime monthEndDate)
        {
            var lookupStartPeriodTransaction = Convert.ToInt32(_context.GetSqlQueryScalar("SELECT ConfigValue FROM ConfigParameter WHERE ConfigKey='WFStartPeriodTransaction'"));
            // The open month is the highest Period within the highest Pyear in Closings.
            var closingYear = _context.Closings.AsNoTracking().Max(p => p.Pyear);

            var closingMonth = _context.Closings.AsNoTracking().Where(p => p.Pyear == closingYear).Max(p => p.Period);

            // With period 5 and start day 20, the range runs from day 20 of month 5 to day 19 of
            // month 6. AddMonths and then AddDays(-1) ends the range one day before the next
            // period starts.
            monthStartDate = new DateTime(closingYear, closingMonth, lookupStartPeriodTransaction);
            monthEndDate = new DateTime(closingYear, closingMonth, lookupStartPeriodTransaction).AddMonths(1).AddDays(-1);
        }
    }

}
