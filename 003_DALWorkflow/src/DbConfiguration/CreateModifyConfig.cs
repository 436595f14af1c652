using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    /// <summary>
    /// Maps an owned Audit to the owner's own CreatedBy, CreationDate, ModifiedBy and ModificationDate columns.
    /// </summary>
    public static class CreateModifyConfig
    {
        public static void Configure<TOwner>(OwnedNavigationBuilder<TOwner, CreateModify> audit) where TOwner : class
        {
            audit.Property(p => p.CreatedBy).HasColumnName("CreatedBy");
            audit.Property(p => p.CreationDate).HasColumnName("CreationDate");
            audit.Property(p => p.ModifiedBy).HasColumnName("ModifiedBy");
            audit.Property(p => p.ModificationDate).HasColumnName("ModificationDate");
        }
    }
}
