/*
 * Maps ChangeSectionDepartRequest to dbo.ChangeSectionDepartRequests with
 * ChangeSectionDepartRequestCode as its key. Unlike ChangeEmployeeDataRequest, it neither shares
 * its master request's code nor turns off key generation.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class ChangeSectionDepartRequestConfig : IEntityTypeConfiguration<ChangeSectionDepartRequest>
    {
        public void Configure(EntityTypeBuilder<ChangeSectionDepartRequest> builder)
        {
            builder.HasKey(e => e.ChangeSectionDepartRequestCode);

            builder.ToTable("ChangeSectionDepartRequests", "dbo");
        }
    }
}
