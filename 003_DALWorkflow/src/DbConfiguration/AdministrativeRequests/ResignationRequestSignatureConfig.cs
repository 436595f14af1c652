/*
 * Maps ResignationRequestSignature to dbo.WF_ResignationRequestSignature, keyed by
 * ResignationRequestSignatureCode. The link back to its request is declared from the request side,
 * in ResignationRequestConfig.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class ResignationRequestSignatureConfig : IEntityTypeConfiguration<ResignationRequestSignature>
    {
        public void Configure(EntityTypeBuilder<ResignationRequestSignature> builder)
        {
            builder.HasKey(e => e.ResignationRequestSignatureCode);

            builder.ToTable("WF_ResignationRequestSignature", "dbo");

            // UserCode is the foreign key for SecurityUserNavigation, and the user type gets no
            // collection back to signatures.
            builder.HasOne(e => e.SecurityUserNavigation).WithMany().HasForeignKey(e => e.UserCode);
        }
    }
}
