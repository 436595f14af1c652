/*
 * Maps AppModule to dbo.AppModules, keyed by AppModuleCode, with no relationships set here.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class AppModuleConfig : IEntityTypeConfiguration<AppModule>
    {
        public void Configure(EntityTypeBuilder<AppModule> builder)
        {
            builder.HasKey(e => e.AppModuleCode);

            builder.ToTable("AppModules", "dbo");
        }
    }
}
