/*
 * Maintenance requests are read through WfMasterRequest: a searchable query, loads by id, and a
 * duplicate check on maintenance type and request date. Add and Edit take the MaintenancesRequest
 * detail, and Remove takes the master row. The duplicate check takes an optional
 * masterRequestCode.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Models;
using System;
using System.Linq;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IMaintenancesRequestRepo
    {
        IQueryable<WfMasterRequest> GetAll(RequestSearchModel search);
        WfMasterRequest GetWithOutSigById(int id);
        WfMasterRequest GetDetails(int id);
        WfMasterRequest GetById(int id);
        bool IsRequestDuplicateByMaintenanceTypeAndRequestDate(int maintenanceTypeCode, DateTime requestDate, int? masterRequestCode);
        void Add(MaintenancesRequest entity);
        void Edit(MaintenancesRequest entity);
        void Remove(WfMasterRequest entity);
    }
}
