/*
 * Maps CompensationRequestFinalDayRestSignature to
 * dbo.WF_CompensationRequestFinalDayRestSignature, keyed by
 * CompensationRequestFinalDayRestSignatureId; no relationships are declared in this class.
 */
using DAL.Workflow.Entities.AttendanceRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AttendanceRequests
{
    public class CompensationRequestFinalDayRestSignatureConfig : IEntityTypeConfiguration<CompensationRequestFinalDayRestSignature>
    {
        public void Configure(EntityTypeBuilder<CompensationRequestFinalDayRestSignature> builder)
        {
            builder.HasKey(e => e.CompensationRequestFinalDayRestSignatureId);

            builder.ToTable("WF_CompensationRequestFinalDayRestSignature", "dbo");
        }
    }
}
