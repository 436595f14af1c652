/*
 * Maps WF_RehireEmployeeRequest to dbo.WF_RehireEmployeeRequest with RehireEmployeeRequestCode as
 * its own primary key, rather than sharing the master request's code.
 */
using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.RecruitRequests
{
    public class WF_RehireEmployeeRequestConfig : IEntityTypeConfiguration<WF_RehireEmployeeRequest>
    {
        public void Configure(EntityTypeBuilder<WF_RehireEmployeeRequest> builder)
        {
            builder.HasKey(e => e.RehireEmployeeRequestCode);

            builder.ToTable("WF_RehireEmployeeRequest", "dbo");
        }
    }
}
