/*
 * Maps the LoanTypeDetials entity to the dbo.LoanTypeDetials table, spelled as written, using
 * LoanTypeDetialsCode as its single-column primary key.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class LoanTypeDetialsConfig : IEntityTypeConfiguration<LoanTypeDetials>
    {
        public void Configure(EntityTypeBuilder<LoanTypeDetials> builder)
        {
            builder.HasKey(e => e.LoanTypeDetialsCode);

            builder.ToTable("LoanTypeDetials", "dbo");
        }
    }
}
