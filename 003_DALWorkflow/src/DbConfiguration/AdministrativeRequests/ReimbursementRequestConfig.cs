/*
 * Maps ReimbursementRequest to dbo.ReimbursementRequests, keyed on its own
 * ReimbursementRequestCode rather than on a shared master request code, with no relationships
 * configured here.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class ReimbursementRequestConfig : IEntityTypeConfiguration<ReimbursementRequest>
    {
        public void Configure(EntityTypeBuilder<ReimbursementRequest> builder)
        {
            builder.HasKey(e => e.ReimbursementRequestCode);

            builder.ToTable("ReimbursementRequests", "dbo");
        }
    }
}
