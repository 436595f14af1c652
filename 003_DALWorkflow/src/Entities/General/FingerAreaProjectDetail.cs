/*
 * Declares FingerAreaProjectDetail, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.General
{
    public class FingerAreaProjectDetail
    {
        public int FingerAreaProjectDetailCode { get; set; }
    }
}
