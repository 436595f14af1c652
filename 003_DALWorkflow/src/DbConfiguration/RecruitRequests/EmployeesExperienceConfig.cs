/*
 * Maps WF_EmployeesExperiences to dbo.WfEmployeesExperiences, whose table name drops the
 * underscore. The singular EmployeesExperienceCode is the primary key.
 */
using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.RecruitRequests
{
    public class EmployeesExperienceConfig : IEntityTypeConfiguration<WF_EmployeesExperiences>
    {
        public void Configure(EntityTypeBuilder<WF_EmployeesExperiences> builder)
        {
            builder.HasKey(e => e.EmployeesExperienceCode);

            builder.ToTable("WfEmployeesExperiences", "dbo");
        }
    }
}
