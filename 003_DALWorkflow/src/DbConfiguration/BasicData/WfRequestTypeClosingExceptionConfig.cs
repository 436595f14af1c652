/*
 * Maps the WfRequestTypeClosingException entity to the dbo.WfRequestTypeClosingExceptions table
 * for Entity Framework Core, using RequestTypeClosingExceptionCode as its single-column primary
 * key.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class WfRequestTypeClosingExceptionConfig : IEntityTypeConfiguration<WfRequestTypeClosingException>
    {
        public void Configure(EntityTypeBuilder<WfRequestTypeClosingException> builder)
        {
            builder.HasKey(e => e.RequestTypeClosingExceptionCode);

            builder.ToTable("WfRequestTypeClosingExceptions", "dbo");
        }
    }
}
