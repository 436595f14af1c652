/*
 * Loads, adds, edits and removes overtime type rows through one WorkflowContext, and measures a
 * time period against the windows of the types with codes 8, 9 and 10. The blending methods count
 * the minutes that fall inside each window, weight them by that type's Factor, and write the
 * weighted average onto the tracked entity with code 11 instead of creating a new row.
 * GetTimeMorning is the shared step: the OpenLaw Morning and Evening methods call it and then
 * overwrite any code-11 factor it has already set. Window checks include both ends, and a null
 * time or a missing type row makes that check false.
 */
using DALTATO.ArchitectureBase.IRepositories;
using DAL.Workflow.Entities.BasicData;
using System.Collections.Generic;
using System.Linq;
using DAL.Workflow.ApplicationContext;
using Microsoft.EntityFrameworkCore;
using System;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class OverTimeTypeRepo : IOverTimeTypeRepo
    {
        /// <summary>
        /// Every method reads through this field, and Dispose sets it to null, so any call made
        /// after disposal throws NullReferenceException.
        /// </summary>
        private WorkflowContext _context;
        public OverTimeTypeRepo(WorkflowContext context)
        {
            _context = context;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Disposes the context only when called with disposing true. Setting the field to null
        /// afterwards turns a second Dispose into a no-op.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;
            if (_context == null)
                return;
            _context.Dispose();
            _context = null;
        }
        public void Add(OvertimeType entity)
        {
            // Only stages the insert in the context; nothing here writes it to the database.
            _context.OvertimeTypes.Add(entity);
        }

        public IEnumerable<OvertimeType> GetAll()
        {
            return _context.OvertimeTypes.ToList();
        }

        public OvertimeType GetById(int id)
        {
            // Returns null when no row has that code.
            return _context.OvertimeTypes.FirstOrDefault(p => p.OvertimeTypeCode == id);
        }

        public void Edit(OvertimeType entity)
        {
            // Single throws if no row, or more than one row, has the entity's code. SetValues
            // copies the incoming scalar values onto the tracked original, so the context marks
            // the changed columns as modified.
            var originalItem = _context.OvertimeTypes.Single(c => c.OvertimeTypeCode == entity.OvertimeTypeCode);
            _context.Entry(originalItem).CurrentValues.SetValues(entity);
        }

        public void Remove(OvertimeType entity)
        {
            _context.OvertimeTypes.Remove(entity);
        }

        /// <summary>
        /// Splits the period into the part inside the code-8 window, which is returned, and the
        /// part inside the code-9 and code-10 windows, which is summed into timeEvening. When code
        /// 8 and at least one of the other two match, it also sets a blended Factor on the code-11
        /// entity.
        /// </summary>
        public TimeSpan? GetTimeMorning(TimeSpan? timeFrom, TimeSpan? timeTo, out TimeSpan? timeEvening)
        {
            var openLawExists = false;
            var openLawExists2 = false;
            var openLawExists3 = false;
            TimeSpan? timeFromEdited = null;
            timeEvening = null;
            double? v = 0;
            double? s = 0;
            double? timeFactor = 0;
            OvertimeType otMixFactorType;
            TimeSpan addTime = new TimeSpan(0, 1, 0);
            TimeSpan? timeToTemp = null;

            var typeOT8 = _context.OvertimeTypes.FirstOrDefault(p => p.OvertimeTypeCode == 8);
            if (typeOT8 != null && typeOT8.FromTime <= timeFrom && typeOT8.ToTime >= timeFrom)
            {
                openLawExists = true;
                // Example: window 06:00–08:00 with Factor 1.5 and timeFrom 07:30 gives 30 minutes
                // and a weighted value of 45.
                timeFromEdited = typeOT8.ToTime - timeFrom;
                timeFactor = timeFromEdited.Value.TotalMinutes * typeOT8.Factor;
                // Moves the start past the code-8 window so that the code-9 and code-10 checks
                // below measure only the remaining part.
                timeFrom = typeOT8.ToTime.Value.Add(addTime);
            }
            else if (typeOT8 != null && typeOT8.FromTime <= timeTo && typeOT8.ToTime >= timeTo)
            {
                openLawExists = true;
                timeFromEdited = timeTo - typeOT8.FromTime;
                timeFactor = timeFromEdited.Value.TotalMinutes * typeOT8.Factor;
            }

            var typeOT9 = _context.OvertimeTypes.FirstOrDefault(p => p.OvertimeTypeCode == 9);
            var typeOT10 = _context.OvertimeTypes.FirstOrDefault(p => p.OvertimeTypeCode == 10);

            if (typeOT9 != null && typeOT9.FromTime <= timeTo && typeOT9.ToTime >= timeTo)
            {
                openLawExists2 = true;
                // Adding one minute counts the end minute as well: from 18:00 to 18:59 gives 60
                // minutes.
                timeEvening = timeTo.Value.Add(addTime) - typeOT9.FromTime;
                v = timeEvening.Value.TotalMinutes * typeOT9.Factor;
            }
            else if (typeOT9 != null && typeOT9.FromTime <= timeFrom && typeOT9.ToTime >= timeFrom)
            {
                openLawExists2 = true;
                timeEvening = typeOT9.ToTime.Value.Add(addTime) - timeFrom;
                v = timeEvening.Value.TotalMinutes * typeOT9.Factor;
                // When the start falls in the code-9 window, the start moves to the code-10 window
                // so that window can be measured from its beginning.
                timeFrom = typeOT10.FromTime;
            }

            if (typeOT10 != null && typeOT10.FromTime <= timeTo && typeOT10.ToTime >= timeTo)
            {
                openLawExists3 = true;
                timeToTemp = timeTo - typeOT10.FromTime;
                s = timeToTemp.Value.TotalMinutes * typeOT10.Factor;
            }
            else if (typeOT10 != null && typeOT10.FromTime <= timeFrom && typeOT10.ToTime >= timeFrom)
            {
                openLawExists3 = true;
                timeToTemp = typeOT10.ToTime.Value.Add(addTime) - timeFrom;
                s = timeToTemp.Value.TotalMinutes * typeOT10.Factor;
            }

            // The code-10 minutes are added to any code-9 minutes, so the out value covers both
            // windows.
            if (timeToTemp != null)
            {
                if (timeEvening == null)
                    timeEvening = timeToTemp;
                else
                    timeEvening = timeEvening + timeToTemp;
            }

            if (openLawExists && (openLawExists2 || openLawExists3))
            {
                // Example: 30 minutes weighted 45 and 60 minutes at Factor 1.25 weighted 75 give
                // (45 + 75) / 90 ≈ 1.333.
                var factor = (s + v + timeFactor) / (timeEvening + timeFromEdited).Value.TotalMinutes;
                otMixFactorType = _context.OvertimeTypes.FirstOrDefault(p => p.OvertimeTypeCode == 11);
                if (otMixFactorType != null)
                    otMixFactorType.Factor = (double)factor;
            }
            return timeFromEdited;
        }

        /// <summary>
        /// True only when both timeFrom and timeTo fall inside the code-8 window. It is false when
        /// the row is missing or either time is null.
        /// </summary>
        public bool CheckFromAndToTimeMorning(TimeSpan? timeFrom, TimeSpan? timeTo)
        {
            bool openLawExists = false;
            bool openLawExists2 = false;
            var typeOT8 = _context.OvertimeTypes.FirstOrDefault(p => p.OvertimeTypeCode == 8);
            if (typeOT8 != null && typeOT8.FromTime <= timeFrom && typeOT8.ToTime >= timeFrom)
            {
                openLawExists = true;
            }
            if (typeOT8 != null && typeOT8.FromTime <= timeTo && typeOT8.ToTime >= timeTo)
            {
                openLawExists2 = true;
            }
            if (openLawExists && openLawExists2)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns true when both ends fall in the code-9 or code-10 window. The out flag is set
        /// only when the start is in code 10 (and not in code 9) and the end is in code 9.
        /// </summary>
        public bool CheckFromAndToTimeEvening(TimeSpan? timeFrom, TimeSpan? timeTo, out bool fromEvening2TOEvening1)
        {
            var openLawExists = false;
            var openLawExists2 = false;
            var openLawExists3 = false;
            var openLawExists4 = false;
            fromEvening2TOEvening1 = false;
            var typeOT9 = _context.OvertimeTypes.FirstOrDefault(p => p.OvertimeTypeCode == 9);
            var typeOT10 = _context.OvertimeTypes.FirstOrDefault(p => p.OvertimeTypeCode == 10);
            // The else-if means a start inside both windows counts as code 9, so openLawExists2
            // stays false.
            if (typeOT9 != null && typeOT9.FromTime <= timeFrom && typeOT9.ToTime >= timeFrom)
            {
                openLawExists = true;
            }
            else if (typeOT10 != null && typeOT10.FromTime <= timeFrom && typeOT10.ToTime >= timeFrom)
            {
                openLawExists = true;
                openLawExists2 = true;
            }

            if (typeOT9 != null && typeOT9.FromTime <= timeTo && typeOT9.ToTime >= timeTo)
            {
                openLawExists3 = true;
                openLawExists4 = true;
            }
            else if (typeOT10 != null && typeOT10.FromTime <= timeTo && typeOT10.ToTime >= timeTo)
            {
                openLawExists3 = true;
            }

            if (openLawExists2 && openLawExists4)
                fromEvening2TOEvening1 = true;

            if (openLawExists && openLawExists3)
                return true;

            return false;
        }

        public OvertimeType GetOvertimeTypeByHour(TimeSpan? timeFrom, TimeSpan? timeTo)
        {
            // timeTo is not used; the result is the first row whose window contains timeFrom, or
            // null.
            return _context.OvertimeTypes.FirstOrDefault(p => (p.FromTime <= timeFrom && p.ToTime >= timeFrom));
        }

        /// <summary>
        /// Requires rows with codes 8, 9 and 10 and a start that GetTimeMorning can place, because
        /// the Value and Factor reads below throw otherwise.
        /// </summary>
        public OvertimeType GetOvertimeTypeOpenLawMorning(TimeSpan? timeFrom, TimeSpan? timeTo)
        {
            OvertimeType otMixFactorType;
            var typeOT8 = _context.OvertimeTypes.FirstOrDefault(p => p.OvertimeTypeCode == 8);
            var typeOT9 = _context.OvertimeTypes.FirstOrDefault(p => p.OvertimeTypeCode == 9);
            var typeOT10Time = _context.OvertimeTypes.FirstOrDefault(p => p.OvertimeTypeCode == 10)?.ToTime;
            TimeSpan? eveningTime;
            // Measures from timeFrom up to the end of the code-10 window. That call may already
            // set the code-11 factor, but the assignment below replaces it.
            var morningTimeSpan = GetTimeMorning(timeFrom, typeOT10Time, out eveningTime);
            var timeEveningOffset = timeTo - typeOT10Time;
            double? v = 0;
            double? s = 0;
            v = Math.Round((double)eveningTime.Value.TotalMinutes) * typeOT9.Factor;
            // Minutes after the end of the code-10 window are added to the code-8 minutes and
            // weighted by the code-8 Factor.
            s = Math.Round(morningTimeSpan.Value.TotalMinutes + timeEveningOffset.Value.TotalMinutes) * typeOT8.Factor;
            var morningTimeOffset = eveningTime + morningTimeSpan;
            var sumEveningTimeOffset = timeEveningOffset + morningTimeOffset;
            // Each part is rounded to whole minutes before the weighted sum is divided by the
            // rounded total, so the factor is an average per minute.
            var factor = (v + s) / Math.Round((double)sumEveningTimeOffset.Value.TotalMinutes);
            otMixFactorType = _context.OvertimeTypes.FirstOrDefault(p => p.OvertimeTypeCode == 11);
            if (otMixFactorType != null)
                otMixFactorType.Factor = (double)factor;
            return otMixFactorType;
        }

        /// <summary>
        /// Measures the evening segment first and the morning segment second. It also requires rows
        /// with codes 8, 9 and 10.
        /// </summary>
        public OvertimeType GetOvertimeTypeOpenLawEvening(TimeSpan? timeFrom, TimeSpan? timeTo)
        {

            OvertimeType otMixFactorType;
            var typeOT8 = _context.OvertimeTypes.FirstOrDefault(p => p.OvertimeTypeCode == 8);
            var typeOT9 = _context.OvertimeTypes.FirstOrDefault(p => p.OvertimeTypeCode == 9);
            // No null check here, so a missing code-10 row throws NullReferenceException before
            // any work is done.
            var typeOT10Time = _context.OvertimeTypes.FirstOrDefault(p => p.OvertimeTypeCode == 10)
                                               .ToTime;
            TimeSpan? eveningTime;
            // The minutes before the end of the code-10 window are added to the code-9 minutes
            // below, not to the code-8 minutes.
            var timeEveningOffset = typeOT10Time - timeFrom;
            var morningTimeSpan = GetTimeMorning(typeOT10Time, timeTo, out eveningTime);
            double? v = 0;
            double? s = 0;
            v = Math.Round(eveningTime.Value.TotalMinutes + timeEveningOffset.Value.TotalMinutes) * typeOT9.Factor;
            s = Math.Round((double)morningTimeSpan.Value.TotalMinutes) * typeOT8.Factor;
            var morningTimeOffset = eveningTime + morningTimeSpan;
            var sumEveningTimeOffset = timeEveningOffset + morningTimeOffset;
            var factor = (v + s) / Math.Round((double)sumEveningTimeOffset.Value.TotalMinutes);
            otMixFactorType = _context.OvertimeTypes.FirstOrDefault(p => p.OvertimeTypeCode == 11);
            if (otMixFactorType != null)
                otMixFactorType.Factor = (double)factor;
            return otMixFactorType;
        }
        /// <summary>
        /// Like GetTimeMorning, but it leaves timeFrom unchanged. It returns the code-11 entity
        /// when the period mixes code 8 with code 9 or 10, and otherwise returns the plain type
        /// that contains timeFrom.
        /// </summary>
        public OvertimeType GetOvertimeTypeOpenLaw(TimeSpan? timeFrom, TimeSpan? timeTo)
        {
            var openLawExists = false;
            var openLawExists2 = false;
            var openLawExists3 = false;
            TimeSpan? diffTimeMorning = null;
            TimeSpan? diffTimeEvening = null;
            double? v = 0;
            double? timeFactor = 0;
            OvertimeType otMixFactorType;
            var typeOT8 = _context.OvertimeTypes.FirstOrDefault(p => p.OvertimeTypeCode == 8);
            if (typeOT8 != null && typeOT8.FromTime <= timeFrom && typeOT8.ToTime >= timeFrom)
            {
                openLawExists = true;
                diffTimeMorning = typeOT8.ToTime - timeFrom;
                timeFactor = diffTimeMorning.Value.TotalMinutes * typeOT8.Factor;
            }
            else if (typeOT8 != null && typeOT8.FromTime <= timeTo && typeOT8.ToTime >= timeTo)
            {
                openLawExists = true;
                diffTimeMorning = timeTo - typeOT8.FromTime;
                timeFactor = diffTimeMorning.Value.TotalMinutes * typeOT8.Factor;
            }

            var typeOT9 = _context.OvertimeTypes.FirstOrDefault(p => p.OvertimeTypeCode == 9);
            if (typeOT9 != null && typeOT9.FromTime <= timeTo && typeOT9.ToTime >= timeTo)
            {
                TimeSpan addTime = new TimeSpan(0, 1, 0);
                openLawExists2 = true;
                // Only this branch adds the extra minute; the other differences in this method are
                // taken exactly.
                diffTimeEvening = timeTo.Value.Add(addTime) - typeOT9.FromTime;
                v = diffTimeEvening.Value.TotalMinutes * typeOT9.Factor;
            }
            else if (typeOT9 != null && typeOT9.FromTime <= timeFrom && typeOT9.ToTime >= timeFrom)
            {
                openLawExists2 = true;
                diffTimeEvening = typeOT9.ToTime - timeFrom;
                v = diffTimeEvening.Value.TotalMinutes * typeOT9.Factor;
            }

            var typeOT10 = _context.OvertimeTypes.FirstOrDefault(p => p.OvertimeTypeCode == 10);
            // A match here replaces the code-9 minutes and weighted value instead of adding to
            // them.
            if (typeOT10 != null && typeOT10.FromTime <= timeTo && typeOT10.ToTime >= timeTo)
            {
                openLawExists3 = true;
                // Measures from timeTo to the end of the window, not from the window start.
                diffTimeEvening = typeOT10.ToTime - timeTo;
                v = diffTimeEvening.Value.TotalMinutes * typeOT10.Factor;
            }
            else if (typeOT10 != null && typeOT10.FromTime <= timeFrom && typeOT10.ToTime >= timeFrom)
            {
                openLawExists3 = true;
                diffTimeEvening = typeOT10.ToTime - timeFrom;
                v = diffTimeEvening.Value.TotalMinutes * typeOT10.Factor;
            }

            if (openLawExists && (openLawExists2 || openLawExists3))
            {
                // The average uses only the last evening match together with the code-8 part.
                var factor = (v + timeFactor) / (diffTimeEvening + diffTimeMorning).Value.TotalMinutes;
                otMixFactorType = _context.OvertimeTypes.FirstOrDefault(p => p.OvertimeTypeCode == 11);
                if (otMixFactorType != null)
                    otMixFactorType.Factor = (double)factor;
            }
            else
            {
                // When the period does not mix code 8 with code 9 or 10, the result is the first
                // row containing timeFrom, which may be null.
                otMixFactorType = _context.OvertimeTypes.FirstOrDefault(p => p.FromTime <= timeFrom && p.ToTime >= timeFrom);
            }
            return otMixFactorType;
        }

        /// <summary>
        /// Same lookup as GetOvertimeTypeByHour but with a non-nullable start, so the comparisons
        /// fail only when a row's own window bounds are null.
        /// </summary>
        public OvertimeType GetOvertimeTypeByTimeFrom(TimeSpan timeFrom)
        {
            return _context.OvertimeTypes.FirstOrDefault(p => (p.FromTime <= timeFrom && p.ToTime >= timeFrom));
        }
    }
}
