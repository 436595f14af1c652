/*
 * Checks, through the running program's WorkflowContext, that the whole EF model exists as tables
 * in the database and that the context's raw SQL helpers read back rows it saved.
 */
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Linq;
using Xunit;

namespace Workflow.Tests
{
    public class ModelTests : IClassFixture<WorkflowFactory>
    {
        private readonly WorkflowFactory _factory;

        public ModelTests(WorkflowFactory factory)
        {
            _factory = factory;
            // The returned client is not kept; the call is made only for its effect on the factory
            // before Services is read.
            _factory.CreateClient();
        }

        [Fact]
        public void TheProgramCreatesTheSchemaFromTheWholeModel()
        {
            using var scope = _factory.Services.CreateScope();
            var context = scope.ServiceProvider.GetRequiredService<WorkflowContext>();
            var modelTables = context.Model.GetEntityTypes().Select(e => e.GetTableName()).ToHashSet();
            // string_agg joins every dbo table name into one comma-separated string, which is
            // split back into a set here.
            var databaseTables = ((string)WorkflowFactory.Scalar("SELECT string_agg(table_name, ',') FROM information_schema.tables WHERE table_schema = 'dbo'")).Split(',').ToHashSet();
            // Requiring more than 300 model tables stops an empty model from passing, since an
            // empty set is a subset of anything; extra database tables are allowed.
            Assert.True(modelTables.Count > 300);
            Assert.Subset(databaseTables, modelTables);
        }

        [Fact]
        public void RawSqlReadsWhatTheContextSaved()
        {
            using var scope = _factory.Services.CreateScope();
            var context = scope.ServiceProvider.GetRequiredService<WorkflowContext>();
            string key = ConfigParametersKeys.WFAllUserMustApprove;
            // Every config parameter is removed first, so the row added here is the only one and
            // the other key below has none.
            context.Set<ConfigParameter>().RemoveRange(context.Set<ConfigParameter>());
            context.Set<ConfigParameter>().Add(new ConfigParameter { ConfigKey = key, ConfigValue = "1" });
            context.SaveChanges();

            // Both helpers run the same formatted query: the scalar gives "1", and ExecuteQuery,
            // mapping each row by its first column, gives a single "1".
            Assert.Equal("1", context.GetSqlQueryScalar(string.Format(ConfigParametersKeys.QueryGetConfigParameterValueByKey, key)));
            Assert.Equal(new[] { "1" }, context.ExecuteQuery(string.Format(ConfigParametersKeys.QueryGetConfigParameterValueByKey, key), r => r.GetString(0)));
            string missing = string.Format(ConfigParametersKeys.QueryGetConfigParameterValueByKey, ConfigParametersKeys.WFStartPeriodTransaction);
            Assert.Null(context.GetSqlQueryScalar(missing));
            Assert.Empty(context.ExecuteQuery(missing, r => r.GetString(0)));
        }
    }
}
