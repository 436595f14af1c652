/*
 * Maps VacationRequestSignature to dbo.WF_VacationRequestSignature with VacationRequestSignatureId
 * as key; the link to its request is declared in VacationRequestConfig.
 */
using DAL.Workflow.Entities.AttendanceRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AttendanceRequests
{
    public class VacationRequestSignatureConfig : IEntityTypeConfiguration<VacationRequestSignature>
    {
        public void Configure(EntityTypeBuilder<VacationRequestSignature> builder)
        {
            builder.HasKey(e => e.VacationRequestSignatureId);

            builder.ToTable("WF_VacationRequestSignature", "dbo");
        }
    }
}
