namespace DAL.Workflow.IRepositories
{
    /// <summary>
    /// Copies approved branch requests of one request type into the payroll database.
    /// </summary>
    public interface ISyncWithPayRollRepo
    {
        void SyncRequestWithPayRoll(int requestType, string connectionString, string payrollConnectionString, byte mainType, long requestId = 0);
    }
}
