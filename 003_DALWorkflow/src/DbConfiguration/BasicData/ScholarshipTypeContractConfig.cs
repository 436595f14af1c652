/*
 * Maps the ScholarshipTypeContract entity to the dbo.ScholarshipTypeContracts table for Entity
 * Framework Core, using ScholarshipTypeContractCode as its single-column primary key.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class ScholarshipTypeContractConfig : IEntityTypeConfiguration<ScholarshipTypeContract>
    {
        public void Configure(EntityTypeBuilder<ScholarshipTypeContract> builder)
        {
            builder.HasKey(e => e.ScholarshipTypeContractCode);

            builder.ToTable("ScholarshipTypeContracts", "dbo");
        }
    }
}
