using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

namespace DAL.Workflow.ApplicationContext
{
    /// <summary>
    /// On the PostgreSQL stand-in the schema is created from the model, so the tables that
    /// production shares with other programs (kept out of migrations) are created too; and every
    /// table and column name is lower-case, as PostgreSQL folds the unquoted names of raw SQL.
    /// </summary>
    public class PostgreSqlModelCustomizer : RelationalModelCustomizer
    {
        public PostgreSqlModelCustomizer(ModelCustomizerDependencies dependencies) : base(dependencies)
        {
        }

        public override void Customize(ModelBuilder modelBuilder, DbContext context)
        {
            base.Customize(modelBuilder, context);
            foreach (IMutableEntityType entityType in modelBuilder.Model.GetEntityTypes())
            {
                entityType.SetIsTableExcludedFromMigrations(false);
                // An owned type (an Audit) shares its owner's table and key column, so those follow the owner.
                if (!entityType.IsOwned())
                    entityType.SetTableName(entityType.GetTableName()?.ToLowerInvariant());
                foreach (IMutableProperty property in entityType.GetProperties())
                    if (!(entityType.IsOwned() && property.IsPrimaryKey()))
                        property.SetColumnName(property.GetColumnName().ToLowerInvariant());
            }
        }
    }
}
