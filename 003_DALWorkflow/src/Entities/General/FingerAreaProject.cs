/*
 * Declares FingerAreaProject, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.General
{
    public class FingerAreaProject
    {
        public int FingerAreaProjectCode { get; set; }
    }
}
