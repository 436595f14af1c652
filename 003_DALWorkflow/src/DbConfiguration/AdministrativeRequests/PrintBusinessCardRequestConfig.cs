/*
 * Maps PrintBusinessCardRequest to dbo.PrintBusinessCardRequests with PrintBusinessCardRequestCode
 * as the primary key, set explicitly because EF Core only infers keys named Id.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class PrintBusinessCardRequestConfig : IEntityTypeConfiguration<PrintBusinessCardRequest>
    {
        public void Configure(EntityTypeBuilder<PrintBusinessCardRequest> builder)
        {
            builder.HasKey(e => e.PrintBusinessCardRequestCode);

            builder.ToTable("PrintBusinessCardRequests", "dbo");
        }
    }
}
