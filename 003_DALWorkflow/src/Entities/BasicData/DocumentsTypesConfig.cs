/*
 * Entity Framework Core configuration that keys DocumentsTypes by DocumentTypeCode and maps it to
 * dbo.DocumentsTypes. It also stores Audit as an owned type built by
 * DbConfiguration.CreateModifyConfig.Configure.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.Entities.BasicData
{
    public class DocumentsTypesConfig : IEntityTypeConfiguration<DocumentsTypes>
    {
        public void Configure(EntityTypeBuilder<DocumentsTypes> builder)
        {
            builder.HasKey(e => e.DocumentTypeCode);

            builder.ToTable("DocumentsTypes", "dbo");

            builder.OwnsOne(e => e.Audit, DbConfiguration.CreateModifyConfig.Configure);
        }
    }
}
