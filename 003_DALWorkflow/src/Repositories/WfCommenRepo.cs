using System.Collections.Generic;
using System;
using Microsoft.EntityFrameworkCore;
using DAL.Workflow.Models;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.General;
using DAL.Workflow.IRepositories;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// Repository for the data that many requests share, such as positions and departments.
    /// </summary>
    public class WfCommenRepo : IWfCommenRepo
    {
        private readonly WorkflowContext _context;

        public WfCommenRepo(WorkflowContext context)
        {
            _context = context;
        }

        public IQueryable<Position> GetAllPositionsAsQueryable()
        {
            return _context.Positions;
        }

        public IQueryable<Department> GetAllDepartmentsAsQueryable()
        {
            return _context.Departments;
        }

        public Section GetSectionByCode(string sectionCode)
        {
            return _context.Sections.FirstOrDefault(p => p.SectionCode == sectionCode);
        }

        public UserType GetUserType(int userTypeId)
        {
            return _context.UserTypes.FirstOrDefault(p => p.UserTypeId == userTypeId);
        }

        public WfRequestStatus GetRequestStatusById(byte requestStatusCode)
        {
            return _context.WfRequestStatus.AsNoTracking().FirstOrDefault(p => p.RequestStatusCode == requestStatusCode);
        }

        /// <summary>
        /// Whether the user has full options over the employee: the user's employee manages the
        /// employee's section, department or division.
        /// </summary>
        public bool CheckEmployeeFullOptionByUserCode(int userCode, int employeeCode)
        {
            int? userEmployee = _context.SecurityUsers.Where(p => p.SecurityUserCode == userCode).Select(p => p.EmployeeCode).FirstOrDefault();
            if (userEmployee == null)
                return false;
            return _context.Employees.Any(e => e.EmployeeCode == employeeCode &&
                (_context.Sections.Any(s => s.SectionCode == e.SectionCode && s.ManagerCode == userEmployee) ||
                 _context.Departments.Any(d => d.DepartmentCode == e.DepartmentCode && d.ManagerCode == userEmployee) ||
                 _context.Divisions.Any(v => v.DivisionCode == e.DivisionCode && v.ManagerCode == userEmployee)));
        }

        public WfRequestType GetRequestType(int requestTypeId)
        {
            return _context.WfRequestTypes.AsNoTracking().FirstOrDefault(p => p.RequestTypeId == requestTypeId);
        }

        /// <summary>
        /// Whether the user may file a request for every one of the employees: an employee is the
        /// user's own, or one the user has full options over. The branch database holds one country,
        /// so the country code narrows nothing further; the action (add, edit) is the same check.
        /// </summary>
        public bool CheckEmployeePrivilageRequest(int userCode, List<int> employeeCodes, string countryCode, int action = 0)
        {
            int? userEmployee = _context.SecurityUsers.Where(p => p.SecurityUserCode == userCode).Select(p => p.EmployeeCode).FirstOrDefault();
            return employeeCodes.All(code => code == userEmployee || CheckEmployeeFullOptionByUserCode(userCode, code));
        }

        /// <summary>
        /// The last closed payroll year (table Closing); the current year when nothing is closed.
        /// </summary>
        public int GetClosingYear()
        {
            return _context.Closings.Select(p => (int?)p.Pyear).Max() ?? DateTime.Today.Year;
        }

        /// <summary>
        /// The last closed period of the year; the current month when nothing of it is closed.
        /// </summary>
        public int GetClosingMonth(int closingYear)
        {
            return _context.Closings.Where(p => p.Pyear == closingYear).Select(p => (int?)p.Period).Max() ?? DateTime.Today.Month;
        }

        public Lookup GetCostCenterById(string costCenterCode)
        {
            return _context.CostCenter.AsNoTracking().Where(p => p.CostCenterCode == costCenterCode)
                .Select(p => new Lookup { LookupName = p.Name, LookupNameAr = p.Arabic_Name }).FirstOrDefault();
        }
    }
}
