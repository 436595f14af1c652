/*
 * Declares data access for permission requests: a search query and an unfiltered query, loads by
 * id, staged writes, cancellation markers, and per-employee lists and counts.
 */
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories.AttendanceRequests
{
    public interface IPermissionRequestRepo
    {
        IQueryable<PermissionRequest> GetAll(RequestSearchModel search);
        IQueryable<PermissionRequest> GetAllAsQueryable();
        PermissionRequest GetById(long id);
        PermissionRequest GetDetails(long id);
        PermissionRequest GetWithOutSigById(long id);
        void Add(PermissionRequest entity);
        void Edit(PermissionRequest entity);
        void Remove(PermissionRequest entity);
        void SaveRequestSignatures(PermissionRequest entity);
        void SetBaseRequestCanceled(long requestCode);
        bool TrackCanceledExist(long requestCode);
        List<PermissionRequest> GetEmployeePermissionRequests(int employeeId);
        /// <summary>
        /// Returns bool and also hands back a nullable month count through out. C# requires the
        /// implementation to assign months on every return path, whatever the bool result.
        /// </summary>
        bool CheckEmployeeHiringFromMonths(PermissionRequest entity, out int? months, int monthsWorked);
        /// <summary>
        /// Returns a plain int count for one employee, computed from both startPeriod and
        /// permissionsDate.
        /// </summary>
        int GetPermissionCountPerMonth(int employeeId, int startPeriod, DateTime permissionsDate);
    }
}
