/*
 * Declares read and write access to position tasks in both queryable and materialized list forms,
 * plus a bulk add.
 */
using DAL.Workflow.Entities.AttendanceRequests;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories.AttendanceRrequests
{
    public interface IPositionTasksRepo
    {
        IQueryable<PositionTasks> GetAll();
        /// <summary>
        /// Returns a List, so unlike GetAll the query has already run by the time it returns.
        /// </summary>
        List<PositionTasks> GetAllList();
        PositionTasks GetDetails(long id);
        PositionTasks GetById(long id);
        PositionTasks GetWithOutSigById(long id);
        /// <summary>
        /// Position codes are strings here, while task ids are long.
        /// </summary>
        List<PositionTasks> GetAllByPosition(string positionCode);
        void Add(PositionTasks entity);
        void AddRange(List<PositionTasks> entities);
        void Edit(PositionTasks entity);
        void Remove(PositionTasks entity);
    }
}
