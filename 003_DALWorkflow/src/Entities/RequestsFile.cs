namespace DAL.Workflow.Entities
{
    public class RequestsFile
    {
        public int RequestsFileCode { get; set; }
    }
}
