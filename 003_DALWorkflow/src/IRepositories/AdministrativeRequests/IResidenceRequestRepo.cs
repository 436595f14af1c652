/*
 * Residence requests are read through WfMasterRequest, with the ResidenceRequest detail added and
 * edited and the master row removed. It also lists employees for a user code, filtered by division
 * codes, HR statuses and an optional general type. It returns the employee codes of requests of
 * one residence type and exposes EmployeesExtend as a deferred query.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Models;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IResidenceRequestRepo
    {
        IQueryable<WfMasterRequest> GetAll(RequestSearchModel search);
        WfMasterRequest GetDetails(int id);
        WfMasterRequest GetById(int id);
        WfMasterRequest GetWithOutSigById(int id);
        void Add(ResidenceRequest entity);
        void Edit(ResidenceRequest entity);
        void Remove(WfMasterRequest entity);
        List<Employee> GetEmployees(int userCode, List<string> divisionCodeList, List<byte> hrStatusCodeList, byte? generalTypeCode);
        List<int> GetRequestEmployeeCodes(int residenceTypeCode);
        IQueryable<EmployeesExtend> GetEmployeeExtend();
    }
}
