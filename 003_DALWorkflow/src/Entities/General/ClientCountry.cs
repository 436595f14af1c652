/*
 * Declares ClientCountry, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.General
{
    public class ClientCountry
    {
        public int ClientCountryCode { get; set; }
    }
}
