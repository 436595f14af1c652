/*
 * Maps the general UserType entity to dbo.UserTypes, keyed by UserTypeId rather than by a
 * Code-suffixed column.
 */
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class UserTypeConfig : IEntityTypeConfiguration<UserType>
    {
        public void Configure(EntityTypeBuilder<UserType> builder)
        {
            builder.HasKey(e => e.UserTypeId);

            builder.ToTable("UserTypes", "dbo");
        }
    }
}
