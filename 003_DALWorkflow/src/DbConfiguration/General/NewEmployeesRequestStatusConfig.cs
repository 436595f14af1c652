/*
 * Maps NewEmployeesRequestStatus to dbo.NewEmployeesRequestStatuses with
 * NewEmployeesRequestStatusCode as key. Every other setting is left to EF Core conventions.
 */
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.General
{
    public class NewEmployeesRequestStatusConfig : IEntityTypeConfiguration<NewEmployeesRequestStatus>
    {
        public void Configure(EntityTypeBuilder<NewEmployeesRequestStatus> builder)
        {
            builder.HasKey(e => e.NewEmployeesRequestStatusCode);

            builder.ToTable("NewEmployeesRequestStatuses", "dbo");
        }
    }
}
