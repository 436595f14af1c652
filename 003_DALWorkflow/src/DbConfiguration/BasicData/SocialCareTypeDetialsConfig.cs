/*
 * Maps the SocialCareTypeDetials entity to the dbo.SocialCareTypeDetials table, spelled as
 * written, using SocialCareTypeDetialCode as its single-column primary key.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class SocialCareTypeDetialsConfig : IEntityTypeConfiguration<SocialCareTypeDetials>
    {
        public void Configure(EntityTypeBuilder<SocialCareTypeDetials> builder)
        {
            builder.HasKey(e => e.SocialCareTypeDetialCode);

            builder.ToTable("SocialCareTypeDetials", "dbo");
        }
    }
}
