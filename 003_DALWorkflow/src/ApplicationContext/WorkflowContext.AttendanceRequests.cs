using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.ApplicationContext
{
    /// <summary>
    /// The tables that the permission and vacation requests read and that no first-commit piece
    /// names; each entity applies its configuration class through [EntityTypeConfiguration].
    /// </summary>
    public partial class WorkflowContext
    {
        public virtual DbSet<VacationsBalances> VacationsBalances { get; set; }
        public virtual DbSet<Holiday> Holidays { get; set; }
        public virtual DbSet<TimeAttendance> TimeAttendances { get; set; }
    }
}
