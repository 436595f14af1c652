/*
 * Declares FingerAreaPoint, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.General
{
    public class FingerAreaPoint
    {
        public int FingerAreaPointCode { get; set; }
    }
}
