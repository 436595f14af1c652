/*
 * Declares Org4, an entity that carries only its string Org4Code key.
 */
namespace DAL.Workflow.Entities
{
    public class Org4
    {
        public string Org4Code { get; set; }
    }
}
