/*
 * Maps IntroductionletterRequest to dbo.IntroductionletterRequests, keyed on the master request
 * code, and links each request to one letter type and one authority.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class IntroductionletterRequestConfig : IEntityTypeConfiguration<IntroductionletterRequest>
    {
        public void Configure(EntityTypeBuilder<IntroductionletterRequest> builder)
        {
            builder.HasKey(e => e.MasterRequestCode);
            // The row shares the code of its master request, so the key is never generated here.
            builder.Property(e => e.MasterRequestCode).ValueGeneratedNever();

            builder.ToTable("IntroductionletterRequests", "dbo");
            // Many requests can share one letter type. The foreign key keeps the lower-case
            // spelling letterTypeCode that the property uses.
            builder.HasOne(e => e.letterTypeCodeNavigation).WithMany().HasForeignKey(e => e.letterTypeCode);
            // Many requests can share one authority through AuthorityCode, and no inverse
            // collection is mapped on the authority side.
            builder.HasOne(e => e.AuthorityCodeNavigation).WithMany().HasForeignKey(e => e.AuthorityCode);
        }
    }
}
