/*
 * Medical inquiry requests are read through WfMasterRequest, with Add and Edit on the detail and
 * Remove on the master row. Two checks return bool: one on the number of requests per month and
 * one on request dates against the financial-effects month.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Models;
using System;
using System.Linq;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IMedicalInquiryRequestRepo
    {
        IQueryable<WfMasterRequest> GetAll(RequestSearchModel search);
        WfMasterRequest GetWithOutSigById(int id);
        WfMasterRequest GetDetails(int id);
        WfMasterRequest GetById(int id);
        void Add(MedicalInquiryRequest entity);
        void Edit(MedicalInquiryRequest entity);
        void Remove(WfMasterRequest entity);
        /// <summary>
        /// ExecludedMasterRequestCode defaults to null, so callers can leave it out.
        /// </summary>
        bool CheckValidateNumberOfRequestedPerMonth(int employeeCode, DateTime requestDate, int? ExecludedMasterRequestCode = null);
        bool CheckValidateRequestDateDependentOnFinancialEffectsMonth(DateTime fromDate, DateTime? toDate);
    }
}
