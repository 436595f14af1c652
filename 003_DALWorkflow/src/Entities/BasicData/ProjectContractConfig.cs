/*
 * Entity Framework Core configuration that keys ProjectContract by ProjectContractCode and maps it
 * to the dbo.ProjectContracts table.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.Entities.BasicData
{
    public class ProjectContractConfig : IEntityTypeConfiguration<ProjectContract>
    {
        public void Configure(EntityTypeBuilder<ProjectContract> builder)
        {
            builder.HasKey(e => e.ProjectContractCode);

            builder.ToTable("ProjectContracts", "dbo");
        }
    }
}
