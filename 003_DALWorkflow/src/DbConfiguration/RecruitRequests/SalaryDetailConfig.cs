/*
 * Maps WF_SalaryDetail to dbo.WF_SalaryDetail with SalaryDetailCode as primary key. It is separate
 * from the root SalaryDetail entity, which uses an employee-and-band composite key.
 */
using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.RecruitRequests
{
    public class SalaryDetailConfig : IEntityTypeConfiguration<WF_SalaryDetail>
    {
        public void Configure(EntityTypeBuilder<WF_SalaryDetail> builder)
        {
            builder.HasKey(e => e.SalaryDetailCode);

            builder.ToTable("WF_SalaryDetail", "dbo");
        }
    }
}
