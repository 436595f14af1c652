/*
 * An entity carrying only the integer RequestTypeSubContractGroupCode, with no other properties.
 */
namespace DAL.Workflow.Entities
{
    public class WfRequestTypeSubContractGroup
    {
        public int RequestTypeSubContractGroupCode { get; set; }
    }
}
