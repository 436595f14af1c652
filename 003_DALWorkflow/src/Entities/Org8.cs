/*
 * Declares Org8, an entity that carries only its string Org8Code key.
 */
namespace DAL.Workflow.Entities
{
    public class Org8
    {
        public string Org8Code { get; set; }
    }
}
