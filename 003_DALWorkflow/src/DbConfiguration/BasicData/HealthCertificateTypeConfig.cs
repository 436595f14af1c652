/*
 * Maps HealthCertificateType, from the root entities namespace, to dbo.HealthCertificateTypes,
 * keyed by HealthCertificateTypeCode, with no relationships.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class HealthCertificateTypeConfig : IEntityTypeConfiguration<HealthCertificateType>
    {
        public void Configure(EntityTypeBuilder<HealthCertificateType> builder)
        {
            builder.HasKey(e => e.HealthCertificateTypeCode);

            builder.ToTable("HealthCertificateTypes", "dbo");
        }
    }
}
