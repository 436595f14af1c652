/*
 * Declares Country, an entity that carries only its int CountryCode key.
 */
namespace DAL.Workflow.Entities
{
    public class Country
    {
        public int CountryCode { get; set; }
    }
}
