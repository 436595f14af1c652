/*
 * Lets every request view the Hangfire dashboard, because Authorize ignores the context and
 * returns true.
 */
using Hangfire.Dashboard;

namespace API.Workflow.Filters
{
    public class HangFireAuthorizationFilter : IDashboardAuthorizationFilter
    {
        public bool Authorize(DashboardContext context)
        {
            return true;
        }
    }
}
