/*
 * Hosts the workflow program against a PostgreSQL database for tests, with in-memory settings
 * supplied per test. The first factory made in a process drops and recreates the dbo schema, and
 * each host it builds then seeds the request status rows. Scalar runs one SQL statement on its own
 * new connection and returns the first column of the first row.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Npgsql;
using System;
using System.Collections.Generic;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Workflow.Tests
{
    /// <summary>The real program on the PostgreSQL stand-in, with extra settings for one test.</summary>
    public class WorkflowFactory : WebApplicationFactory<API.Workflow.Program>
    {
        /// <summary>
        /// The environment variable, when set, replaces the local default connection.
        /// </summary>
        public static readonly string ConnectionString = Environment.GetEnvironmentVariable("sqlConnectionString")
            ?? "Host=127.0.0.1;Port=5432;Database=workflow;Username=workflow;Password=workflow;Search Path=dbo";
        private Dictionary<string, string> _settings = new Dictionary<string, string>();

        /// <summary>
        /// Static, so the schema reset happens once per process, shared by every factory instance.
        /// </summary>
        private static bool _schemaReset;

        public WorkflowFactory()
        {
            if (!_schemaReset)
            {
                // The first program of a run creates the schema anew from the current model.
                Scalar("DROP SCHEMA IF EXISTS dbo CASCADE; CREATE SCHEMA dbo");
                _schemaReset = true;
            }
        }

        protected override IHost CreateHost(IHostBuilder builder)
        {
            // The seed runs after the base host is built, because it needs the status table to
            // exist.
            IHost host = base.CreateHost(builder);
            // Every request names its department approval among these states.
            Scalar("INSERT INTO wfrequeststatus (requeststatuscode, requeststatusname, requeststatusnameen) VALUES (0, 'قيد الانتظار', 'Pending'), (1, 'مقبول', 'Accepted'), (2, 'مرفوض', 'Refused') ON CONFLICT DO NOTHING");
            return host;
        }

        /// <summary>
        /// The constructor runs before the initializer, so the schema check still applies.
        /// </summary>
        public static WorkflowFactory With(Dictionary<string, string> settings) => new WorkflowFactory { _settings = settings };

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            builder.UseEnvironment("PostgreSQL");
            // Added after the program's own sources, so these keys win over the same keys there.
            builder.ConfigureAppConfiguration(config => config.AddInMemoryCollection(_settings));
        }

        public static object Scalar(string sql)
        {
            using var connection = new NpgsqlConnection(ConnectionString);
            connection.Open();
            using var command = new NpgsqlCommand(sql, connection);
            return command.ExecuteScalar();
        }
    }
}
