/*
 * Maps SetUpType to the singular table dbo.SetUpType with SetUpTypeCode as primary key. No
 * relationships or generation rules are set here.
 */
using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.RecruitRequests
{
    public class SetUpTypeConfig : IEntityTypeConfiguration<SetUpType>
    {
        public void Configure(EntityTypeBuilder<SetUpType> builder)
        {
            builder.HasKey(e => e.SetUpTypeCode);

            builder.ToTable("SetUpType", "dbo");
        }
    }
}
