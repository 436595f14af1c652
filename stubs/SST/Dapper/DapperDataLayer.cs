// Stands in for the maker's SST.Dapper.DapperDataLayer: runs a query or a command through Dapper on
// the connection string it is given, on a connection of its own. A PostgreSQL connection string
// (Host=...) opens an Npgsql connection, as on the stand-in; any other opens a SQL Server connection.
using Dapper;
using Npgsql;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace SST.Dapper
{
    public static class DapperDataLayer
    {
        public static IEnumerable<T> Query<T>(string connectionString, string sql, Dictionary<string, object> parameters = null)
        {
            using (IDbConnection connection = CreateConnection(connectionString))
            {
                return connection.Query<T>(sql, parameters).ToList();
            }
        }

        public static int Execute(string connectionString, string sql)
        {
            using (IDbConnection connection = CreateConnection(connectionString))
            {
                return connection.Execute(sql);
            }
        }

        private static IDbConnection CreateConnection(string connectionString)
        {
            if (connectionString.Replace(" ", string.Empty).IndexOf("Host=", StringComparison.OrdinalIgnoreCase) >= 0)
                return new NpgsqlConnection(connectionString);
            return new SqlConnection(connectionString);
        }
    }
}
