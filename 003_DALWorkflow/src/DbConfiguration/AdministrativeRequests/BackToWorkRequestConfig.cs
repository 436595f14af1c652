/*
 * Maps BackToWorkRequest to dbo.WF_BackToWorkRequest, keyed on its own BackToWorkRequestCode
 * rather than on a shared master request code like several sibling request configurations.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class BackToWorkRequestConfig : IEntityTypeConfiguration<BackToWorkRequest>
    {
        public void Configure(EntityTypeBuilder<BackToWorkRequest> builder)
        {
            builder.HasKey(e => e.BackToWorkRequestCode);

            builder.ToTable("WF_BackToWorkRequest", "dbo");
        }
    }
}
