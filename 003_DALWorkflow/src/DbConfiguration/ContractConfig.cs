/*
 * Maps the Contract entity to the dbo.Contract table for Entity Framework Core, using ContractCode
 * as its single-column primary key.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class ContractConfig : IEntityTypeConfiguration<Contract>
    {
        public void Configure(EntityTypeBuilder<Contract> builder)
        {
            builder.HasKey(e => e.ContractCode);

            builder.ToTable("Contract", "dbo");
        }
    }
}
