/*
 * Maps FingerPrintRequest to dbo.WF_FingerPrintRequest, keyed by FingerPrintRequestId, with no
 * relationships set in this class.
 */
using DAL.Workflow.Entities.AttendanceRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AttendanceRequests
{
    public class FingerPrintRequestConfig : IEntityTypeConfiguration<FingerPrintRequest>
    {
        public void Configure(EntityTypeBuilder<FingerPrintRequest> builder)
        {
            builder.HasKey(e => e.FingerPrintRequestId);

            builder.ToTable("WF_FingerPrintRequest", "dbo");
        }
    }
}
