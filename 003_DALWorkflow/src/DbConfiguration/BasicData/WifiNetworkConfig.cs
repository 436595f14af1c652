/*
 * Maps the WifiNetwork entity to the dbo.WifiNetworks table for Entity Framework Core, using
 * WifiNetworkCode as its single-column primary key.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class WifiNetworkConfig : IEntityTypeConfiguration<WifiNetwork>
    {
        public void Configure(EntityTypeBuilder<WifiNetwork> builder)
        {
            builder.HasKey(e => e.WifiNetworkCode);

            builder.ToTable("WifiNetworks", "dbo");
        }
    }
}
