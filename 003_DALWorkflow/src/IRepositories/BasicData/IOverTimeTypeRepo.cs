/*
 * Extends the generic repository for overtime types with checks and lookups that take a from and
 * to time of day. They test a span, split it into morning and evening parts, or pick the matching
 * overtime type.
 */
using DAL.Workflow.Entities.BasicData;
using DALTATO.ArchitectureBase.IRepositories;
using System;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories.BasicData
{
    public interface IOverTimeTypeRepo : IGenericRepository<OvertimeType, int>
    {
        IEnumerable<OvertimeType> GetAll();
        /// <summary>
        /// Returns one nullable span and hands back a second through out, so one call yields both a
        /// morning and an evening value.
        /// </summary>
        TimeSpan? GetTimeMorning(TimeSpan? timeFrom, TimeSpan? timeTo, out TimeSpan? timeEvening);
        bool CheckFromAndToTimeMorning(TimeSpan? timeFrom, TimeSpan? timeTo);
        /// <summary>
        /// Besides its bool result, also sets fromEvening2TOEvening1 through out.
        /// </summary>
        bool CheckFromAndToTimeEvening(TimeSpan? timeFrom, TimeSpan? timeTo, out bool fromEvening2TOEvening1);
        OvertimeType GetOvertimeTypeByHour(TimeSpan? timeFrom, TimeSpan? timeTo);
        OvertimeType GetOvertimeTypeOpenLawMorning(TimeSpan? timeFrom, TimeSpan? timeTo);
        OvertimeType GetOvertimeTypeOpenLawEvening(TimeSpan? timeFrom, TimeSpan? timeTo);
        OvertimeType GetOvertimeTypeOpenLaw(TimeSpan? timeFrom, TimeSpan? timeTo);
        /// <summary>
        /// Unlike the other lookups, takes only a start time, and that time is not nullable.
        /// </summary>
        OvertimeType GetOvertimeTypeByTimeFrom(TimeSpan timeFrom);
    }
}
