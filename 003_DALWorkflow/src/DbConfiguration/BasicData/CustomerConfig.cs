/*
 * Maps Customer to dbo.Customers, keyed by CustomerCode, with no relationships declared in this
 * class.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class CustomerConfig : IEntityTypeConfiguration<Customer>
    {
        public void Configure(EntityTypeBuilder<Customer> builder)
        {
            builder.HasKey(e => e.CustomerCode);

            builder.ToTable("Customers", "dbo");
        }
    }
}
