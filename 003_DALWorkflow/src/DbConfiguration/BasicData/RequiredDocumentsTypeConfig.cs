/*
 * Maps the RequiredDocumentsType entity to the dbo.RequiredDocumentsTypes table for Entity
 * Framework Core, using RequiredDocumentsTypeCode as its single-column primary key.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class RequiredDocumentsTypeConfig : IEntityTypeConfiguration<RequiredDocumentsType>
    {
        public void Configure(EntityTypeBuilder<RequiredDocumentsType> builder)
        {
            builder.HasKey(e => e.RequiredDocumentsTypeCode);

            builder.ToTable("RequiredDocumentsTypes", "dbo");
        }
    }
}
