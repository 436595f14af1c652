/*
 * Maps the LetterAuthentication entity to the dbo.LetterAuthentications table for Entity Framework
 * Core, using LetterAuthenticationCode as its single-column primary key.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class LetterAuthenticationConfig : IEntityTypeConfiguration<LetterAuthentication>
    {
        public void Configure(EntityTypeBuilder<LetterAuthentication> builder)
        {
            builder.HasKey(e => e.LetterAuthenticationCode);

            builder.ToTable("LetterAuthentications", "dbo");
        }
    }
}
