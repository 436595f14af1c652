/*
 * Declares Contract, an entity that carries only its int ContractCode key.
 */
namespace DAL.Workflow.Entities
{
    public class Contract
    {
        public int ContractCode { get; set; }
    }
}
