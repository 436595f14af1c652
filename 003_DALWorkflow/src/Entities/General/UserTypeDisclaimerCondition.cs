/*
 * Declares UserTypeDisclaimerCondition, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.General
{
    public class UserTypeDisclaimerCondition
    {
        public int UserTypeDisclaimerConditionCode { get; set; }
    }
}
