/*
 * Declares a row that pairs a request type id with a security user code under its own key.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class WfRequestTypeClosingException
    {
        public int RequestTypeClosingExceptionCode { get; set; }
        public int RequestTypeId { get; set; }
        public int SecurityUserCode { get; set; }
    }
}
