/*
 * Maps CompensationRequestForADayOfRestSignature to
 * dbo.CompensationRequestForADayOfRestSignatures, keyed by
 * CompensationRequestForADayOfRestSignatureId, with no explicit relationships or renamed columns.
 */
using DAL.Workflow.Entities.AttendanceRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AttendanceRequests
{
    public class CompensationRequestForADayOfRestSignatureConfig : IEntityTypeConfiguration<CompensationRequestForADayOfRestSignature>
    {
        public void Configure(EntityTypeBuilder<CompensationRequestForADayOfRestSignature> builder)
        {
            builder.HasKey(e => e.CompensationRequestForADayOfRestSignatureId);

            builder.ToTable("CompensationRequestForADayOfRestSignatures", "dbo");
        }
    }
}
