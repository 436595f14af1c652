/*
 * Declares Org7, an entity that carries only its string Org7Code key.
 */
namespace DAL.Workflow.Entities
{
    public class Org7
    {
        public string Org7Code { get; set; }
    }
}
