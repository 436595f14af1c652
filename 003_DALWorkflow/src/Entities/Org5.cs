/*
 * Declares Org5, an entity that carries only its string Org5Code key.
 */
namespace DAL.Workflow.Entities
{
    public class Org5
    {
        public string Org5Code { get; set; }
    }
}
