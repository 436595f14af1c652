/*
 * Runs raw SQL against SQL Server or PostgreSQL, as AppConfiguration selects, opening a new
 * connection for each call and closing it afterwards. Script numbers are recorded in
 * ConfigurationUpdates with the date they ran. GetConfigurationUpdateNumbers and
 * SaveConfigurationUpdate need that table, so CreateConfigurationUpdatesTable must run first. No
 * EF context is involved, so these commands take no part in any EF transaction.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories;
using Npgsql;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// Runs the update scripts on the database that the settings name, and keeps in table
    /// ConfigurationUpdates the number of each script that has run.
    /// </summary>
    public class DatabaseConfigurationRepo : IDatabaseConfigurationRepo
    {
        /// <summary>
        /// Chooses the provider class from AppConfiguration.IsPostgreSql and returns the connection
        /// already open; the caller owns it and must dispose of it.
        /// </summary>
        private static DbConnection OpenConnection()
        {
            string connectionString = new AppConfiguration().sqlConnectionString;
            DbConnection connection = AppConfiguration.IsPostgreSql
                ? new NpgsqlConnection(connectionString)
                : new SqlConnection(connectionString);
            connection.Open();
            return connection;
        }

        private static List<object> Execute(string sql, bool read, params (string Name, object Value)[] parameters)
        {
            using DbConnection connection = OpenConnection();
            using DbCommand command = connection.CreateCommand();
            command.CommandText = sql;
            foreach (var (name, value) in parameters)
            {
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = name;
                parameter.Value = value;
                command.Parameters.Add(parameter);
            }
            var values = new List<object>();
            if (!read)
            {
                command.ExecuteNonQuery();
                return values;
            }
            using DbDataReader reader = command.ExecuteReader();
            while (reader.Read())
                values.Add(reader.GetValue(0));
            return values;
        }

        public void CreateConfigurationUpdatesTable()
        {
            // Both dialects create the table only when it is missing, so repeated calls leave
            // recorded numbers in place.
            Execute(AppConfiguration.IsPostgreSql
                ? "CREATE TABLE IF NOT EXISTS ConfigurationUpdates (ConfigurationNo smallint NOT NULL, ConfigurationDate timestamp NOT NULL)"
                : "IF OBJECT_ID('dbo.ConfigurationUpdates', 'U') IS NULL CREATE TABLE dbo.ConfigurationUpdates (ConfigurationNo smallint NOT NULL, ConfigurationDate datetime NOT NULL)",
                false);
        }

        public List<short> GetConfigurationUpdateNumbers()
        {
            // Each value is converted to short; an empty table gives an empty list.
            return Execute("SELECT ConfigurationNo FROM ConfigurationUpdates", true).ConvertAll(Convert.ToInt16);
        }

        /// <summary>
        /// The whole script runs as a single command with no parameters.
        /// </summary>
        public void ExecuteFile(string script) => Execute(script, false);

        public void UpdateDatabase(string query) => Execute(query, false);

        public void SaveConfigurationUpdate(short configurationNo, DateTime configurationDate)
        {
            // The values are sent as parameters, so the date keeps its type instead of being
            // formatted into the SQL text.
            Execute("INSERT INTO ConfigurationUpdates (ConfigurationNo, ConfigurationDate) VALUES (@no, @date)", false,
                ("@no", configurationNo), ("@date", configurationDate));
        }
    }
}
