using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class WfMasterRequestConfig : IEntityTypeConfiguration<WfMasterRequest>
    {
        public void Configure(EntityTypeBuilder<WfMasterRequest> builder)
        {
            builder.HasKey(e => e.MasterRequestCode);

            builder.ToTable("WF_MasterRequests", "dbo");
        }
    }
}
