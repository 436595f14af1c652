/*
 * Maps LetterAuthority, a BasicData entity, to dbo.LetterAuthorities with LetterAuthorityCode as
 * its key, although this configuration sits in the AdministrativeRequests namespace.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class LetterAuthorityConfig : IEntityTypeConfiguration<LetterAuthority>
    {
        public void Configure(EntityTypeBuilder<LetterAuthority> builder)
        {
            builder.HasKey(e => e.LetterAuthorityCode);

            builder.ToTable("LetterAuthorities", "dbo");
        }
    }
}
