namespace Migrations.Workflow
{
    /// <summary>
    /// Data scripts on the SystemMenu table that migrations run; each inserts its row once.
    /// </summary>
    public static class SystemMenuQuery
    {
        /// <summary>The menu code of the helpdesk requests' custom privilege (the customer's comment).</summary>
        public const int HelpdeskRequestCustomPrivilegeCode = 9101;

        public static string InsertQueryHelpdeskRequestCustomPrivilege()
        {
            return $"IF NOT EXISTS (SELECT 1 FROM dbo.SystemMenu WHERE SystemMenuCode = {HelpdeskRequestCustomPrivilegeCode}) " +
                   $"INSERT INTO dbo.SystemMenu (SystemMenuCode, MenuName) VALUES ({HelpdeskRequestCustomPrivilegeCode}, N'Helpdesk request customer comment')";
        }
    }
}
