using DAL.Workflow.DbConfiguration;
using Microsoft.EntityFrameworkCore;
using System;

namespace DAL.Workflow.Entities
{
    /// <summary>
    /// An official holiday, from FromDate to ToDate.
    /// </summary>
    [EntityTypeConfiguration(typeof(HolidayConfig))]
    public class Holiday
    {
        public int HolidayCode { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
    }
}
