namespace DAL.Workflow.Entities.BasicData
{
    public class WfRequestTypeClosingException
    {
        public int RequestTypeClosingExceptionCode { get; set; }
    }
}
