namespace DAL.Workflow.Entities
{
    /// <summary>
    /// A module of the application that a help-desk request is about.
    /// </summary>
    public class AppModule
    {
        public int AppModuleCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
