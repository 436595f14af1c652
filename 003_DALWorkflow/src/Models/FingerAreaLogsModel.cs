namespace DAL.Workflow.Models
{
    /// <summary>
    /// Fingerprint area logs to save as logged in a project.
    /// </summary>
    public class FingerAreaLogsModel
    {
    }
}
