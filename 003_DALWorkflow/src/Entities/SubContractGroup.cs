/*
 * An entity carrying only the integer SubContractGroupCode, with no other properties.
 */
namespace DAL.Workflow.Entities
{
    public class SubContractGroup
    {
        public int SubContractGroupCode { get; set; }
    }
}
