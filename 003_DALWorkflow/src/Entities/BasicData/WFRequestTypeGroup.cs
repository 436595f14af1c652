/*
 * Declares the request type group entity, keyed by RequestTypeGroupCode only.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class WFRequestTypeGroup
    {
        public int RequestTypeGroupCode { get; set; }
    }
}
