using DAL.Workflow;

namespace BLL.Workflow._IAppServices
{
    /// <summary>
    /// An app service that is told who acts (LogData) before it changes data.
    /// </summary>
    public interface ILogData
    {
        LogData LogData { get; set; }
    }
}
