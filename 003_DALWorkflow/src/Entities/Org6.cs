/*
 * Declares Org6, an entity that carries only its string Org6Code key.
 */
namespace DAL.Workflow.Entities
{
    public class Org6
    {
        public string Org6Code { get; set; }
    }
}
