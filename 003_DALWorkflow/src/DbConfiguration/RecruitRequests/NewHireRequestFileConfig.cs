/*
 * Maps WF_NewHireRequestFiles to dbo.WfNewHireRequestFiles with NewHireRequestFileCode as primary
 * key. This class defines only the table and the key, with no relationships.
 */
using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.RecruitRequests
{
    public class NewHireRequestFileConfig : IEntityTypeConfiguration<WF_NewHireRequestFiles>
    {
        public void Configure(EntityTypeBuilder<WF_NewHireRequestFiles> builder)
        {
            builder.HasKey(e => e.NewHireRequestFileCode);

            builder.ToTable("WfNewHireRequestFiles", "dbo");
        }
    }
}
