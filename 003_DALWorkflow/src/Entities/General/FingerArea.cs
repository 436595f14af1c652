/*
 * Declares FingerArea, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.General
{
    public class FingerArea
    {
        public int FingerAreaCode { get; set; }
    }
}
