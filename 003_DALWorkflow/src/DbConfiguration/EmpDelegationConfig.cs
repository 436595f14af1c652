/*
 * Maps EmpDelegation to dbo.EmpDelegations keyed by EmpDelegationCode, with a one-to-many
 * EmpDelegationDetails collection whose rows hold EmpDelegationCode as their foreign key and have
 * no navigation back.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class EmpDelegationConfig : IEntityTypeConfiguration<EmpDelegation>
    {
        public void Configure(EntityTypeBuilder<EmpDelegation> builder)
        {
            builder.HasKey(e => e.EmpDelegationCode);

            builder.ToTable("EmpDelegations", "dbo");

            builder.HasMany(e => e.EmpDelegationDetails).WithOne().HasForeignKey(e => e.EmpDelegationCode);
        }
    }
}
