/*
 * Declares FingerAreaUnit, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.General
{
    public class FingerAreaUnit
    {
        public int FingerAreaUnitCode { get; set; }
    }
}
