/*
 * Maps the WFSendEmailSetup entity to the dbo.WFSendEmailSetups table for Entity Framework Core,
 * using SendEmailSetupCode as its single-column primary key.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class WFSendEmailSetupConfig : IEntityTypeConfiguration<WFSendEmailSetup>
    {
        public void Configure(EntityTypeBuilder<WFSendEmailSetup> builder)
        {
            builder.HasKey(e => e.SendEmailSetupCode);

            builder.ToTable("WFSendEmailSetups", "dbo");
        }
    }
}
