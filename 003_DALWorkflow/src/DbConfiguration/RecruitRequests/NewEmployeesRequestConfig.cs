/*
 * Maps WF_NewEmployeesRequest to dbo.NewEmployeesRequests with NewEmployeesRequestCode as primary
 * key. NewEmployeesRequestSignatureConfig maps the related signature rows to a separate table.
 */
using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.RecruitRequests
{
    public class NewEmployeesRequestConfig : IEntityTypeConfiguration<WF_NewEmployeesRequest>
    {
        public void Configure(EntityTypeBuilder<WF_NewEmployeesRequest> builder)
        {
            builder.HasKey(e => e.NewEmployeesRequestCode);

            builder.ToTable("NewEmployeesRequests", "dbo");
        }
    }
}
