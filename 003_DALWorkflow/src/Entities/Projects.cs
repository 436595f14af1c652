/*
 * Declares Projects, an entity that carries only its int ProjectCode key.
 */
namespace DAL.Workflow.Entities
{
    public class Projects
    {
        public int ProjectCode { get; set; }
    }
}
