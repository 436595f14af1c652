/*
 * Declares CountryConfigrationDetail, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.General
{
    public class CountryConfigrationDetail
    {
        public int CountryConfigrationDetailCode { get; set; }
    }
}
