/*
 * Maps CompensationRequestForADayOfRest to dbo.WF_CompensationRequestForADayOfRest with
 * CompensationRequestForADayOfRestId as its only key; other columns follow EF Core conventions.
 */
using DAL.Workflow.Entities.AttendanceRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AttendanceRequests
{
    public class CompensationRequestForADayOfRestConfig : IEntityTypeConfiguration<CompensationRequestForADayOfRest>
    {
        public void Configure(EntityTypeBuilder<CompensationRequestForADayOfRest> builder)
        {
            builder.HasKey(e => e.CompensationRequestForADayOfRestId);

            builder.ToTable("WF_CompensationRequestForADayOfRest", "dbo");
        }
    }
}
