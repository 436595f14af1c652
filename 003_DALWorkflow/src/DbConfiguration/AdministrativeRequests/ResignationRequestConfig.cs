using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class ResignationRequestConfig : IEntityTypeConfiguration<ResignationRequest>
    {
        public void Configure(EntityTypeBuilder<ResignationRequest> builder)
        {
            builder.HasKey(e => e.ResignationRequestCode);

            builder.ToTable("WF_ResignationRequest", "dbo");
        }
    }
}
