// Stands in for the maker's DALTATO.Dapper.DapperDataLayer, the same helper under the DALTATO
// name: hands each query and command on to SST.Dapper.DapperDataLayer, which runs it through Dapper.
using System.Collections.Generic;

namespace DALTATO.Dapper
{
    public static class DapperDataLayer
    {
        public static IEnumerable<T> Query<T>(string connectionString, string sql, Dictionary<string, object> parameters = null)
        {
            return SST.Dapper.DapperDataLayer.Query<T>(connectionString, sql, parameters);
        }

        public static int Execute(string connectionString, string sql)
        {
            return SST.Dapper.DapperDataLayer.Execute(connectionString, sql);
        }
    }
}
