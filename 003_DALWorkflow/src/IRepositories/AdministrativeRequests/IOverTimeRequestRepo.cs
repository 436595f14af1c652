/*
 * Overtime requests keyed by long ids. It offers three loads by id, a batch load from a list of
 * ids, and add, edit and remove. It also checks whether an employee has a request on a date,
 * optionally leaving out one request by its id.
 */
using System.Collections.Generic;
using System;
using DAL.Workflow.Entities.AdministrativeRequests;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IOverTimeRequestRepo
    {
        OverTimeRequest GetDetails(long id);
        OverTimeRequest GetById(long id);
        OverTimeRequest GetWithOutSigById(long id);
        void Add(OverTimeRequest entity);
        void Edit(OverTimeRequest entity);
        void Remove(OverTimeRequest entity);
        bool CheckHaveRequestInDate(int employeeId, DateTime requestDate, long? exceptRequestId);
        List<OverTimeRequest> GetByIdz(List<long> ids);
    }
}
