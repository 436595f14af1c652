/*
 * Maps ScholarshipRequest to the plural table dbo.ScholarshipRequests, identified by
 * ScholarshipRequestCode alone; it declares no relationships or renamed columns.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class ScholarshipRequestConfig : IEntityTypeConfiguration<ScholarshipRequest>
    {
        public void Configure(EntityTypeBuilder<ScholarshipRequest> builder)
        {
            builder.HasKey(e => e.ScholarshipRequestCode);

            builder.ToTable("ScholarshipRequests", "dbo");
        }
    }
}
