// The request services import these namespaces but call nothing in them; declaring them lets those
// using lines compile. A namespace that later gets types of its own leaves this list.
namespace BLL.Workflow.Utilities { }
namespace BLL.Workflow.Sams.Integration.Component.DTOs.Courses { }
namespace BLL.Workflow.Files.Utilities { }
namespace BLL.Workflow.Reports { }
namespace DAL.Workflow.Entities.Reports.InLine { }
namespace Models.Workflow.Reports.EmployeeTraining { }
namespace EPPlus { }
namespace BLL.Workflow.RulesManagers.AttendanceRejectionCheckers { }
namespace BLL.Workflow.AppServices.Attendance { }
namespace BLL.Workflow.AppServices.Reports { }
namespace DAL.Workflow.IRepositories.VacationMix { }
namespace DAL.Workflow.IRepositories.VacFollowUp { }
namespace DAL.Workflow.IRepositories.RequestTransfer { }
namespace DAL.Workflow.IRepositories.DelegationManagement { }
namespace DAL.Workflow.Entities.ResignationAndTransfer { }
namespace DAL.Workflow.RepositoryAggregates { }
namespace DAL.Workflow.AttendanceAppDbContext.Entities { }
namespace SST.ArchitectureBase.BLL.Consts { }
namespace SST.ExtensionMethods.ConversionsExtensionMethods { }
namespace FirebaseSender.DAL.Repositories._Base { }
namespace FirebaseSender.Services._Base { }
namespace FirebaseSender.Services.FCM { }
namespace FirebaseSender.Domains.Notifications { }
namespace Models.Workflow.RequestsFile.Dto { }
