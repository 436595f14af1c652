/*
 * Declares Org9, an entity that carries only its string Org9Code key.
 */
namespace DAL.Workflow.Entities
{
    public class Org9
    {
        public string Org9Code { get; set; }
    }
}
