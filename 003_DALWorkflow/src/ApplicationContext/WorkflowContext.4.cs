/*
 * Adds raw-SQL helpers and a shared options holder to the EF Core context. GetSqlQueryScalar runs
 * a query on the context's own connection and returns one value. ExecuteQuery reads every row
 * through a caller-supplied mapper into a list. OptionsBuild assembles DbContextOptions once and
 * exposes them through the static ops field.
 */
using Dapper;
using DAL.Workflow.EntityFactory;
using DAL.Workflow.Relations;
using DAL.Workflow.Repository;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace DAL.Workflow.ApplicationContext
{
    public partial class WorkflowContext : DbContext
    {
        public object GetSqlQueryScalar(string query)
        {
            DbCommand command = Database.GetDbConnection().CreateCommand();
            command.CommandText = query;
            Database.OpenConnection();
            // ExecuteScalar yields the first column of the first row, or null when there are no
            // rows.
            object obj = command.ExecuteScalar();
            Database.CloseConnection();
            return obj;
        }
        public List<T> ExecuteQuery<T>(string query, Func<DbDataReader, T> mapper)
        {
            var connection = Database.GetDbConnection();
            using (DbCommand command = connection.CreateCommand())
            {
                command.CommandText = query;
                try
                {
                    // Only a closed connection is opened here, but the finally block closes any
                    // open one, so a connection that was already open is also closed on return.
                    if (connection.State != ConnectionState.Open)
                    {
                        connection.Open();
                    }

                    using (DbDataReader result = command.ExecuteReader())
                    {
                        List<T> list = new List<T>();
                        while (result.Read())
                        {
                            // The mapper runs once per row while the reader sits on that row, so
                            // it must copy values before the next Read; no rows gives an empty
                            // list.
                            list.Add(mapper(result));

                        }
                        return list;
                    }
                }
                finally
                {
                    if (connection.State == ConnectionState.Open)
                    {
                        connection.Close();
                    }
                }
            }
        }
        /// <summary>
        /// Built with WorkflowContext's static state, so the options are created once and every
        /// reader of ops shares them.
        /// </summary>
        public static OptionsBuild ops = new OptionsBuild();
        public class OptionsBuild
        {
            public OptionsBuild()
            {
                Setting = new AppConfiguration();
                OpsBuilder = new DbContextOptionsBuilder<WorkflowContext>();
                // Configuration changes after startup are not seen, because the options are fixed
                // here. The DatabaseProvider setting picks SQL Server or the PostgreSQL stand-in.
                OpsBuilder.UseWorkflowDatabase(Setting.sqlConnectionString);
                DbOptions = OpsBuilder.Options;
            }
            public DbContextOptionsBuilder<WorkflowContext> OpsBuilder { get; set; }
            public DbContextOptions<WorkflowContext> DbOptions { get; set; }
            AppConfiguration Setting { get; set; }
        }

    }
}
