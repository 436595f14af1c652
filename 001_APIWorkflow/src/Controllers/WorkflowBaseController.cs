using Microsoft.Extensions.Configuration;
using SST.ApiCoreBase;
using SST.Integration;

namespace API.Workflow.Controllers
{
    /// <summary>
    /// Base of the workflow's own controllers, over the framework's controller base.
    /// </summary>
    public abstract class WorkflowBaseController : SSTControllerBaseController
    {
        protected WorkflowBaseController(IConfiguration configuration, IIntegrationManagerForCore integrationManager)
            : base(configuration, integrationManager)
        {
        }
    }
}
