namespace DAL.Workflow.ApplicationContext
{
    /// <summary>
    /// The client (the organisation running the program), from the settings' Client section.
    /// </summary>
    public class ClientInfo
    {
        public string ClientNameAr { get; set; }
    }
}
