/*
 * Declares Task, an entity with only an int key. Its name matches System.Threading.Tasks.Task, so
 * files that import both namespaces must qualify it.
 */
namespace DAL.Workflow.Entities.General
{
    public class Task
    {
        public int TaskCode { get; set; }
    }
}
