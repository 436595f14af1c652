/*
 * Maps FingerPrintRequestSignature to dbo.FingerPrintRequestSignatures with
 * FingerPrintRequestSignatureId as its key; no relationships are configured in this class.
 */
using DAL.Workflow.Entities.AttendanceRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AttendanceRequests
{
    public class FingerPrintRequestSignatureConfig : IEntityTypeConfiguration<FingerPrintRequestSignature>
    {
        public void Configure(EntityTypeBuilder<FingerPrintRequestSignature> builder)
        {
            builder.HasKey(e => e.FingerPrintRequestSignatureId);

            builder.ToTable("FingerPrintRequestSignatures", "dbo");
        }
    }
}
