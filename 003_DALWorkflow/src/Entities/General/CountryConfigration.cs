/*
 * Declares CountryConfigration, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.General
{
    public class CountryConfigration
    {
        public int CountryConfigrationCode { get; set; }
    }
}
