/*
 * Declares DisclaimerSignatureCondition, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities
{
    public class DisclaimerSignatureCondition
    {
        public int DisclaimerSignatureConditionCode { get; set; }
    }
}
