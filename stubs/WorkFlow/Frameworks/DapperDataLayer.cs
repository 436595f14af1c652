// Stands in for the maker's WorkFlow.Frameworks.DapperDataLayer: runs a query through Dapper on the
// connection string it is given; it hands on to SST.Dapper.DapperDataLayer, the same helper.
using System.Collections.Generic;

namespace WorkFlow.Frameworks
{
    public static class DapperDataLayer
    {
        public static IEnumerable<T> Query<T>(string connectionString, string sql, Dictionary<string, object> parameters = null)
        {
            return SST.Dapper.DapperDataLayer.Query<T>(connectionString, sql, parameters);
        }
    }
}
