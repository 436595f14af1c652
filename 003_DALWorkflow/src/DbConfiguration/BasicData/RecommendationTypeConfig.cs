/*
 * Maps the RecommendationType entity to the dbo.RecommendationTypes table for Entity Framework
 * Core, using RecommendationTypeCode as its single-column primary key.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class RecommendationTypeConfig : IEntityTypeConfiguration<RecommendationType>
    {
        public void Configure(EntityTypeBuilder<RecommendationType> builder)
        {
            builder.HasKey(e => e.RecommendationTypeCode);

            builder.ToTable("RecommendationTypes", "dbo");
        }
    }
}
