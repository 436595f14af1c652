/*
 * Lookup row: integer AgencyNatureCode with English Name and Arabic_Name.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_AgencyNature
    {
        public int AgencyNatureCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
