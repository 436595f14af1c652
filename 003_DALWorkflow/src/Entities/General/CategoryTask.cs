/*
 * Declares CategoryTask, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.General
{
    public class CategoryTask
    {
        public int CategoryTaskCode { get; set; }
    }
}
