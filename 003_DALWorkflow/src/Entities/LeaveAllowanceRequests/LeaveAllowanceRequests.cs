// The leave allowance request entities' namespace, which SyncWithPayRollRepo imports but takes
// nothing from: declared so that the import resolves.
namespace DAL.Workflow.Entities.LeaveAllowanceRequests
{
}
