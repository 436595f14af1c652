using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace DAL.Workflow.ApplicationContext
{
    /// <summary>
    /// Picks the provider that the DatabaseProvider setting names: SQL Server in production,
    /// PostgreSQL (lower-case names, schema dbo through the connection's search path) on the stand-in.
    /// </summary>
    public static class DatabaseProviderExtensions
    {
        public static DbContextOptionsBuilder UseWorkflowDatabase(this DbContextOptionsBuilder optionsBuilder, string connectionString)
        {
            if (!AppConfiguration.IsPostgreSql)
                return optionsBuilder.UseSqlServer(connectionString, o => o.MigrationsAssembly("Migrations.Workflow"));
            return optionsBuilder
                .UseNpgsql(connectionString, o => o.UseQuerySplittingBehavior(QuerySplittingBehavior.SplitQuery))
                .ReplaceService<IModelCustomizer, PostgreSqlModelCustomizer>();
        }
    }
}
