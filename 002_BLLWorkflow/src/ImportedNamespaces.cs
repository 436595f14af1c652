// The request services import these namespaces but call nothing in them; declaring them lets those
// using lines compile. A namespace that later gets types of its own leaves this list.
namespace BLL.Workflow.Utilities { }
namespace BLL.Workflow.Sams.Integration.Component.DTOs.Courses { }
namespace BLL.Workflow.Files.Utilities { }
namespace BLL.Workflow.Reports { }
namespace DAL.Workflow.Entities.Reports.InLine { }
namespace Models.Workflow.Reports.EmployeeTraining { }
namespace EPPlus { }
namespace BLL.Workflow.Helper.ORU { }
