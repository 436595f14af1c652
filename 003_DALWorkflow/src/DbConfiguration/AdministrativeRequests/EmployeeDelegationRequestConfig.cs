using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class EmployeeDelegationRequestConfig : IEntityTypeConfiguration<EmployeeDelegationRequest>
    {
        public void Configure(EntityTypeBuilder<EmployeeDelegationRequest> builder)
        {
            builder.HasKey(e => e.MasterRequestCode);
            // The row shares the code of its master request, so the key is never generated here.
            builder.Property(e => e.MasterRequestCode).ValueGeneratedNever();

            builder.ToTable("EmployeeDelegationRequests", "dbo");
        }
    }
}
