// WorkflowContext's pieces (and ChangeDayOffRequestRepo, for DAL.Workflow.Helpers) import these
// namespaces but call nothing in them; declaring them lets those using lines compile. A namespace
// that later gets types of its own leaves this list.
namespace DAL.Workflow.EntityFactory { }
namespace DAL.Workflow.Relations { }
namespace DAL.Workflow.Repository { }
namespace SST.Dapper.Query { }
namespace DAL.Workflow.Helpers { }
