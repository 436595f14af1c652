/*
 * Manages fingerprint types together with the department links that decide which employees a type
 * applies to. As the employee lookup shows, DepartmentRelationType 0 applies a type to everyone, 1
 * to every department except the linked ones, and 2 only to the linked departments. Add and Edit
 * write link rows only when links are supplied and the relation type is not 0, and Edit replaces
 * the stored links as a whole. All changes are staged in the caller's context, which the
 * repository disposes along with itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper.Internal;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories.BasicData;
using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.Repositories.BasicData
{
    public class FingerPrintTypeRepo : IFingerPrintTypeRepo
    {
        private WorkflowContext _context;

        public FingerPrintTypeRepo(WorkflowContext context)
        {
            _context = context;
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;

            if (_context == null)
                return;

            _context.Dispose();
            _context = null;
        }


        /// <summary>
        /// Link rows are added explicitly only when at least one link is supplied and the relation
        /// type is not 0.
        /// </summary>
        public void Add(FingerPrintType entity)
        {
            if (entity.FingerPrintTypeDepartmentNavigation.Any() && entity.DepartmentRelationType != 0)
                _context.FingerPrintTypeDepartments.AddRange(entity.FingerPrintTypeDepartmentNavigation);

            _context.FingerPrintTypes.Add(entity);
        }

        /// <summary>
        /// Loads the stored type with its links and schedules every existing link for deletion. It
        /// then adds the incoming links and finally copies the scalar values. If the incoming list
        /// is empty or the relation type is 0, the type has no links after the save.
        /// </summary>
        public void Edit(FingerPrintType entity)
        {
            var dbEntry = _context.FingerPrintTypes.Include(p=>p.FingerPrintTypeDepartmentNavigation).Single(e => e.FingerPrintTypeCode == entity.FingerPrintTypeCode);
            _context.FingerPrintTypeDepartments.RemoveRange(dbEntry.FingerPrintTypeDepartmentNavigation);

           
            if (entity.FingerPrintTypeDepartmentNavigation.Any() && entity.DepartmentRelationType != 0)
            {
                // Stamps each incoming link with the edited type's code, so links built without a
                // foreign key still point at this row.
                entity.FingerPrintTypeDepartmentNavigation.ForAll(p => p.FingerPrintTypeCode = entity.FingerPrintTypeCode);
                _context.FingerPrintTypeDepartments.AddRange(entity.FingerPrintTypeDepartmentNavigation);
            }

            _context.Entry(dbEntry).CurrentValues.SetValues(entity);
        }

        public IQueryable<FingerPrintType> GetAllQueryable()
        {
            return _context.Set<FingerPrintType>().AsNoTracking().AsQueryable();
        }

        /// <summary>
        /// Runs one query per relation type and unions the results in memory. For an employee in
        /// department 5 the result is every type-0 type, every type-2 type linked to 5, and every
        /// type-1 type with no link to 5.
        /// </summary>
        public List<FingerPrintType> GetFingerPrintTypesByEmployeeCode(int employeeCode)
        {
            var employee = _context.Employees.SingleOrDefault(p => p.EmployeeCode == employeeCode);

            var fpFingerPrintNoneRelationType =
                _context.FingerPrintTypes.Where(p => p.DepartmentRelationType == 0).ToList();
            var fpFingerPrintEmployeeDepartmentType = _context.FingerPrintTypes
                .Where(p => p.DepartmentRelationType == 2 &&
                            p.FingerPrintTypeDepartmentNavigation.Any(x => x.DepartmentCode == employee.DepartmentCode))
                .ToList();

            var fpFingerPrintExceptRelationType = _context.FingerPrintTypes
                .Where(p => p.DepartmentRelationType == 1 &&
                            !p.FingerPrintTypeDepartmentNavigation.Any(x => x.DepartmentCode == employee.DepartmentCode))
                .ToList();

            fpFingerPrintNoneRelationType = fpFingerPrintNoneRelationType.Union(fpFingerPrintEmployeeDepartmentType).Union(fpFingerPrintExceptRelationType).ToList();

            return fpFingerPrintNoneRelationType;
        }

        /// <summary>
        /// Returns only the types flagged for project-based fingerprinting; the results are tracked
        /// by the context.
        /// </summary>
        public List<FingerPrintType> GeFingerPrintTypeByProject()
        {
            return _context.FingerPrintTypes.Where(x => x.FingerPrintByProject == true).ToList();
        }


  /// <summary>
  /// Loads the links with the type and keeps it tracked, so the result can go straight to Remove,
  /// which deletes whatever links the navigation holds.
  /// </summary>
  public FingerPrintType GetById(int id)
        {
            return _context.FingerPrintTypes.Include(p => p.FingerPrintTypeDepartmentNavigation).FirstOrDefault(p => p.FingerPrintTypeCode == id);
        }

        /// <summary>
        /// Schedules the link rows and the type itself for deletion in the same pending change set,
        /// links first.
        /// </summary>
        public void Remove(FingerPrintType entity)
        {
            _context.FingerPrintTypeDepartments.RemoveRange(entity.FingerPrintTypeDepartmentNavigation);
            _context.FingerPrintTypes.Remove(entity);
        }
    }
}
