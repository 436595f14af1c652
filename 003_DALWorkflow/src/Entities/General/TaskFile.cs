/*
 * Declares TaskFile, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.General
{
    public class TaskFile
    {
        public int TaskFileCode { get; set; }
    }
}
