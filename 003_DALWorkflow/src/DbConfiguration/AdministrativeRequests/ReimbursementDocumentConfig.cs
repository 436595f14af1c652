/*
 * Maps ReimbursementDocument to dbo.ReimbursementDocuments with ReimbursementDocumentCode as its
 * key. No link to a reimbursement request is declared here, so any relationship comes from
 * conventions.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class ReimbursementDocumentConfig : IEntityTypeConfiguration<ReimbursementDocument>
    {
        public void Configure(EntityTypeBuilder<ReimbursementDocument> builder)
        {
            builder.HasKey(e => e.ReimbursementDocumentCode);

            builder.ToTable("ReimbursementDocuments", "dbo");
        }
    }
}
