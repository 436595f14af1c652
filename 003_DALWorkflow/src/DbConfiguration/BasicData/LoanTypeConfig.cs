/*
 * Maps LoanType to dbo.WF_LoanType keyed by LoanTypeCode, and declares two one-to-many child
 * collections; each child row holds the parent's LoanTypeCode as its foreign key and has no
 * navigation back to the loan type.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class LoanTypeConfig : IEntityTypeConfiguration<LoanType>
    {
        public void Configure(EntityTypeBuilder<LoanType> builder)
        {
            builder.HasKey(e => e.LoanTypeCode);

            builder.ToTable("WF_LoanType", "dbo");

            builder.HasMany(e => e.LoanTypeDetialsNavigation).WithOne().HasForeignKey(e => e.LoanTypeCode);
            builder.HasMany(e => e.LoanTypeSplitNavigation).WithOne().HasForeignKey(e => e.LoanTypeCode);
        }
    }
}
